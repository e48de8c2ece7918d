using BrivaRix.HiBase.Common;
using UnityEngine;

namespace MyLib
{
    /// <summary>
    /// Plays the game's sounds through one AudioSource.
    /// </summary>
    public class AudioManager : MonoSingleton<AudioManager>
    {
        public void PlayAudio(string name)
        {
            var source = GetComponent<AudioSource>();
            if (source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
            }
            source.PlayOneShot(Resources.Load<AudioClip>(name));
        }
    }
}
