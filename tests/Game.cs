// Starts the game as the example host does, in a fresh data folder, and drives it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

        // A new data folder whose PlayerPrefs make New Game and Continue start free play, as a
        // finished tutorial leaves them.
        public static string FreePlayData(string data = null)
        {
            data ??= NewData();
            File.WriteAllText(System.IO.Path.Combine(data, "PlayerPrefs.txt"), "i\tisTutorialComplete\t1\ni\tisHasStartedBefore\t1\n");
            return data;
        }

        // A fresh start, as a new process would be: static event handlers that the previous
        // test's objects left behind are dropped first.
        public static void Start(string data = null)
        {
            UnityEngine.Engine.Reset();
            foreach (Type type in new[] { typeof(MainController), typeof(GMHZ_Show) }.SelectMany(t => t.Assembly.GetTypes()))
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.FieldType.ContainsGenericParameters && f.GetValue(null) is Delegate d)
                        f.SetValue(null, d.GetInvocationList().Where(h => !(h.Target is UnityEngine.Object o) || o)
                            .Aggregate((Delegate)null, (a, h) => Delegate.Combine(a, h)));
            Program.Start(data ?? NewData());
        }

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

        // The text of the active Text so named, or null if there is none.
        public static string Text(string name) =>
            UnityEngine.Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == name)?.text;

        public static Button Button(string name) =>
            UnityEngine.Object.FindObjectsOfType<Button>().First(b => b.name == name);
    }
}
