using System.Collections;
using BrivaRix.HiBase.Common;
using UnityEngine;

namespace BrivaRix.HiPlayView.View
{
    /// <summary>
    /// A one-shot animation of a card's copy: its object shows for length seconds, then hides.
    /// </summary>
    public class BtnAniController : MonoBehaviour
    {
        [SerializeField] private float length = 0.5f;
        private Coroutine playing;

        public void PlayOneShot()
        {
            StopPlay();
            gameObject.SetActive(true);
            playing = StartCoroutine(Play());
        }

        public bool IsPlay()
        {
            return playing != null;
        }

        public void StopPlay()
        {
            if (playing != null)
            {
                StopCoroutine(playing);
                playing = null;
            }
            gameObject.SetActive(false);
        }

        private IEnumerator Play()
        {
            yield return new WaitForSeconds(length);
            playing = null;
            gameObject.SetActive(false);
        }

        public void SetCanvasLayer(int layer)
        {
            var canvas = GetComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = layer;
        }

        public ComponentBindTool GetComponentBindTool()
        {
            return GetComponent<ComponentBindTool>();
        }
    }
}
