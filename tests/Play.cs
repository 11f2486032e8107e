// What the tests do as a player would: load the start's scenes, press buttons and keys, run frames.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share the engine's static state, so the assembly attribute above runs them one at a
/// time.
/// </summary>
static class Play
{
    /// <summary>
    /// Indexes into Scenes.Pickups and CharacterInventory.availableItems.
    /// </summary>
    public const int Chair = 0, Gloves = 1, Knife = 2, Healing = 3, Syringe = 4;

    public static GameObject Player { get { return Scenes.Player; } }

    public static T Of<T>()
    {
        return Scenes.Player.GetComponent<T>();
    }

    // The arena after the menu's Start button, its random choices seeded.
    public static void Arena(bool enemies = true, int seed = 0)
    {
        // Frames meet fixed steps every 0.1 s: starting there, the frames without a FixedUpdate
        // fall alike in every test.
        while (System.Math.Abs(Time.time * 10 - System.Math.Round(Time.time * 10)) > 0.01)
        {
            Engine.Frame();
        }
        // Keys still pressed at the end of an earlier test would otherwise carry into this one.
        foreach (KeyCode key in System.Enum.GetValues<KeyCode>())
        {
            Input.Release(key);
        }
        Scenes.Load("Scene");
        // Seeded after loading and before the menu starts the game, so every random choice made
        // from then on repeats.
        Random.InitState(seed);
        Scenes.Menu.StartGame();
        EnemySpawner.instance.enabled = enemies;
        Engine.Frame();
    }

    // The first enemy, standing at the player's right with its AI stopped, once the player may jab.
    public static GameObject Foe()
    {
        Arena();
        // Waits out the 4 s the player needs between jabs, as the first jab of a test would
        // otherwise be refused.
        Engine.Run(4);
        EnemyAI ai = Object.FindObjectsOfType<EnemyAI>()[0];
        ai.enabled = false;
        // A blocking enemy takes less, which would change the damage the tests expect.
        ai.isBlocking = false;
        return ai.gameObject;
    }

    public static void Hold(float seconds, params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
        {
            Input.Press(key);
        }
        Engine.Run(seconds);
        foreach (KeyCode key in keys)
        {
            Input.Release(key);
        }
        // One more frame so the scripts see the keys go up.
        Engine.Frame();
    }

    // A pickup dropped where the player stands.
    public static GameObject Pick(int pickup)
    {
        GameObject lying = Object.Instantiate(Scenes.Pickups[pickup], Player.transform.position, Quaternion.identity);
        // 0.05 s gives the pickup's trigger time to fire.
        Engine.Run(0.05f);
        return lying;
    }

    // HP as the health bar shows it: its width / 2.
    public static float Hp(GameObject fighter)
    {
        Image bar = fighter == Player ? Scenes.HealthBar : fighter.GetComponentInChildren<Image>();
        return bar.GetComponent<RectTransform>().sizeDelta.x / 2;
    }
}
