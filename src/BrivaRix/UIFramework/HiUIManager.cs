using BrivaRix.HiBase.Common;
using UnityEngine;

namespace BrivaRix.UIFramework
{
    /// <summary>
    /// A window to open: its name and what it is opened with.
    /// </summary>
    public class UIWindowData
    {
        public string WindowName;
        public object Data;
    }

    /// <summary>
    /// Opens windows as active child objects of its own.
    /// </summary>
    public class HiUIManager : MonoSingleton<HiUIManager>
    {
        public void Show(UIWindowData windowData)
        {
            new GameObject(windowData.WindowName).transform.SetParent(transform);
        }
    }
}
