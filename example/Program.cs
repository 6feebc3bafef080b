// The start: does the Unity host's part. It builds the menu, runs the player loop and reads the
// UI's events from standard input, one a line:
//   <Component> <Method> [int]   calls that public handler of the scene's component (a click)
//   key <KeyCode>                presses that key for a frame
//   wait <seconds>               runs the loop that long
// After each line it prints the active scene and the texts of the active UI Text components.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        SceneManager.build = Scenes.Build;
        SceneManager.LoadScene(0);
        // The load takes effect at the end of the first frame; the second starts the menu.
        Host.Frame();
        Host.Frame();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (words[0] == "wait")
            {
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else if (words[0] == "key")
            {
                Host.Press(Enum.Parse<KeyCode>(words[1]));
                Host.Frame();
            }
            else
            {
                Click(words);
            }
            Print();
        }
    }

    static void Click(string[] words)
    {
        MonoBehaviour target = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == words[0]);
        MethodInfo handler = target?.GetType().GetMethod(words[1]);
        if (handler == null)
        {
            Console.WriteLine("No handler " + words[0] + "." + words[1] + " in this scene.");
            return;
        }
        handler.Invoke(target, words.Length > 2 ? new object[] { int.Parse(words[2]) } : null);
    }

    static void Print()
    {
        Scene scene = SceneManager.GetActiveScene();
        Console.WriteLine("Scene " + scene.buildIndex + " \"" + scene.name + "\"");
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("  " + text.gameObject.name + ": " + text.text);
        }
    }
}
