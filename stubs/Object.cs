// A stand-in for the Unity engine, not the engine: objects, components and coroutines, with
// only the members that the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The base of every engine object; Instantiate clones a GameObject's tree as the engine does.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            var gameObject = (GameObject)obj;
            gameObject.SetActive(false);
            gameObject.transform.Siblings.Remove(gameObject.transform);
            gameObject.transform.parentTransform = null;
        }

        public static GameObject Instantiate(GameObject original)
        {
            var clones = new Dictionary<Object, Object>();
            var clone = Clone(original, null, clones);
            clone.name = original.name + "(Clone)";
            foreach (var pair in clones)
            {
                if (pair.Key is Component)
                {
                    CopySerializedFields(pair.Key, pair.Value, clones);
                }
            }
            return clone;
        }

        private static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> clones)
        {
            var clone = new GameObject(original.name) { activeSelfValue = original.activeSelf };
            if (parent != null)
            {
                clone.transform.Siblings.Remove(clone.transform);
                clone.transform.parentTransform = parent;
                parent.children.Add(clone.transform);
            }
            clones[original] = clone;
            clones[original.transform] = clone.transform;
            foreach (var component in original.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.gameObject = clone;
                clone.components.Add(copy);
                clones[component] = copy;
            }
            foreach (var child in original.transform.children)
            {
                Clone(child.gameObject, clone.transform, clones);
            }
            return clone;
        }

        /// <summary>
        /// Public and [SerializeField] fields, and the engine's own component state, are copied; a
        /// reference into the cloned tree is pointed at its clone.
        /// </summary>
        private static void CopySerializedFields(Object original, Object clone, Dictionary<Object, Object> clones)
        {
            for (var type = original.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || field.IsDefined(typeof(SerializeField)) || type.Assembly == typeof(Object).Assembly))
                    {
                        continue;
                    }
                    var value = field.GetValue(original);
                    if (value is Object reference && clones.TryGetValue(reference, out var cloned))
                    {
                        value = cloned;
                    }
                    field.SetValue(clone, value);
                }
            }
        }
    }

    /// <summary>
    /// An object of the scene; its transform is always a RectTransform.
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;

        public GameObject(string name)
        {
            this.name = name;
            var rectTransform = new RectTransform { gameObject = this };
            components.Add(rectTransform);
            Transform.roots.Add(rectTransform);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf => activeSelfValue;

        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating stops the coroutines of the behaviours on this object and below it.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelfValue = value;
            if (!value)
            {
                foreach (var coroutine in Host.coroutines)
                {
                    for (var t = coroutine.owner.transform; t != null; t = t.parent)
                    {
                        coroutine.done |= t == transform;
                    }
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// A part of a GameObject.
    /// </summary>
    public class Component : Object
    {
        [field: NonSerialized]
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var component = t.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default;
        }
    }

    /// <summary>
    /// A script; Host.RunFrame calls its Start and Update and resumes its coroutines.
    /// </summary>
    public class MonoBehaviour : Component
    {
        [NonSerialized] internal bool started;

        /// <summary>
        /// Runs the routine to its first yield at once; on an inactive object it starts nothing.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                return null;
            }
            var coroutine = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null)
            {
                coroutine.done = true;
            }
        }
    }

    /// <summary>
    /// A running routine: it waits a frame on null, and on WaitForSeconds until that time is reached.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal double resumeAt;

        internal void Step()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            frame = Host.frame;
            resumeAt = Host.clock + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    /// <summary>
    /// Suspends a coroutine for the given seconds of frame time.
    /// </summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Marks a private field as serialized, so Instantiate copies it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
