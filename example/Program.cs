/*
 * Runs the game from standard input. Main builds the world, then passes each line to Commands.Run
 * and prints any non-empty reply, until a quit is requested or input ends. Run splits the line
 * into words and dispatches on the first word. It acts on UI controls it finds by name among the
 * shown components, or advances time through Engine.Step. click, type and slide call Engine.Flush
 * after they act; drag, key and wait step the engine instead.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The player's input, one command a line: click NAME [N], type NAME TEXT, drag DX DY SECONDS,
    /// slide NAME VALUE, key NAME, wait SECONDS, screen, look, quit.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// Uses the invariant culture, so "0.5" parses the same on any machine locale.
        /// </summary>
        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// Drops the seven-character "(Clone)" suffix that instantiated copies carry, so
        /// "Row(Clone)" compares as "Row".
        /// </summary>
        static string Plain(string name) => name.EndsWith("(Clone)") ? name[..^7] : name;

        /// <summary>
        /// FindObjectsOfType finds components only on active objects; Shown then removes those
        /// under a disabled canvas.
        /// </summary>
        static T[] Active<T>() where T : Component =>
            UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.transform.Shown()).ToArray();

        static bool Shown(this Transform t)
        {
            // Walks from the component up to the root; a disabled Canvas anywhere on that chain
            // hides everything below it.
            for (; t != null; t = t.parent)
                if (t.GetComponent<Canvas>() is Canvas canvas && !canvas.enabled) return false;
            return true;
        }

        public static string Run(string line)
        {
            // Empty entries are removed, so runs of spaces split like one space and a blank line
            // gives no words.
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            switch (words[0])
            {
                case "click":
                    var buttons = Active<Button>().Where(b => Plain(b.name) == words[1]).ToArray();
                    // N counts from 1 and defaults to 1: with three buttons named Next, "click
                    // Next 2" invokes the second one, in the order FindObjectsOfType returned
                    // them.
                    int n = words.Length > 2 ? int.Parse(words[2]) : 1;
                    if (buttons.Length < n) return $"no active button {words[1]} {n}";
                    buttons[n - 1].onClick.Invoke();
                    Engine.Flush();
                    return "";
                case "type":
                    // This compares the raw name without Plain, so a cloned field matches only
                    // when its "(Clone)" suffix is included.
                    var field = Active<InputField>().FirstOrDefault(f => f.name == words[1]);
                    if (field == null) return $"no active input field {words[1]}";
                    // The remaining words are joined with single spaces, so the typed text loses
                    // any repeated spaces.
                    field.text = string.Join(' ', words.Skip(2));
                    Engine.Flush();
                    return "";
                case "slide":
                    var slider = Active<Slider>().FirstOrDefault(s => Plain(s.name) == words[1]);
                    if (slider == null) return $"no active slider {words[1]}";
                    slider.value = Number(words[2]);
                    Engine.Flush();
                    return "";
                case "drag":
                    // The press starts at a fixed screen point, and one fixed step with the button
                    // held comes before the pointer moves.
                    var start = new Vector3(500, 500, 0);
                    Input.mousePosition = start;
                    Input.SetMouseButton(true);
                    Engine.Step(Time.fixedDeltaTime);
                    Input.mousePosition = start + new Vector3(Number(words[1]), Number(words[2]), 0);
                    // The rest of the time runs with the pointer offset. With a fixed step of
                    // 0.02, "drag 100 0 1" steps 0.02 at (500, 500) and then 0.98 at (600, 500),
                    // which is 1 second in total. The button is released afterwards with no
                    // further step.
                    Engine.Step(Number(words[3]) - Time.fixedDeltaTime);
                    Input.SetMouseButton(false);
                    return "";
                case "key":
                    // The word must match a KeyCode member name; one fixed step follows the press.
                    Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                    Engine.Step(Time.fixedDeltaTime);
                    return "";
                case "wait":
                    Engine.Step(Number(words[1]));
                    return "";
                case "screen":
                    var texts = new StringBuilder();
                    foreach (var field2 in Active<InputField>()) texts.AppendLine($"{field2.name}: [{field2.text}]");
                    // Line breaks inside a text become spaces so each entry stays on one output
                    // line, and texts with no content are skipped.
                    foreach (var text in Active<Text>().Where(t => t.text != "")) texts.AppendLine($"{Plain(text.name)}: {text.text.Replace("\r\n", " ").Replace('\n', ' ')}");
                    foreach (var button in Active<Button>()) texts.AppendLine($"[{Plain(button.name)}]");
                    // Replies list input fields first, then texts, then buttons; TrimEnd removes
                    // the final line break.
                    return texts.ToString().TrimEnd();
                case "look":
                    var seen = new StringBuilder();
                    // Unlike the UI commands, look lists every collider on an active object and
                    // does no canvas check.
                    foreach (var collider in UnityEngine.Object.FindObjectsOfType<Collider>())
                    {
                        // The owner is the player name of an Island, or else the player name of a
                        // Boat's home island; an object with neither has no name appended.
                        string owner = collider.GetComponent<Island>()?.playerDetails?.playerName
                            ?? collider.GetComponent<Boat>()?.homeLocation?.playerDetails?.playerName;
                        seen.AppendLine($"{Plain(collider.name)} {collider.transform.position}" + (string.IsNullOrEmpty(owner) ? "" : " " + owner));
                    }
                    return seen.ToString().TrimEnd();
                case "quit":
                    Application.Quit();
                    return "";
                default:
                    return "unknown command: " + words[0];
            }
        }
    }

    public static class Program
    {
        public static void Main()
        {
            World.Start();
            string line;
            // The quit flag is checked before each read, so after "quit" no more lines are read.
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                string output = Commands.Run(line);
                if (output != "") Console.WriteLine(output);
            }
            // When input ends, the application is quit here unless a command has already quit it.
            if (!Engine.QuitRequested) Application.Quit();
        }
    }
}
