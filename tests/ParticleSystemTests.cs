/*
 * Tests the particle system by building one as the program does, giving it a sprite, advancing the
 * engine by fixed steps and checking particle counts, positions and per-particle values. Time
 * advances only through Steps, which calls Engine.FixedStep, so every timing expectation is a
 * whole number of 0.02 s steps. Settings go in through properties and the Set methods before Play
 * or Emit. SetArguments is reached through a small subclass, and what it reports is read back with
 * Log.Of.
 */
using System.Linq;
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
            /// <summary>
            /// Passes the array through unchanged, so keys and values must alternate, as in the
            /// last test.
            /// </summary>
            public void Configure(params object[] _args)
            {
                SetArguments(_args);
            }
        }

        /// <summary>
        /// A particle system built as the program builds it, with a sprite to draw.
        /// </summary>
        private static ParticleSystem CreateSystem()
        {
            ParticleSystem system = Utilities.CreateParticleSystem().GetComponent<ParticleSystem>();
            system.source = CommonHelper.CreateSprite(new Rect(0.0f, 0.0f, 8.0f, 8.0f), new Vector2(0.5f, 0.5f), Color.white);
            return system;
        }

        /// <summary>
        /// Each step is 0.02 s, so 25 steps are 0.5 s and 50 steps are one second.
        /// </summary>
        private static void Steps(int _count)
        {
            for (int i = 0; i < _count; i++)
            {
                Engine.FixedStep();
            }
        }

        [Fact]
        public void AwakeSetsTheDefaults()
        {
            // Uses the created transform directly, with no source sprite assigned, so the defaults
            // are read exactly as Awake left them.
            RectTransform rect = Utilities.CreateParticleSystem();
            ParticleSystem system = rect.GetComponent<ParticleSystem>();

            // Only the prefix is checked because the rest of the name follows the parenthesis.
            Assert.StartsWith("ParticleSystem (", rect.name);
            Assert.Equal(ParticleSystem.Phase.Stop, system.phase);
            Assert.Equal(100, system.maxParticles);
            Assert.Equal(10.0f, system.emissionRate);
            Assert.Equal(ParticleSystem.Shape.Circle, system.shape);
            Assert.Equal(100.0f, system.radius);
            Assert.Empty(system.particles);
        }

        [Fact]
        public void PlayEmitsAtTheRateUpToMaxParticlesPauseFreezesAndStopDestroys()
        {
            ParticleSystem system = CreateSystem();
            system.maxParticles = 3;
            // The system starts in Stop, so ten steps with no Play emit nothing.
            Steps(10);
            Assert.Empty(system.particles);

            system.Play();
            // The first particle appears on the first step after Play.
            Steps(1);
            Assert.Equal(1, system.particleCount);
            // At rate 10 the next one comes 0.1 s later: not after 0.08 s, but after 0.12 s.
            Steps(4);
            Assert.Equal(1, system.particleCount);
            // Two more steps bring the time since the first particle to 0.12 s, past the 0.1 s
            // interval.
            Steps(2);
            Assert.Equal(2, system.particleCount);

            system.Pause();
            // The recorded position shows that paused particles neither move nor are joined by new
            // ones.
            Vector3 position = system.particles[0].rectTransform.anchoredPosition3D;
            Steps(20);
            Assert.Equal(2, system.particleCount);
            Assert.Equal(position, system.particles[0].rectTransform.anchoredPosition3D);

            system.Play();
            // Twenty steps would allow many emissions at rate 10, but maxParticles of 3 caps the
            // count.
            Steps(20);
            Assert.Equal(3, system.particleCount);

            // Stop also destroys the particle objects, so the emitter's child count drops to zero.
            system.Stop();
            Assert.Empty(system.particles);
            Assert.Equal(0, system.transform.childCount);
        }

        [Fact]
        public void EmitAddsOneBurstAddsManyAndClearRemovesAll()
        {
            ParticleSystem system = CreateSystem();
            system.maxParticles = 2;

            system.Emit();
            Assert.Equal(1, system.particleCount);
            // Emit and Burst go past maxParticles: with a cap of 2, one plus three gives four
            // particles and four children.
            Assert.Equal(3, system.Burst(3).Length);
            Assert.Equal(4, system.particleCount);
            Assert.Equal(4, system.transform.childCount);

            system.Clear();
            Assert.Empty(system.particles);
            Assert.Equal(0, system.transform.childCount);
        }

        [Fact]
        public void ShapesSpawnInsideTheirBoundsAndCirclesMoveOutward()
        {
            ParticleSystem system = CreateSystem();
            // With emission off, Play later only moves the burst particles and adds no new ones.
            system.enableEmission = false;

            Particle[] inside = system.Burst(20);
            // The default circle has radius 100, so spawns inside it lie between 0 and 100 from
            // the centre.
            Assert.All(inside, particle => Assert.InRange(particle.rectTransform.anchoredPosition3D.magnitude, 0.0f, 100.0f));
            system.emitFromShell = true;
            Particle[] shell = system.Burst(20);
            // emitFromShell puts every particle exactly on the radius, compared to three decimals.
            Assert.All(shell, particle => Assert.Equal(100.0f, particle.rectTransform.anchoredPosition3D.magnitude, 3));
            system.Play();
            Steps(1);
            // At the default speed of 50, one step of 0.02 s takes them 1 further out.
            Assert.All(shell, particle => Assert.Equal(101.0f, particle.rectTransform.anchoredPosition3D.magnitude, 3));
            system.Clear();

            // Size is the full extent, so 40 by 20 by 10 gives bounds of plus or minus 20, 10 and
            // 5.
            system.size = new Vector3(40.0f, 20.0f, 10.0f);
            system.shape = ParticleSystem.Shape.Rectangle;
            Particle[] rectangle = system.Burst(20);
            system.shape = ParticleSystem.Shape.Box;
            Particle[] box = system.Burst(20);
            foreach (Particle particle in rectangle.Concat(box))
            {
                Vector3 position = particle.rectTransform.anchoredPosition3D;
                Assert.InRange(position.x, -20.0f, 20.0f);
                Assert.InRange(position.y, -10.0f, 10.0f);
                Assert.InRange(position.z, -5.0f, 5.0f);
            }
            // Rectangle spawns stay flat at z 0, while at least one of twenty box spawns must
            // leave that plane.
            Assert.All(rectangle, particle => Assert.Equal(0.0f, particle.rectTransform.anchoredPosition3D.z));
            Assert.Contains(box, particle => particle.rectTransform.anchoredPosition3D.z != 0.0f);
        }

        [Fact]
        public void RandomDirectionGivesEachParticleItsOwnWayWhateverTheShape()
        {
            ParticleSystem system = CreateSystem();
            system.enableEmission = false;
            system.randomDirection = true;

            Particle[] circle = system.Burst(10);
            // Random directions are unit vectors, so speed alone sets the distance moved.
            Assert.All(circle, particle => Assert.Equal(1.0f, particle.direction.magnitude, 3));
            // At least one direction differs by more than 0.1 from the outward radial direction a
            // circle would give.
            Assert.Contains(circle, particle => (particle.direction - particle.rectTransform.anchoredPosition3D.normalized).magnitude > 0.1f);

            system.shape = ParticleSystem.Shape.Rectangle;
            Particle rectangle = system.Emit();
            // The first particle keeps the random direction it was given, even after the flag is
            // turned off.
            system.randomDirection = false;
            Particle straight = system.Emit();
            Vector3 start = rectangle.rectTransform.anchoredPosition3D;
            Vector3 straightStart = straight.rectTransform.anchoredPosition3D;
            system.Play();
            Steps(1);

            // In the plane, 50 * 0.02 = 1 away.
            Assert.Equal(0.0f, rectangle.direction.z);
            Assert.Equal(1.0f, (rectangle.rectTransform.anchoredPosition3D - start).magnitude, 3);
            // Without randomDirection a rectangle particle moves along negative z, one unit in one
            // step.
            Assert.Equal(new Vector3(0.0f, 0.0f, -1.0f), straight.direction);
            Assert.Equal(straightStart + new Vector3(0.0f, 0.0f, -1.0f), straight.rectTransform.anchoredPosition3D);
        }

        [Fact]
        public void AParticleGoesFromStartToEndValuesAndIsDestroyedAtTheEndOfItsLife()
        {
            ParticleSystem system = CreateSystem();
            system.enableEmission = false;
            system.enableShape = false;
            // Each start and end pair is interpolated over the particle's one second of life.
            system.SetLifetime(1.0f);
            system.SetStartSpeed(10.0f);
            system.SetEndSpeed(30.0f);
            system.SetStartSize(1.0f);
            system.SetEndSize(3.0f);
            system.SetEndRotation(90.0f);
            system.SetStartColor(new Color(1.0f, 0.0f, 0.0f, 1.0f));
            system.SetEndColor(new Color(0.0f, 0.0f, 1.0f, 1.0f));
            system.gravityModifier = 1.0f;
            system.Play();
            Particle particle = system.Emit();
            particle.direction = new Vector3(1.0f, 0.0f, 0.0f);

            // 25 steps of 0.02 s are half the life, and half of the 90 degree turn.
            Steps(25);
            // After 0.5 s of a 1 s life, the energy is 0.5.
            Assert.Equal(0.5f, particle.energy, 3);
            Assert.Equal(45.0f, particle.rectTransform.localEulerAngles.z, 3);

            // A step draws with the energy it starts with: this one at half the life.
            Steps(1);
            // Halfway values: speed between 10 and 30 is 20 along x, size between 1 and 3 is 2,
            // and red to blue gives 0.5 in each channel.
            Assert.Equal(20.0f, particle.velocity.x, 3);
            Assert.Equal(2.0f, particle.rectTransform.localScale.x, 3);
            Assert.Equal(0.5f, particle.color.r, 3);
            Assert.Equal(0.5f, particle.color.b, 3);
            // Gravity: 25 elapsed steps times -9.81.
            Assert.Equal(-245.25f, particle.velocity.y, 2);

            // 23 more steps make 49, 0.98 s, so the particle is still alive.
            Steps(23);
            Assert.Contains(particle, system.particles);
            // Two more steps reach 1.02 s, past the lifetime, so the particle is removed and
            // unparented.
            Steps(2);
            Assert.Empty(system.particles);
            Assert.Null(particle.transform.parent);
        }

        [Fact]
        public void InWorldSpaceAParticleStaysWhereItIsWhenTheEmitterMoves()
        {
            RectTransform parent = CommonHelper.CreateObject<RectTransform>();
            ParticleSystem system = CreateSystem();
            RectTransform emitter = system.transform as RectTransform;
            // Passing false keeps the local values, so the anchored position set next is relative
            // to the parent.
            emitter.SetParent(parent, false);
            emitter.anchoredPosition3D = new Vector3(10.0f, 0.0f, 0.0f);
            system.enableShape = false;

            // A world-space particle is parented to the emitter's parent, so moving the emitter to
            // 50 leaves it at 10, while the local one follows the emitter.
            system.simulationSpace = ParticleSystem.SimulationSpace.World;
            Particle world = system.Emit();
            system.simulationSpace = ParticleSystem.SimulationSpace.Local;
            Particle local = system.Emit();
            emitter.anchoredPosition3D = new Vector3(50.0f, 0.0f, 0.0f);

            Assert.Same(parent, world.transform.parent);
            Assert.Equal(new Vector3(10.0f, 0.0f, 0.0f), world.transform.position);
            Assert.Same(emitter, local.transform.parent);
            Assert.Equal(new Vector3(50.0f, 0.0f, 0.0f), local.transform.position);
        }

        [Fact]
        public void ARangeGivesEachParticleItsOwnValueForItsWholeLife()
        {
            ParticleSystem system = CreateSystem();
            system.enableEmission = false;
            // Two arguments give a range from 1 to 3, and each particle draws its own value once.
            system.SetStartSize(1.0f, 3.0f);

            Particle[] particles = system.Burst(10);
            float[] sizes = particles.Select(particle => particle.rectTransform.localScale.x).ToArray();
            system.Play();
            Steps(5);

            Assert.All(sizes, size => Assert.InRange(size, 1.0f, 3.0f));
            // Among ten draws, at least two must differ for the range to count as random.
            Assert.True(sizes.Distinct().Count() > 1);
            // Five steps later the sizes are unchanged, so each particle keeps the value it drew
            // at spawn.
            Assert.Equal(sizes, particles.Select(particle => particle.rectTransform.localScale.x));
        }

        [Fact]
        public void SetArgumentsTakesKeyAndValuePairsAndIgnoresAnOddCount()
        {
            ConfiguredSystem system = CommonHelper.CreateObject<ConfiguredSystem>();

            // Lifetime is stored as an array, and a single float such as the start speed becomes a
            // one-element array.
            system.Configure("lifetime", new float[] { 1.0f, 2.0f }, "startSpeed", 5.0f, "shape", ParticleSystem.Shape.Box, "emissionRate", 20.0f);

            Assert.Equal(new float[] { 1.0f, 2.0f }, system.lifetime);
            Assert.Equal(new float[] { 5.0f }, system.startSpeed);
            Assert.Equal(ParticleSystem.Shape.Box, system.shape);
            Assert.Equal(20.0f, system.emissionRate);

            // Three items make an odd count: an error mentioning an even number is logged, and
            // radius keeps its default of 100.
            Assert.Contains("even number", Log.Of(() => system.Configure("radius", 5.0f, "loop")));
            Assert.Equal(100.0f, system.radius);
        }
    }
}
