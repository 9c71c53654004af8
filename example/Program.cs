/*
 * Drives the game from text: Main prints each loaded scene's name, calls Start, then hands every
 * input line to Run until input ends or a line reads "quit". Start has to come first, because it
 * registers the scenes and runs frames until the main menu is up. Run splits a line into a verb
 * and an argument, and splits the argument again at its first "=" into an object name and a value.
 * The show verb walks an object tree through Show.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scenes, runs frames and takes typed commands, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("scene " + scene.name);
        Start();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            Run(line, Console.Out);
        }
    }

    /// <summary>Loads scene 0 and runs frames until the main menu is up.</summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        // Scene 0 gets at most ten frames to switch to MainMenu, so the loop ends even if that
        // never happens.
        for (int i = 0; i < 10 && SceneManager.GetActiveScene().name != "MainMenu"; i++) {
            Engine.Frame();
        }
        // A scene is built at the end of a frame and its scripts get Start in the next one, so
        // this extra frame starts the menu's scripts before the first command.
        Engine.Frame();
    }

    public static void Run(string line, TextWriter output)
    {
        // For "type Text S1 = hi", words holds "type" and "Text S1 = hi", and pair becomes "Text
        // S1" and "hi".
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string[] pair = rest.Split('=', 2).Select(s => s.Trim()).ToArray();
        // The target is looked up once for every verb so that show, type and click can share it;
        // frames and input ignore it.
        GameObject target = GameObject.Find(pair[0]);
        if (words[0] == "frames") {
            int count = int.Parse(rest);
            for (int i = 0; i < count; i++) {
                Engine.Frame();
            }
        } else if (words[0] == "show") {
            output.WriteLine(SceneManager.GetActiveScene().name + " timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
            if (rest == "") {
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.activeInHierarchy)) {
                    Show(root, 0, output);
                }
            } else if (target == null) {
                output.WriteLine("no " + rest);
            } else {
                Show(target, 0, output);
            }
        } else if (words[0] != "click" && words[0] != "type" && words[0] != "input") {
            output.WriteLine("unknown command: " + line);
        } else if (words[0] == "input") {
            Input.Set(pair[0], float.Parse(pair[1], CultureInfo.InvariantCulture));
        } else if (target == null) {
            output.WriteLine("no " + pair[0]);
        } else if (words[0] == "type") {
            target.GetComponent<Text>().text = pair.Length > 1 ? pair[1] : "";
        } else if (target.GetComponent<Toggle>() is Toggle toggle) {
            toggle.isOn = !toggle.isOn;
        } else if (!(target.GetComponent<Button>() is Button button) || !button.Click()) {
            output.WriteLine(rest + " takes no click");
        }
    }

    static void Show(GameObject o, int depth, TextWriter output)
    {
        // Each level of depth indents two more spaces; after the name come the label text, button
        // and toggle state, a fill below 1 to two places, and a material name.
        string line = new string(' ', depth * 2) + o.name;
        if (o.GetComponent<Text>() is Text text) {
            line += " \"" + text.text + "\"";
        }
        if (o.GetComponent<Button>() is Button button) {
            line += button.interactable ? " [button]" : " [button, locked]";
        }
        if (o.GetComponent<Toggle>() is Toggle toggle) {
            line += toggle.isOn ? " [on]" : " [off]";
        }
        if (o.GetComponent<Image>() is Image image && image.fillAmount < 1f) {
            line += " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        }
        if (o.GetComponent<Renderer>() is Renderer renderer && renderer.material != null) {
            line += " material " + renderer.material.name;
        }
        output.WriteLine(line);
        for (int i = 0; i < o.transform.childCount; i++) {
            GameObject child = o.transform.GetChild(i).gameObject;
            // Below the roots, a child is listed only if it is active itself; Run filters the
            // roots by activeInHierarchy instead.
            if (child.activeSelf) {
                Show(child, depth + 1, output);
            }
        }
    }
}
