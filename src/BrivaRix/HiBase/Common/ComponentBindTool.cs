using UnityEngine;
using UnityEngine.UI;

namespace BrivaRix.HiBase.Common
{
    /// <summary>
    /// Finds the Image or Text on a direct child by the child's name.
    /// </summary>
    public class ComponentBindTool : MonoBehaviour
    {
        public Image GetImage(string childName)
        {
            return Get<Image>(childName);
        }

        public Text GetText(string childName)
        {
            return Get<Text>(childName);
        }

        private T Get<T>(string childName) where T : Component
        {
            var child = transform.Find(childName);
            return child == null ? null : child.GetComponent<T>();
        }
    }
}
