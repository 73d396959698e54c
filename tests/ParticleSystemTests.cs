using UnityEngine;
using ValvaTix.UI;
using Xunit;

namespace ValvaTix.Tests
{
    public class ParticleSystemTests
    {
        /// <summary>
        /// A subclass, as SetArguments is for subclasses.
        /// </summary>
        public class ConfiguredSystem : ParticleSystem
        {
            public void Configure(params object[] _args)
            {
                SetArguments(_args);
            }
        }

        [Fact]
        public void SetArgumentsTakesKeyAndValuePairsAndIgnoresAnOddCount()
        {
            ConfiguredSystem system = CommonHelper.CreateObject<ConfiguredSystem>();

            system.Configure("lifetime", new float[] { 1.0f, 2.0f }, "startSpeed", 5.0f, "shape", ParticleSystem.Shape.Box, "emissionRate", 20.0f);

            Assert.Equal(new float[] { 1.0f, 2.0f }, system.lifetime);
            Assert.Equal(new float[] { 5.0f }, system.startSpeed);
            Assert.Equal(ParticleSystem.Shape.Box, system.shape);
            Assert.Equal(20.0f, system.emissionRate);

            Assert.Contains("even number", Log.Of(() => system.Configure("radius", 5.0f, "loop")));
            Assert.Equal(100.0f, system.radius);
        }
    }
}
