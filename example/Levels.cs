// The host's part of the engine: builds the menu and game levels in code, as the engine would load
// them from the scenes, with just the objects and fields that the scripts look up or read. The art
// is blank placeholder sprites.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Program.Show and the tests find many of these objects by name or tag, so a rename here has to be
/// matched there.
/// </summary>
public static class Levels
{
    public const string Menu = "Menu";
    public const string Game = "Cidade";

    public static void Register()
    {
        // Levels are numbered in the order they are added: the menu is 0 and the city 1, the
        // numbers that Application.LoadLevel(int) and loadedLevel use.
        Engine.AddLevel(Menu, BuildMenu);
        Engine.AddLevel(Game, BuildGame);
    }

    static void BuildMenu()
    {
        SceneManager menu = new GameObject("Menu").AddComponent<SceneManager>();
        menu.creditos = new GameObject("Creditos").AddComponent<Text>();
        // Read from beside the built program on every menu load; a missing Creditos.txt makes
        // File.ReadAllText throw while the level builds.
        menu.txtCreditos = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Creditos.txt")));
    }

    static void BuildGame()
    {
        new GameObject("SliderTolerancia").AddComponent<Slider>();
        new GameObject("Day").AddComponent<Text>();
        // The counter's Text sits on the child Tempo, so readers reach it through
        // GetComponentInChildren on Contador.
        Child("Tempo", new GameObject("Contador")).AddComponent<Text>();

        GameObject player = Place("Player", 0, 0);
        PlayerMovement walk = player.AddComponent<PlayerMovement>();
        walk.horInputName = "Horizontal";
        walk.vertInputName = "Vertical";
        walk.speed = 2;
        walk.moveType = MovementController.MoveType.FULL_MOVE;
        PlayerController courier = player.AddComponent<PlayerController>();
        courier.sitPack.Add(new Sprite("Entregue"));
        courier.sitPack.Add(new Sprite("Perdido"));
        courier.pacEntregue = Child("SomEntregue", player).AddComponent<AudioSource>();
        courier.pacPerdido = Child("SomPerdido", player).AddComponent<AudioSource>();
        courier.bueiro = Child("SomBueiro", player).AddComponent<AudioSource>();
        player.AddComponent<AnimationController>();
        player.AddComponent<Animator>();
        // Solid half-unit box: against a trigger of side 1, contact starts once both centre gaps
        // are under (0.5 + 1) / 2 = 0.75; two solid boxes, such as the player and a dog, get only
        // OnCollisionEnter2D.
        Box(player, false, 0.5f);

        GameObject camera = Place("Main Camera", 0, 0);
        camera.AddComponent<CameraFollow>().player = player;
        SpawnController spawn = camera.AddComponent<SpawnController>();
        for (int n = 1; n <= 4; n++)
        {
            // Blocks at the four corners, each with two delivery points as grandchildren.
            float x = n % 2 == 1 ? -4 : 4, y = n <= 2 ? 4 : -4;
            // n = 1 to 4 give (-4, 4), (4, 4), (-4, -4) and (4, -4).
            GameObject block = Place("Bloco" + n, x, y);
            spawn.quarteiroes.Add(block);
            GameObject houses = Child("Casas" + n, block);
            foreach (float dx in new[] { -1f, 1f })
            {
                // The tests climb parent.parent from a point to its block, so the Bloco, Casas,
                // Caixa nesting must stay.
                GameObject point = Child("Caixa" + n + (dx < 0 ? "a" : "b"), houses, "Caixinhas");
                // Set by hand because a parent does not carry its children: block 1's points land
                // at (-5, 4) and (-3, 4).
                point.transform.position = new Vector3(x + dx, y);
                point.AddComponent<Animator>();
                point.AddComponent<SpriteRenderer>().sprite = new Sprite("Caixa");
                Box(point, true, 1);
            }
            // A tile matches its block only by number: the tests compare what follows the
            // five-letter prefix, which is 1 for both Bloco1 and Icone1.
            GameObject tile = new GameObject("Icone" + n);
            tile.AddComponent<Image>();
            spawn.blocosMap.Add(tile);
        }
        for (int n = 1; n <= 3; n++)
        {
            spawn.placasMap.Add(new Sprite("Placa" + n));
            GameObject hud = new GameObject("Hud" + n);
            hud.AddComponent<Text>();
            spawn.textoHud.Add(hud);
        }
        // Kept out of the running level, so it gets no frames or physics and tag searches miss it;
        // copies made with Instantiate carry its tag and the components added below.
        GameObject dog = Engine.Prefab("Cachorro");
        dog.tag = "Dog";
        dog.AddComponent<DogMovement>();
        dog.AddComponent<AnimationController>();
        dog.AddComponent<Animator>();
        Box(dog, false, 0.5f);
        spawn.dog = dog;
        for (int n = 0; n < 10; n++)
        {
            // Along the top and bottom edges, out of the dogs' reach from the streets.
            Place("SurgeDog" + n, n % 5 * 4 - 8, n < 5 ? 10 : -10, "SurgeDog");
        }

        WeatherController weather = new GameObject("Clima").AddComponent<WeatherController>();
        weather.raining = new GameObject("Chovendo").AddComponent<Text>();
        weather.climas.Add(new GameObject("Chuva").AddComponent<ParticleSystem>());
        weather.climas.Add(new GameObject("Neve").AddComponent<ParticleSystem>());

        GameObject manhole = Place("Bueiro", 0, 2, "Bueiro");
        manhole.AddComponent<Animator>();
        Box(manhole, true, 1);
        Box(Place("Agua", -2, 0, "Agua"), true, 1);
        GameObject ice = Place("Gelo", 2, 0, "Gelo");
        ice.AddComponent<FrozenSpot>();
        Box(ice, true, 1);
        ThiefMovement thief = Place("Ladrao", 0, -7).AddComponent<ThiefMovement>();
        thief.player = player.transform;
        thief.speed = 1;
        GameObject penguin = Place("Pinguim", 7, 0);
        penguin.AddComponent<PenguimController>();
        penguin.AddComponent<Animator>();
    }

    static GameObject Place(string name, float x, float y, string tag = "Untagged")
    {
        GameObject placed = new GameObject(name) { tag = tag };
        placed.transform.position = new Vector3(x, y);
        return placed;
    }

    static GameObject Child(string name, GameObject parent, string tag = "Untagged")
    {
        GameObject child = new GameObject(name) { tag = tag };
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// A square of side size centred on the owner; isTrigger picks trigger or collision messages
    /// for its overlaps.
    /// </summary>
    static void Box(GameObject owner, bool isTrigger, float size)
    {
        Collider2D box = owner.AddComponent<Collider2D>();
        box.isTrigger = isTrigger;
        box.size = new Vector2(size, size);
    }
}
