// Starts the game as the example host does, in a fresh data folder, and drives it.
using System;
using System.IO;
using System.Linq;
using Example;
using Farming;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class Game
    {
        public static string NewData() => Directory.CreateTempSubdirectory("game-tests-").FullName;

        public static void Start(string data = null) => Program.Start(data ?? NewData());

        public static void Run(params string[] commands)
        {
            foreach (string c in commands) Program.Command(c.Split(' '));
        }

        public static T Controller<T>() where T : Controller => MainController.instance.GetController<T>();

        public static bool Shown<T>() where T : Farming.Screen
        {
            Farming.Screen s = Controller<GUIController>().FindScreen<T>();
            return s.canvases.All(c => c.activeSelf);
        }

        public static Button Button(string name) =>
            UnityEngine.Object.FindObjectsOfType<Button>().First(b => b.name == name);
    }
}
