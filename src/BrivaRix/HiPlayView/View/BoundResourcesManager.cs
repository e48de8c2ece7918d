using System.Collections.Generic;
using BrivaRix.HiBase.Common;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BrivaRix.HiPlayView.View
{
    /// <summary>
    /// Pools the play screen's instances by their prefab, and loads its sprites and text styles.
    /// </summary>
    public static class BoundResourcesManager
    {
        private static readonly Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
        private static readonly Dictionary<GameObject, GameObject> prefabs = new Dictionary<GameObject, GameObject>();

        /// <summary>
        /// A pooled instance of the prefab, else a new one; always active.
        /// </summary>
        public static GameObject GetObj(GameObject prefab)
        {
            GameObject obj;
            if (pools.TryGetValue(prefab, out var pool) && pool.Count > 0)
            {
                obj = pool.Pop();
            }
            else
            {
                obj = Object.Instantiate(prefab);
                prefabs[obj] = prefab;
            }
            obj.SetActive(true);
            return obj;
        }

        /// <summary>
        /// Hides the instance and keeps it for the next GetObj of its prefab.
        /// </summary>
        public static void PutObj(GameObject obj)
        {
            obj.SetActive(false);
            if (prefabs.TryGetValue(obj, out var prefab))
            {
                if (!pools.TryGetValue(prefab, out var pool))
                {
                    pools[prefab] = pool = new Stack<GameObject>();
                }
                pool.Push(obj);
            }
        }

        public static Sprite GetSprite(SpriteType type)
        {
            return Resources.Load<Sprite>(type.ToString());
        }

        public static TextData GetTextData(TextContentType type)
        {
            return new TextData
            {
                TextFont = Resources.Load<Font>(type.ToString()),
                FontSize = 96,
                TextAnchor = TextAnchor.MiddleCenter,
                FontStyle = FontStyle.Normal,
                FontColor = new Color(0, 0, 0, 1)
            };
        }
    }
}
