// The example host: it does what the Unity player and the scenes' files would. It registers the
// scene builders, loads "Menu", runs the frame loop in fixed 1/60 s steps and carries out the typed
// commands, one a line, printing what they did.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Farming;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Every frame the host runs lasts this fixed step of about 0.0167 s, including the frame
        /// after a click or a drag.
        /// </summary>
        const float Step = 1f / 60f;

        /// <summary>
        /// Reads --data DIR from the arguments and defaults to gamedata. The check i + 1 &lt;
        /// args.Length skips a --data given last with no value after it, and a later --data
        /// replaces an earlier one.
        /// </summary>
        public static void Main(string[] args)
        {
            string data = "gamedata";
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--data") data = args[i + 1];
            Start(data);
            Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
            string line;
            // The loop ends at end of input or when Command returns false on quit. PlayerPrefs are
            // saved in both cases.
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Console.WriteLine("> " + line.Trim());
                // The line is split on spaces with empty entries removed, so doubled spaces in
                // "move  Car 1 2 3" still give five words.
                if (!Command(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries))) break;
            }
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Clears the engine, creates the data folder and points persistentDataPath at its full
        /// path. It registers the scene builders before loading Menu, then runs one frame.
        /// </summary>
        public static void Start(string data)
        {
            Engine.Reset();
            Directory.CreateDirectory(data);
            Application.persistentDataPath = System.IO.Path.GetFullPath(data);
            Scenes.Register();
            SceneManager.LoadScene("Menu");
            Engine.Frame(Step);
        }

        /// <summary>
        /// Invariant culture makes "1.5" parse the same on any machine. Text that is not a number
        /// throws.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        public static bool Command(string[] words)
        {
            // The scene name is taken before the command runs, so a scene change the command
            // causes is printed once, afterwards.
            string scene = SceneManager.GetActiveScene().name;
            switch (words[0])
            {
                case "frames":
                    // The count is parsed as a float and truncated, so "frames 2.9" runs two
                    // frames.
                    for (int i = 0; i < (int)Number(words[1]); i++) Engine.Frame(Step);
                    break;
                case "wait":
                    Engine.Run(Number(words[1]));
                    break;
                case "click":
                    // The words after the first are joined back with spaces, so a button whose
                    // name has spaces can be clicked. Only click, scroll and drag go through
                    // Handle.
                    Handle(() => Click(string.Join(" ", words.Skip(1))));
                    break;
                case "move":
                    GameObject go = GameObject.Find(words[1]);
                    if (go == null) { Console.WriteLine("No object " + words[1]); break; }
                    go.transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                    Console.WriteLine(go.name + " at " + go.transform.position);
                    break;
                case "axis":
                    Input.SetAxis(words[1], Number(words[2]));
                    break;
                case "scroll":
                    Handle(() => Scroll(words[1], Number(words[2])));
                    break;
                case "where":
                    // Prints every Transform whose name matches exactly, so duplicates are all
                    // listed.
                    foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == words[1]))
                        Console.WriteLine(t.name + " at " + t.position);
                    break;
                case "drag":
                    Handle(() => Drag(words[1], words[2]));
                    break;
                case "show":
                    Show();
                    break;
                case "prefs":
                    // Ordinal key order keeps the listing the same from run to run.
                    foreach (var pref in PlayerPrefs.All().OrderBy(p => p.Key, StringComparer.Ordinal))
                        Console.WriteLine(pref.Key + " = " + pref.Value);
                    break;
                case "quit":
                    // Quit takes focus away before returning false to end the loop.
                    Engine.LoseFocus();
                    return false;
                default:
                    // Any unknown first word prints this usage line.
                    Console.WriteLine("Commands: frames N, wait SECONDS, click NAME, move NAME X Y Z, axis NAME VALUE, scroll NAME VALUE, where NAME, drag ITEM SLOT, show, prefs, quit");
                    break;
            }
            if (SceneManager.GetActiveScene().name != scene) Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
            return true;
        }

        // An exception in a UI handler is logged and the game goes on, as Unity's event system does.
        static void Handle(Action input)
        {
            try { input(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void Click(string name)
        {
            // The first Button that is both active and enabled and has this name is used.
            Button button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == name && b.isActiveAndEnabled);
            if (button == null) { Console.WriteLine("No active button " + name); return; }
            if (!button.interactable) { Console.WriteLine(name + " is not interactable"); return; }
            button.onClick.Invoke();
            Console.WriteLine("Clicked " + name);
            // One frame is run after the click, before the next command.
            Engine.Frame(Step);
        }

        // Holds a visible scrollbar at VALUE (0..1), as a finger on its handle would; 0.5 releases it.
        static void Scroll(string name, float value)
        {
            // For example, "scroll Bar 1" sends pointer-down and then sets 1, and a later "scroll
            // Bar 0.5" sets 0.5 and then sends pointer-up. No frame is run here.
            Scrollbar bar = UnityEngine.Object.FindObjectsOfType<Scrollbar>().FirstOrDefault(b => b.name == name && b.isActiveAndEnabled);
            if (bar == null) { Console.WriteLine("No active scrollbar " + name); return; }
            PointerEventData data = new PointerEventData(EventSystem.current);
            if (value != 0.5f) foreach (IPointerDownHandler h in bar.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            bar.value = value;
            if (value == 0.5f) foreach (IPointerUpHandler h in bar.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            Console.WriteLine(name + " = " + value.ToString(CultureInfo.InvariantCulture));
        }

        static void Drag(string itemName, string slotName)
        {
            // Both objects are looked up first, and the first missing name is reported.
            GameObject item = GameObject.Find(itemName), slot = GameObject.Find(slotName);
            if (item == null || slot == null) { Console.WriteLine("No object " + (item == null ? itemName : slotName)); return; }
            PointerEventData data = new PointerEventData(EventSystem.current);
            // The handlers are called in the event system's order: begin and drag on the item,
            // drop on the slot, end on the item. All four get the same event data.
            foreach (IBeginDragHandler h in item.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
            foreach (IDragHandler h in item.GetComponents<IDragHandler>()) h.OnDrag(data);
            foreach (IDropHandler h in slot.GetComponents<IDropHandler>()) h.OnDrop(data);
            foreach (IEndDragHandler h in item.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
            Console.WriteLine("Dragged " + itemName + " to " + slotName);
            Engine.Frame(Step);
        }

        static void Show()
        {
            // MainController.instance is tested with Unity's bool check. With no instance, the
            // screen prints as "-" and no gold line appears.
            GUIController gui = MainController.instance ? MainController.instance.GetController<GUIController>() : null;
            Console.WriteLine("Screen: " + (gui != null && gui.activeScreen != null ? gui.activeScreen.GetType().Name : "-"));
            // Each enabled Text that has content is printed, with its newlines shown as " / ".
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
                if (text.enabled && !string.IsNullOrEmpty(text.text))
                    Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
            GoldController gold = MainController.instance ? MainController.instance.GetController<GoldController>() : null;
            if (gold != null) Console.WriteLine("Gold: " + gold.gold);
        }
    }
}
