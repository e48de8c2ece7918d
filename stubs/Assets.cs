// A stand-in for the Unity engine, not the engine: assets, the asset database, the speaker and the
// canvas components, with only the members that the project calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A blank placeholder image.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// A blank placeholder font.
    /// </summary>
    public class Font : Object
    {
    }

    /// <summary>
    /// A blank placeholder sound.
    /// </summary>
    public class AudioClip : Object
    {
    }

    /// <summary>
    /// The asset database's stand-in: one placeholder asset per path, named after the path's last part.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue((typeof(T), path), out var asset))
            {
                asset = Activator.CreateInstance<T>();
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                assets[(typeof(T), path)] = asset;
            }
            return (T)asset;
        }
    }

    /// <summary>
    /// The speaker's stand-in: it writes what it plays to the console.
    /// </summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("audio: " + clip.name);
        }
    }

    /// <summary>
    /// A canvas and its drawing order.
    /// </summary>
    public class Canvas : Component
    {
        public int sortingOrder;
        public bool overrideSorting;
    }

    /// <summary>
    /// The alpha of an object and everything below it, kept within 0..1.
    /// </summary>
    public class CanvasGroup : Component
    {
        private float alphaValue = 1;

        public float alpha { get => alphaValue; set => alphaValue = Mathf.Clamp(value, 0, 1); }
    }
}
