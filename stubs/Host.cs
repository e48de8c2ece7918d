// A stand-in for the Unity engine, not the engine: the host's part, not engine API. RunFrame is the
// player loop; Render is the renderer, drawing the screen as text.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;
using static System.FormattableString;

namespace UnityEngine
{
    /// <summary>
    /// Runs frames and draws the scene as text.
    /// </summary>
    public static class Host
    {
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static double clock;

        /// <summary>
        /// Calls Start once on each behaviour active in the hierarchy, then Update on each, then
        /// resumes the coroutines whose wait is over.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            clock += deltaTime;
            frame++;
            var behaviours = new List<MonoBehaviour>();
            foreach (var root in Transform.roots.ToArray())
            {
                Collect(root, behaviours);
            }
            foreach (var behaviour in behaviours)
            {
                // Start is called for every behaviour on an active object, and only Start and
                // Update are called each frame. Unity also calls Awake and OnEnable and skips
                // disabled behaviours, but this stub has no such calls or flag.
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }
            foreach (var coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.frame < frame && coroutine.resumeAt <= clock)
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(coroutine => coroutine.done);
        }

        /// <summary>
        /// The active objects from each root down, one line each, indented by depth.
        /// </summary>
        public static string Render()
        {
            var screen = new StringBuilder();
            foreach (var root in Transform.roots)
            {
                Render(root, 0, screen);
            }
            return screen.ToString();
        }

        private static void Render(Transform transform, int depth, StringBuilder screen)
        {
            if (!transform.gameObject.activeSelf)
            {
                return;
            }
            var rect = (RectTransform)transform;
            screen.Append(' ', depth * 2).Append(rect.name);
            screen.Append(Invariant($" ({rect.anchoredPosition.x:0.#}, {rect.anchoredPosition.y:0.#}) {rect.sizeDelta.x:0.#}x{rect.sizeDelta.y:0.#}"));
            if (rect.localScale.x != 1 || rect.localScale.y != 1)
            {
                screen.Append(Invariant($" scale {rect.localScale.x:0.###}"));
            }
            var group = rect.GetComponent<CanvasGroup>();
            if (group != null)
            {
                screen.Append(Invariant($" alpha {group.alpha:0.##}"));
            }
            var text = rect.GetComponent<Text>();
            if (text != null)
            {
                screen.Append(" \"" + text.text + "\"");
            }
            var image = rect.GetComponent<Image>();
            if (image != null && image.sprite != null)
            {
                screen.Append(" [" + image.sprite.name + "]");
            }
            screen.AppendLine();
            foreach (var child in rect.children)
            {
                Render(child, depth + 1, screen);
            }
        }

        private static void Collect(Transform transform, List<MonoBehaviour> behaviours)
        {
            if (transform.gameObject.activeSelf)
            {
                behaviours.AddRange(transform.gameObject.components.OfType<MonoBehaviour>());
                transform.children.ForEach(child => Collect(child, behaviours));
            }
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}
