// The game's scenes, built in code when the Unity stand-in loads them: the objects, components and
// values that the Unity editor would have saved in the scene files (which are not written).
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code when SceneManager raises sceneLoaded. The arena's menu,
/// player, health bar, wave text and pickup templates are kept in static properties for the host to
/// read. They hold the last built arena and are not cleared when another scene loads.
/// </summary>
public static class Scenes
{
    public const string First = "First";
    public const int PlayerLayer = 8;
    public const int EnemyLayer = 9;

    /// <summary>
    /// Makes Load subscribe build only once. A second handler would build every scene's objects
    /// twice.
    /// </summary>
    static bool registered;

    public static UIfunctions Menu { get; private set; }
    public static GameObject Player { get; private set; }
    public static Image HealthBar { get; private set; }
    public static TextMeshProUGUI WaveText { get; private set; }
    public static GameObject[] Pickups { get; private set; }

    // Loads a scene as Unity does: at the end of a frame.
    public static void Load(string sceneName)
    {
        if (!registered)
        {
            registered = true;
            SceneManager.sceneLoaded += (scene, mode) => build(scene.name);
        }
        SceneManager.LoadScene(sceneName);
        // SceneManager.LoadScene only records the name. This frame's end destroys the current
        // objects, raises sceneLoaded so build runs, and then awakes what build made.
        Engine.Frame();
    }

    static void build(string sceneName)
    {
        // A name without a case builds nothing, so that scene loads empty.
        switch (sceneName)
        {
            case First:
                make("Logo", new Vector3()).AddComponent<IntroNextScene>();
                break;
            case "Intro":
                make("IntroText", new Vector3()).AddComponent<IntrotoMainmenu>();
                break;
            case "Scene":
                buildArena();
                break;
            case "YouWin":
                set(make("YouWin", new Vector3()).AddComponent<SwitchSceneAfterTime>(), "time", 5f);
                break;
            case "Theme":
                set(set(make("Theme", new Vector3()).AddComponent<SwitchSceneAfterTime>(), "time", 5f), "sceneName", "Scene");
                break;
        }
    }

    /// <summary>
    /// Builds the arena with the game half switched off. Player, HUD, EnemySpawner and ItemSpawner
    /// start inactive and are given to the menu's UIfunctions as thingsToActivate, with MainMenu as
    /// thingsToDeactivate.
    /// </summary>
    static void buildArena()
    {
        GameObject menu = make("MainMenu", new Vector3());

        GameObject hud = make("HUD", new Vector3());
        // The bar is 200 wide and the host reads health as width / 2, so a full bar shows 100.
        HealthBar = bar(hud);
        WaveText = make("WaveText", new Vector3(), hud.transform).AddComponent<TextMeshProUGUI>();

        Player = fighter("Player", new Vector3(0, 0, 0), PlayerLayer);
        Player.tag = "Player";
        set(Player.AddComponent<CharacterMovement>(), "blockMoveSpeed", 2f);
        set(set(Player.AddComponent<CharacterFighting>(), "enemyLayer", (LayerMask)(1 << EnemyLayer)), "raycastObj", make("RaycastPoint", new Vector3(), Player.transform));
        set(Player.AddComponent<CharacterHealth>(), "healthBar", HealthBar);
        Player.AddComponent<CharacterInventory>().availableItems = new[] { item<ChairItem>("chair"), item<HandschuhItem>("gloves"), item<KnifeItem>("knife") };
        Player.AddComponent<CharacterAnimations>();
        // A trigger sphere of 0.6 around the player's solid one of 0.5. The trigger test skips
        // pairs with the same root, so it never meets the player's own collider, and the host's
        // status skips the PlayerHitbox tag.
        GameObject hitbox = make("Hitbox", new Vector3(), Player.transform);
        hitbox.tag = "PlayerHitbox";
        sphere(hitbox, 0.6f, true);

        // The enemy template sits at the origin like the player. Engine.Prefab takes it and its
        // children out of the scene, so it neither runs nor blocks the player.
        GameObject enemy = fighter("Enemy", new Vector3(), EnemyLayer);
        enemy.tag = "Enemy";
        set(set(set(enemy.AddComponent<EnemyAI>(), "playerLayer", (LayerMask)(1 << PlayerLayer)), "raycastObj", make("RaycastPoint", new Vector3(), enemy.transform)), "attackCooldown", 4f);
        set(set(enemy.AddComponent<CharacterHealth>(), "isNpc", true), "healthBar", bar(enemy));
        Engine.Prefab(enemy);

        GameObject spawner = make("EnemySpawner", new Vector3(8, 0, 0));
        EnemySpawner enemySpawner = spawner.AddComponent<EnemySpawner>();
        set(enemySpawner, "currentEnemies", new List<GameObject>());
        set(enemySpawner, "waveCountText", WaveText);
        set(enemySpawner, "availableWaves", new List<Waves>
        {
            new Waves { waveCount = 0, enemyPrefab = enemy, enemyCount = 1 },
            new Waves { waveCount = 1, enemyPrefab = enemy, enemyCount = 2 },
        });

        // The first three pickups take the same names as the player's inventory items, and the
        // last two use their own components. Each is a prefab kept out of the scene and handed to
        // ItemSpawner as availableItems.
        Pickups = new[] { pickup("chair"), pickup("gloves"), pickup("knife"), pickup<HealingItems>("Healing"), pickup<AdrenalinSyringe>("Syringe") };
        GameObject items = make("ItemSpawner", new Vector3());
        set(items.AddComponent<ItemSpawner>(), "availableItems", Pickups);
        set(items.GetComponent<ItemSpawner>(), "spawnPoints", new[] { make("SpawnPoint", new Vector3(-4, 0, 4)), make("SpawnPoint", new Vector3(4, 0, -4)), make("SpawnPoint", new Vector3(-4, 0, -4)) });

        var faces = new[] { new Material { name = "Face1" }, new Material { name = "Face2" }, new Material { name = "Face3" } };
        for (int i = 0; i < 4; i++)
        {
            // For i = 0 to 3 the x is -3, -1, 1 and 3, which gives four spectators 2 apart in a
            // row at z = 10, all sharing the same three faces.
            GameObject spectator = make("Spectator", new Vector3(2 * i - 3, 0, 10));
            spectator.AddComponent<Animator>();
            make("Body", new Vector3(2 * i - 3, 0, 10), spectator.transform).AddComponent<SkinnedMeshRenderer>();
            set(spectator.AddComponent<CrowdRandomDesign>(), "faces", faces);
        }

        GameObject[] game = { Player, hud, spawner, items };
        foreach (GameObject g in game)
        {
            g.SetActive(false);
        }
        // The Canvas stays active while the game objects above wait to be switched on through it.
        Menu = make("Canvas", new Vector3()).AddComponent<UIfunctions>();
        set(set(Menu, "thingsToDeactivate", new[] { menu }), "thingsToActivate", game);
    }

