// The host's part of the engine: registers the levels with the stand-in, starts at the menu and runs
// frames from typed commands, showing after each what a player would see.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class Program
{
    public static void Main(string[] args)
    {
        // Levels must be registered before the first load, since loading looks a level up by name
        // and an unknown name gives index -1.
        Levels.Register();
        if (args.Length > 0)
        {
            // A numeric first argument seeds the random draws so that a run repeats; anything else
            // makes int.Parse throw.
            Random.InitState(int.Parse(args[0]));
        }
        Engine.LoadLevel(Levels.Menu);
        Show();
        string line;
        // Runs until Application.Quit sets the flag or the input ends.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Null once the city is loaded, so play then counts as unknown, and exit leaves
            // without calling exitGame.
            SceneManager menu = GameObject.Find("Menu")?.GetComponent<SceneManager>();
            if (line.Trim() == "exit")
            {
                menu?.exitGame();
                break;
            }
            if (line.Trim() == "play" && menu != null)
            {
                // The load is only requested here; it happens at the end of the next frame, so
                // Show below already prints the city.
                menu.ChangeScene(Levels.Game);
                Frames(1);
            }
            else if (words.Length == 4 && words[0] == "move" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float h)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float v) && int.TryParse(words[3], out int frames))
            {
                // For example, move 1 -0.5 30 holds right and half down for 30 frames; decimals
                // take a dot, and the axes stay held for later commands.
                Engine.axes["Horizontal"] = h;
                Engine.axes["Vertical"] = v;
                Frames(frames);
            }
            else
            {
                Console.WriteLine("unknown command: " + line);
                // Skips Show, so a mistyped command prints only this line.
                continue;
            }
            Show();
        }
    }

    /// <summary>
    /// A level that loads before the last frame is shown as it loads.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // The last frame is left to the caller's Show, which would otherwise print a newly
            // loaded level twice.
            if (Engine.Frame() && i < count - 1)
            {
                Show();
            }
        }
    }

    static void Show()
    {
        // On the menu only the credits are shown; otherwise every name looked up below must exist
        // in the city level, or Find gives null.
        GameObject menu = GameObject.Find("Menu");
        if (menu != null)
        {
            Console.WriteLine(menu.GetComponent<SceneManager>().creditos.text);
            return;
        }
        SpawnController spawn = GameObject.Find("Main Camera").GetComponent<SpawnController>();
        Console.WriteLine("---");
        // Contador's Text is reached through its child.
        Console.WriteLine(GameObject.Find("Day").GetComponent<Text>().text + " | tolerance " + GameObject.Find("SliderTolerancia").GetComponent<Slider>().value
            + " | " + string.Join(" | ", spawn.textoHud.Select(t => t.GetComponent<Text>().text)) + " | Contador " + GameObject.Find("Contador").GetComponentInChildren<Text>().text);
        Console.WriteLine("map: " + string.Join(", ", spawn.blocosMap.Select(b => b.name + " " + b.GetComponent<Image>().sprite?.name + " alpha " + b.GetComponent<Image>().color.a)));
        GameObject player = GameObject.Find("Player");
        Console.WriteLine("Player " + player.transform.position + " direction " + player.GetComponent<Animator>().GetInteger("Direction")
            + " | camera " + spawn.transform.position);
        foreach (PackageBehavior point in Object.FindObjectsOfType<PackageBehavior>())
        {
            Console.WriteLine("delivery " + point.gameObject.name + " " + point.transform.position + " " + point.thisPackage + (point.delivered ? " delivered" : ""));
        }
        Console.WriteLine("dogs " + string.Join(" ", GameObject.FindGameObjectsWithTag("Dog").Select(d => d.transform.position)));
        Console.WriteLine(string.Join(" | ", new[] { "Ladrao", "Pinguim", "Bueiro", "Agua", "Gelo" }.Select(n => n + " " + GameObject.Find(n).transform.position)));
    }
}
