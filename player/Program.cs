// The player: starts the game as the device would (the loader scene, then the main scene) and reads
// typed commands from standard input, acting as the user and printing what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Welnora.Rush.Managers;
using Welnora.Rush.Utils;

namespace Player
{
    public static class Program
    {
        static bool Quit;
        const string Help = "commands: left | right | press <path> | toggle <path> on|off | answer <button text> | back | pause | resume | wait <seconds> | screen | quit";

        public static int Main(string[] args)
        {
            var resources = args.Length > 0 ? args[0] : Path.Combine(FindRepoRoot(), "src", "Resources");
            Start(resources, null);
            Console.WriteLine(Help);
            string line;
            while (!Quit && !EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            {
                var reply = Execute(line.Trim());
                if (reply != null) Console.WriteLine(reply);
            }
            return 0;
        }

        static string FindRepoRoot()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "Rush.sln"))) return dir.FullName;
            return Directory.GetCurrentDirectory();
        }

        /// <summary>Starts the game from the loader scene and runs until the start screen is up.</summary>
        public static void Start(string resourceFolder, string dataFolder)
        {
            EngineHost.Reset(dataFolder);
            Scenes.Register(resourceFolder);
            EngineHost.LoadScene("Loader");
            EngineHost.Run(2f);
        }

        /// <summary>One typed command; returns what to print.</summary>
        public static string Execute(string command)
        {
            var parts = command.Split(new[] { ' ' }, 2);
            var arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "": return null;
                case "left":
                case "right":
                    // a quick player's tap: a fifth of a second, under the enemy's starting pace
                    EngineHost.Tap(new Vector2(Screen.width * (parts[0] == "left" ? 0.25f : 0.75f), Screen.height / 2f));
                    EngineHost.Run(0.2f);
                    return null;
                case "press":
                    var button = Find(arg)?.GetComponent<Selectable>();
                    if (button == null) return "no button at " + arg;
                    if (IsScaledAway(button.transform) || !EngineHost.Press(button)) return "not pressable: " + arg;
                    break;
                case "toggle":
                    var words = arg.Split(' ');
                    var toggle = Find(words[0])?.GetComponent<Toggle>();
                    if (toggle == null) return "no toggle at " + words[0];
                    if (!EngineHost.SetToggle(toggle, words.Length > 1 && words[1] == "on")) return "not settable: " + words[0];
                    break;
                case "answer":
                    if (NativeDialogs.Instance == null || !NativeDialogs.Instance.Answer(arg)) return "no such answer: " + arg;
                    break;
                case "back": EngineHost.PressKey(KeyCode.Escape); break;
                case "pause": EngineHost.Pause(true); return null;
                case "resume": EngineHost.Pause(false); break;
                case "wait":
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) return Help;
                    EngineHost.Run(seconds);
                    return null;
                case "screen": return PrintScreen();
                case "quit": Quit = true; return null;
                default: return Help;
            }
            EngineHost.Run(0.5f);
            return null;
        }

        /// <summary>An object by its path from a root; "Name[2]" is the third child of that name.</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Trim('/').Split('/');
            var t = EngineHost.Find(parts[0])?.transform;
            foreach (var part in parts.Skip(1))
            {
                if (t == null) return null;
                var open = part.IndexOf('[');
                var name = open < 0 ? part : part.Substring(0, open);
                var index = 0;
                if (open >= 0 && (!part.EndsWith("]") || !int.TryParse(part.Substring(open + 1, part.Length - open - 2), out index))) return null;
                t = t.Cast<Transform>().Where(c => c.name == name).Skip(index).FirstOrDefault();
            }
            return t?.gameObject;
        }

        /// <summary>The active panels of the UI with their texts, buttons and pictures, then the run.</summary>
        public static string PrintScreen()
        {
            var lines = new List<string>();
            var ui = EngineHost.Find("UI");
            foreach (Transform panel in ui.transform)
            {
                if (!panel.gameObject.activeInHierarchy || panel.name == "EventSystem") continue;
                var items = new List<string>();
                Describe(panel, "", items);
                if (items.Count > 0) lines.Add("== " + panel.name + Environment.NewLine + string.Join(Environment.NewLine, items));
            }
            if (GameplayManager.Instance != null && GameplayManager.Instance.IsGameStarted)
            {
                lines.Add("== Run: score " + ScoreManager.Score + ", hero at row " + Welnora.Rush.Gameplay.Hero.Instance.Row + " col " + Welnora.Rush.Gameplay.Hero.Instance.Col);
                lines.AddRange(Board());
            }
            if (GameplayManager.Instance != null) lines.Add("Gems: " + ScoreManager.GemsBalance + "   Best score: " + ScoreManager.BestScore);
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>The rows ahead of the hero as they stand on the board: H hero, # tile, * gem, X obstacle, = slider, O pipe.</summary>
        public static IEnumerable<string> Board()
        {
            var hero = Welnora.Rush.Gameplay.Hero.Instance;
            var cells = new Dictionary<(int, int), char>();
            var board = EngineHost.Find("GameplayManager/Board").transform;
            foreach (var (part, mark) in new[] { ("TileCreator", '#'), ("Slider", '='), ("Pipes", 'O'), ("Gems", '*'), ("Obstacles", 'X') })
                foreach (Transform item in board.Find(part))
                {
                    if (!item.gameObject.activeSelf) continue;
                    var p = item.localPosition;
                    cells[(Mathf.RoundToInt(p.y / Welnora.Rush.Gameplay.BoardCreator.TileVerticalStepSize), Mathf.RoundToInt(p.x / Welnora.Rush.Gameplay.BoardCreator.TileHorizontalStepSize))] = mark;
                }
            for (var row = hero.Row + 6; row >= hero.Row - 1; row--)
            {
                var line = "   ";
                for (var col = hero.Col - 5; col <= hero.Col + 5; col++)
                    line += row == hero.Row && col == hero.Col ? 'H' : cells.TryGetValue((row, col), out var c) ? c : '.';
                yield return line;
            }
        }

        /// <summary>Whether the element or a parent is shown at zero scale, as screen leaves it out.</summary>
        static bool IsScaledAway(Transform t) => t != null && (t.localScale.x == 0 || t.localScale.y == 0 || IsScaledAway(t.parent));

        /// <summary>Whether a UI element (a picture, text or control; not a container) lies beyond the left or right edge of the canvas.</summary>
        static bool OffScreen(Transform t)
        {
            if (t.GetComponent<Graphic>() == null && t.GetComponent<Selectable>() == null) return false;
            var ui = EngineHost.Find("UI");
            var halfWidth = ui.GetComponent<CanvasScaler>().referenceResolution.x / 2;
            var x = ui.transform.InverseTransformPoint(t.position).x;
            var halfSize = t is RectTransform rect ? rect.sizeDelta.x / 2 : 0;
            return Math.Abs(x) - halfSize >= halfWidth;
        }

        static void Describe(Transform t, string path, List<string> items)
        {
            var children = t.Cast<Transform>().ToList();
            foreach (var child in children)
            {
                if (!child.gameObject.activeSelf || child.localScale.x == 0 || child.localScale.y == 0 || OffScreen(child)) continue;
                var twins = children.Where(c => c.name == child.name).ToList();
                var childPath = path + child.name + (twins.Count > 1 ? "[" + twins.IndexOf(child) + "]" : "");
                var text = child.GetComponent<Text>();
                if (text != null && !string.IsNullOrEmpty(text.text)) items.Add("  " + childPath + ": \"" + text.text + "\"");
                var toggle = child.GetComponent<Toggle>();
                var selectable = child.GetComponent<Selectable>();
                var image = child.GetComponent<Image>();
                var picture = image != null && image.sprite != null ? " <" + image.sprite.name + ">" : "";
                if (toggle != null) items.Add("  [" + childPath + "] " + (toggle.isOn ? "on" : "off") + (toggle.IsInteractable() ? "" : " (disabled)"));
                else if (selectable != null) items.Add("  [" + childPath + "]" + (selectable.IsInteractable() ? "" : " (disabled)") + picture);
                else if (picture != "") items.Add("  " + childPath + ":" + picture);
                Describe(child, childPath + "/", items);
            }
        }
    }
}
