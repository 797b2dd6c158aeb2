using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Play
{
    /// <summary>
    /// Does Unity's part: registers the scenes, loads "Menu", then reads one command a line, runs
    /// a frame after each and prints what changed.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Application.persistentDataPath = args.Length > 0 ? args[0] : "save";
            Scenes.Register();
            SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene: " + scene.name);

            List<string> shown = new List<string>();
            string line = "";
            SceneManager.LoadScene("Menu");
            do
            {
                try
                {
                    if (!Commands.Run(line))
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
                List<string> now = Commands.Shown();
                now.Except(shown).ToList().ForEach(Console.WriteLine);
                shown = now;
            }
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null);
        }
    }
}
