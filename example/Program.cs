using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Does the host's part for the play screen: builds its scene, runs frames, presses buttons and
    /// prints the screen. Arguments: screen width, height and the word.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var scene = new PlayScene(args.Length > 0 ? int.Parse(args[0]) : 1080, args.Length > 1 ? int.Parse(args[1]) : 2340, args.Length > 2 ? args[2] : "WORDS");
            Host.RunFrame(0.02f);
            Console.Write(Host.Render());
            PrintShuffle(scene);
            for (int i = 0; i < 4; i++)
            {
                scene.ShuffleButton.GetComponent<Button>().onClick.Invoke();
                PrintShuffle(scene);
            }
            scene.RVButton.GetComponent<Button>().onClick.Invoke();
            Console.WriteLine("press ShowItem_1");
            scene.ShowWindow.transform.Find("Point").Find("ShowItem_1").GetComponent<Button>().onClick.Invoke();
            for (int i = 0; i < 50; i++)
            {
                Host.RunFrame(0.02f);
            }
            Console.Write(Host.Render());
        }

        private static void PrintShuffle(PlayScene scene)
        {
            Console.WriteLine("shuffle: count " + Shown(scene.ShuffleButton.transform.Find("Count")) + ", cost " + Shown(scene.ShuffleButton.transform.Find("Cost")));
        }

        private static string Shown(Transform point)
        {
            return point.GetComponent<Text>().text + (point.gameObject.activeSelf ? " shown" : " hidden");
        }
    }
}
