/*
 * Builds an 800 by 600 root, puts a button, a scroll view and a particle system from Utilities
 * under it, and prints the tree depth first. It then gives the particle system a gradient sprite,
 * a range of start speeds and an end colour, and starts it. The engine's fixed steps are then
 * driven by hand, with two reports of the time, the particle count and the first three particles.
 */
using UnityEngine;
using ValvaTix.UI;

namespace ValvaTix.Example
{
    /// <summary>
    /// Does the host's part that Unity does: builds a small UI with the library, plays its
    /// particle system for a number of the engine's fixed steps, and prints what came of it.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // With no parent, the anchors' span counts for nothing here, so SetWidth and SetHeight
            // below give a rect of exactly 800 by 600.
            RectTransform root = CommonHelper.CreateObject<RectTransform>();
            root.name = "Canvas";
            root.SetWidth(800.0f);
            root.SetHeight(600.0f);

            // Passing false keeps each piece's own local pose under the canvas rather than its
            // world position.
            Utilities.CreateButton().SetParent(root, false);
            Utilities.CreateScrollView().SetParent(root, false);
            RectTransform particleRect = Utilities.CreateParticleSystem();
            particleRect.SetParent(root, false);

            System.Console.WriteLine("Hierarchy (width x height):");
            Print(root, "  ");

            ParticleSystem particleSystem = particleRect.GetComponent<ParticleSystem>();
            // A 16 by 16 sprite graded from opaque yellow at the bottom row to orange-red at the
            // top.
            particleSystem.source = CommonHelper.CreateSprite(new Rect(0.0f, 0.0f, 16.0f, 16.0f), new Vector2(0.5f, 0.5f), new Color32(255, 255, 0, 255), new Color32(255, 64, 0, 255));
            particleSystem.SetStartSpeed(20.0f, 80.0f);
            // The text is read as 0..1 floats, so this is pure red with alpha 0.
            particleSystem.SetEndColor(Convert.ToColor("(1, 0, 0, 0)"));
            particleSystem.Play();

            // Two reports a second apart show the same particles moved on.
            for (int report = 0; report < 2; report++)
            {
                // Fifty steps of Time.fixedDeltaTime, which is 0.02 s in the engine here, make one
                // second, so the reports print about 1.00 s and 2.00 s.
                for (int i = 0; i < 50; i++)
                {
                    Engine.FixedStep();
                }

                System.Console.WriteLine("After {0:F2} s: {1} particles", Time.time, particleSystem.particleCount);
                for (int i = 0; i < 3; i++)
                {
                    Particle particle = particleSystem.particles[i];
                    Vector3 position = particle.rectTransform.anchoredPosition3D;
                    Color color = particle.color;
                    // The size is the rect's width and the x scale, so a particle that shrinks
                    // shows it in the second figure.
                    System.Console.WriteLine("  position ({0:F1}, {1:F1}), size {2} x {3:F2}, colour ({4:F2}, {5:F2}, {6:F2}, {7:F2})",
                        position.x, position.y, particle.rectTransform.rect.width, particle.rectTransform.localScale.x, color.r, color.g, color.b, color.a);
                }
            }
        }

        /// <summary>
        /// Each level adds two spaces of indent; every object here carries a RectTransform, so the
        /// cast does not give null.
        /// </summary>
        private static void Print(RectTransform _rect, string _indent)
        {
            // The 0.# format prints 800 as "800" and 160.5 as "160.5".
            System.Console.WriteLine("{0}{1} ({2:0.#} x {3:0.#})", _indent, _rect.name, _rect.rect.width, _rect.rect.height);
            for (int i = 0; i < _rect.childCount; i++)
            {
                Print(_rect.GetChild(i) as RectTransform, _indent + "  ");
            }
        }
    }
}
