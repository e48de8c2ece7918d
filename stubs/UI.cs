// A stand-in for the Unity engine, not the engine: its UI components and events, with only the
// members that the project calls, and the DG.Tweening namespace that the scripts name.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Something drawn with a colour.
    /// </summary>
    public class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>
    /// A label.
    /// </summary>
    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment;
    }

    /// <summary>
    /// A picture.
    /// </summary>
    public class Image : Graphic
    {
        /// <summary>
        /// How the sprite fills the rect.
        /// </summary>
        public enum Type
        {
            Simple,
            Sliced
        }

        public Sprite sprite;
        public Type type;
    }

    /// <summary>
    /// A button; its listeners are the scene's or the scripts' own, never copied by Instantiate.
    /// </summary>
    public class Button : Component
    {
        [NonSerialized] public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>
    /// The canvas's reference resolution.
    /// </summary>
    public class CanvasScaler : Component
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// A listener.
    /// </summary>
    public delegate void UnityAction();

    /// <summary>
    /// A list of listeners called in the order they were added.
    /// </summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray())
            {
                listener();
            }
        }
    }
}

namespace DG.Tweening
{
    /// <summary>
    /// Declares the namespace that the scripts name; they call nothing in it.
    /// </summary>
    internal static class Namespace
    {
    }
}
