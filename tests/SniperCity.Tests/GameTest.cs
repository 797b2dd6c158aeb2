using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Assets.Scripts.SniperCity.Controllers;
using Play;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SniperCity.Tests
{
    /// <summary>
    /// Starts each test on the menu with fresh saves, as the game starts, and keeps what the
    /// stand-ins log.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "snipercity-tests-" + Environment.ProcessId);

        private readonly TextWriter _console = Console.Out;
        private readonly StringWriter _log = new StringWriter();

        protected GameTest()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Console.SetOut(_log);
            Engine.Reset();
            Application.persistentDataPath = Folder;
            PlayerPrefs.DeleteAll();
            Scenes.Register();
            MainController.GetInstance().Level = 0;
            SceneManager.LoadScene("Menu");
            Engine.Frame();
        }

        public void Dispose()
        {
            Console.SetOut(_console);
            Engine.Reset();
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
        }

        protected string Log
        {
            get { return _log.ToString(); }
        }

        /// <summary>
        /// A new start of the game on the same saves: the menu reads them from disk.
        /// </summary>
        protected static void Restart()
        {
            Engine.Reset();
            Application.persistentDataPath = Folder;
            SceneManager.LoadScene("Menu");
            Engine.Frame();
        }

        protected static void Play(string commands)
        {
            foreach (string line in commands.Split('\n'))
            {
                Commands.Run(line);
            }
        }

        protected static void StartLevel(int index)
        {
            MainController.GetInstance().Level = index;
            MainController.GetInstance().LoadGame();
            Engine.Frame();
        }

        /// <summary>
        /// Drags the view onto the first living enemy's "head" or "body", as Screen measures it.
        /// </summary>
        protected static void AimAt(string part)
        {
            Match m = Regex.Match(Commands.Screen(), part + @" yaw \S+ pitch \S+ \(drag (\S+) (\S+)\)");
            Assert.True(m.Success, "no enemy in view");
            Play("drag " + m.Groups[1].Value + " " + m.Groups[2].Value);
        }

        protected static string TextOf(string name)
        {
            return Commands.Find<Text>(name, 1).text;
        }

        protected static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }
    }
}
