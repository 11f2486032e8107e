// The start: plays Unity's part for the game in src/ on the Unity stand-in. It loads the first
// scene, then reads lines until they end: "KEY... SECONDS" holds those keys (A D W S Space F H J K
// L) for that long and lets go, a number alone waits, "click StartGame|EnableMenu|Exit" presses
// that menu button. After each line it prints one status line.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Scenes.Load(Scenes.First);
        string line;
        while (!quit && (line = System.Console.ReadLine()) != null)
        {
            play(line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries));
            System.Console.WriteLine(status());
        }
    }

    static void play(string[] words)
    {
        UIfunctions[] menu = Object.FindObjectsOfType<UIfunctions>();
        if (words.Length == 2 && words[0] == "click" && menu.Length > 0)
        {
            typeof(UIfunctions).GetMethod(words[1])?.Invoke(menu[0], null);
            Engine.Frame();
            return;
        }
        var keys = new List<KeyCode>();
        for (int i = 0; i < words.Length - 1; i++)
        {
            if (System.Enum.TryParse(words[i], out KeyCode key))
            {
                keys.Add(key);
            }
        }
        if (words.Length == 0 || keys.Count < words.Length - 1 || !float.TryParse(words[^1], System.Globalization.CultureInfo.InvariantCulture, out float seconds))
        {
            System.Console.WriteLine("? KEY... SECONDS (keys: A D W S Space F H J K L), SECONDS, or click StartGame|EnableMenu|Exit");
            return;
        }
        keys.ForEach(Input.Press);
        Engine.Run(seconds);
        keys.ForEach(Input.Release);
        Engine.Frame();
    }

    static string status()
    {
        string scene = SceneManager.GetActiveScene().name;
        string line = $"t={Time.time:F2} scene={scene}";
        if (scene != "Scene")
        {
            return line;
        }
        if (!Scenes.Player.activeInHierarchy)
        {
            return line + " | menu";
        }
        var movement = Scenes.Player.GetComponent<CharacterMovement>();
        var items = Scenes.Player.GetComponent<CharacterInventory>().inventorySlots.ConvertAll(i => i.name);
        line += $" | player HP {hp(Scenes.HealthBar)} at {Scenes.Player.transform.position} looking {movement.lookingDirection}"
            + $" items [{string.Join(", ", items)}]{(movement.IsBlocking ? " blocking" : "")}";
        foreach (EnemyAI enemy in Object.FindObjectsOfType<EnemyAI>())
        {
            line += $" | enemy HP {hp(enemy.GetComponentInChildren<UnityEngine.UI.Image>())} at {enemy.transform.position}";
        }
        line += $" | wave \"{Scenes.WaveText.text}\"";
        foreach (SphereCollider c in Object.FindObjectsOfType<SphereCollider>())
        {
            if (c.isTrigger && c.tag != "PlayerHitbox")
            {
                line += $" | {c.name} at {c.transform.position}";
            }
        }
        return line;
    }

    static float hp(UnityEngine.UI.Image healthBar)
    {
        return healthBar.GetComponent<RectTransform>().sizeDelta.x / 2;
    }
}