    // A boxer's body: on its layer, a solid collider, a rigidbody, an animator and a sound source.
    static GameObject fighter(string name, Vector3 position, int layer)
    {
        GameObject g = make(name, position);
        g.layer = layer;
        g.AddComponent<Rigidbody>();
        // A solid sphere of radius 0.5. Physics refuses a move that would make it overlap another
        // solid sphere.
        sphere(g, 0.5f, false);
        g.AddComponent<Animator>();
        g.AddComponent<AudioSource>();
        return g;
    }

    static Image bar(GameObject parent)
    {
        var g = new GameObject("HealthBar");
        // 200 by 20, the width the host turns into a health value.
        g.AddComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
        g.transform.parent = parent.transform;
        return g.AddComponent<Image>();
    }

    // An item hidden in the player's hand until it is picked up.
    static ArrayItem item<T>(string name) where T : Item, new()
    {
        GameObject g = make(name, new Vector3(), Player.transform);
        g.AddComponent<T>();
        g.SetActive(false);
        // Pairs the hidden object with the same name given to its pickup.
        return new ArrayItem { itemObj = g, name = name };
    }

    static GameObject pickup(string itemName)
    {
        GameObject g = pickup<ItemPickup>(itemName);
        set(g.GetComponent<ItemPickup>(), "itemName", itemName);
        return g;
    }

    static GameObject pickup<T>(string name) where T : MonoBehaviour, new()
    {
        // Named after the item plus Pickup, for example chairPickup.
        GameObject g = make(name + "Pickup", new Vector3());
        sphere(g, 0.5f, true);
        g.AddComponent<T>();
        return Engine.Prefab(g);
    }

    static void sphere(GameObject g, float radius, bool isTrigger)
    {
        SphereCollider c = g.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = isTrigger;
    }

    static GameObject make(string name, Vector3 position, Transform parent = null)
    {
        var g = new GameObject(name);
        // A null parent leaves the object at the root. The position is set after parenting.
        g.transform.parent = parent;
        g.transform.position = position;
        return g;
    }

    // Unity's serializer sets the scene's values into the scripts' serialized fields.
    static T set<T>(T component, string field, object value)
    {
        // Looks up a public or non-public instance field on T, the type as written, and sets it. A
        // name with no such field makes GetField return null, so SetValue throws.
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }
}
