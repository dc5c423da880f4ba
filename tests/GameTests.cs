/*
 * Drives the example's levels through the engine one frame at a time and checks the game's scripts
 * by what they leave in statics, UI components and positions. Load reseeds Random and reloads the
 * city until a predicate accepts the day drawn, so each test gets a known weather and set of
 * packages. Hold sets both axes and runs frames, and WalkInto puts the player above a target and
 * walks it down so that a contact message fires.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game and the stand-in keep static state, so the tests run one at a time, each from a freshly
/// loaded level of the example, as the program joins them.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The tolerance points each package type adds when delivered and takes when lost; a type
    /// missing here, such as Carta, is expected to leave the bar where it was.
    /// </summary>
    static readonly Dictionary<string, int> weights = new Dictionary<string, int> { ["NormalPack"] = 1, ["Fragil"] = 3, ["EncomendaSeca"] = 7, ["Urgente"] = 10 };

    static GameTests()
    {
        Levels.Register();
    }

    static List<string> Types => PlayerController.dayDeliveries;
    static GameObject Player => GameObject.Find("Player");
    static float Tolerance => GameObject.Find("SliderTolerancia").GetComponent<Slider>().value;
    static WeatherController.Weather Weather => WeatherController.WeatherToday;

    /// <summary>
    /// A calm day with three distinct types, so that no single loss ends it.
    /// </summary>
    static bool Usual()
    {
        return Weather == WeatherController.Weather.NormalDay && Types.Distinct().Count() == 3;
    }

    /// <summary>
    /// Loads the game level as a new run would, on the first seed whose day fits.
    /// </summary>
    static void Load(Func<bool> fits, int seed = 0)
    {
        // Seeds are tried upward without limit, so the predicate must be one that some day can
        // meet; the generator carries on from the accepted seed.
        for (; ; seed++)
        {
            // Loading a level clears its objects but not statics, so the day lists, the day number
            // and the tolerance are put back to day 1 and 50 here.
            Types.Clear();
            PlayerController.adresses.Clear();
            GameManager.days = 1;
            GameManager.toleranceBar = 50;
            Random.InitState(seed);
            Engine.LoadLevel(Levels.Game);
            if (fits())
            {
                return;
            }
        }
    }

    static void Hold(float h, float v, int frames)
    {
        Engine.axes["Horizontal"] = h;
        Engine.axes["Vertical"] = v;
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Puts the player just above the target and walks down into it.
    /// </summary>
    static void WalkInto(GameObject target)
    {
        // At the normal 2 × 0.02 = 0.04 per frame, the player is inside 0.75 of the target from
        // the 19th step (1.5 - 0.76 = 0.74) and still inside after 30, so the contact begins and
        // does not end.
        Player.transform.position = target.transform.position + new Vector3(0, 1.5f);
        Hold(0, -1, 30);
    }

    static Image Tile(GameObject point)
    {
        return point.GetComponent<PackageBehavior>().esseBloco.GetComponent<Image>();
    }

    static void Near(float x, float y, Vector3 position)
    {
        Assert.Equal(x, position.x, 3);
        Assert.Equal(y, position.y, 3);
    }

    [Fact]
    public void EachTypeMovesTheToleranceByItsWeight()
    {
        Load(Usual);
        Slider bar = GameObject.Find("SliderTolerancia").GetComponent<Slider>();
        foreach ((string type, int weight) in weights)
        {
            // Raising and then lowering by the same type must bring the bar back to 50, here for
            // each weight in turn.
            GameManager.VerifyTolerance(true, type);
            Assert.Equal(50 + weight, bar.value);
            GameManager.VerifyTolerance(false, type);
            Assert.Equal(50, bar.value);
        }
        GameManager.VerifyTolerance(true, "Carta");
        GameManager.VerifyTolerance(false, "Carta");
        Assert.Equal(50, bar.value);
    }

    [Fact]
    public void MenuShowsTheCreditsPlaysAndExits()
    {
        Engine.LoadLevel(Levels.Menu);
        SceneManager menu = GameObject.Find("Menu").GetComponent<SceneManager>();
        Assert.Equal(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Creditos.txt")), menu.creditos.text);
        menu.ChangeScene(Levels.Game);
        Engine.Frame();
        Assert.NotNull(GameObject.Find("Player"));
        Engine.LoadLevel(Levels.Menu);
        GameObject.Find("Menu").GetComponent<SceneManager>().exitGame();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void HeldAxesMoveThePlayer()
    {
        Load(Usual);
        PlayerMovement walk = Player.GetComponent<PlayerMovement>();
        // A step is 0.04: ten frames of (1, 0.5) reach (0.4, 0.2); with LIMITED_FOUR the input
        // (-1, 1) moves only along x, back to 0, while y stays.
        float step = walk.speed * Time.deltaTime;
        Hold(1, 0.5f, 10);
        Near(10 * step, 5 * step, Player.transform.position);
        walk.moveType = MovementController.MoveType.LIMITED_FOUR;
        Hold(-1, 1, 10);
        Near(0, 5 * step, Player.transform.position);
    }

    /// <summary>
    /// Direction codes: 1 down, 2 left, 3 up, 4 right and 0 standing; a diagonal gives the
    /// horizontal code.
    /// </summary>
    [Theory]
    [InlineData(1, 0, 4)]
    [InlineData(-1, 0, 2)]
    [InlineData(0, 1, 3)]
    [InlineData(0, -1, 1)]
    [InlineData(0, 0, 0)]
    [InlineData(-1, -1, 2)]
    public void ThePlayerFacesTheWayItWalks(float h, float v, int direction)
    {
        Load(Usual);
        Hold(h, v, 1);
        Assert.Equal(direction, Player.GetComponent<Animator>().GetInteger("Direction"));
    }

    [Fact]
    public void TheCameraFollowsWithinItsLimits()
    {
        Load(Usual);
        Transform camera = GameObject.Find("Main Camera").transform;
        Player.transform.position = new Vector3(1, -0.5f);
        // The camera takes the player's x and y within one frame, keeps z at -10 and stops at ±2.2
        // when the player is farther out.
        Hold(0, 0, 1);
        Near(1, -0.5f, camera.position);
        Assert.Equal(-10, camera.position.z);
        Player.transform.position = new Vector3(6, -6);
        Hold(0, 0, 1);
        Near(2.2f, -2.2f, camera.position);
        Player.transform.position = new Vector3(-6, 6);
        Hold(0, 0, 1);
        Near(-2.2f, 2.2f, camera.position);
    }

    [Fact]
    public void TheDayPlacesThreeDeliveriesAndTenDogs()
    {
        // The points and spawns are drawn at random, so several days are checked.
        for (int seed = 0; seed < 10; seed++)
        {
            Load(() => true, seed);
            SpawnController spawn = GameObject.Find("Main Camera").GetComponent<SpawnController>();
            PackageBehavior[] points = Object.FindObjectsOfType<PackageBehavior>();
            // parent.parent is the Bloco object, so three distinct values mean three different
            // blocks.
            Assert.Equal(3, points.Select(p => p.transform.parent.parent).Distinct().Count());
            // Compared in order: the address and type lists follow the order in which the points
            // sit in the level's object list.
            Assert.Equal(points.Select(p => p.gameObject), PlayerController.adresses);
            Assert.Equal(points.Select(p => p.thisPackage.ToString()), Types);
            foreach (PackageBehavior point in points)
            {
                // numEntrega is each point's slot and indexes both the HUD texts and the sign
                // sprites.
                Assert.Equal(point.thisPackage.ToString(), spawn.textoHud[point.numEntrega].GetComponent<Text>().text);
                Assert.Equal(spawn.placasMap[point.numEntrega], Tile(point.gameObject).sprite);
                // Substring(5) drops Bloco and Icone alike, leaving the shared number.
                Assert.Equal(point.transform.parent.parent.gameObject.name.Substring(5), point.esseBloco.name.Substring(5));
            }
            Vector3[] spawns = GameObject.FindGameObjectsWithTag("SurgeDog").Select(s => s.transform.position).ToArray();
            Vector3[] dogs = GameObject.FindGameObjectsWithTag("Dog").Select(d => d.transform.position).ToArray();
            // Start has run but no Update, so the dogs still sit where they were placed; ten
            // distinct spawn positions among them means every SurgeDog spot got a dog.
            Assert.Equal(10, dogs.Distinct().Count(spawns.Contains));
        }
    }

    [Fact]
    public void DeliveriesRaiseTheToleranceAndTheLastEndsTheDay()
    {
        Load(Usual);
        List<GameObject> points = PlayerController.adresses.ToList();
        float tolerance = Tolerance;
        foreach (GameObject point in points)
        {
            WalkInto(point);
            tolerance += weights[point.GetComponent<PackageBehavior>().thisPackage.ToString()];
            Assert.Equal(tolerance, Tolerance);
            // The third delivery ends the day; the others are walked into again to show that a
            // delivered point adds nothing more.
            if (point != points[2])
            {
                Assert.Equal("Entregue", Tile(point).sprite.name);
                Assert.Equal(0.5f, Tile(point).color.a);
                WalkInto(point);
                Assert.Equal(tolerance, Tolerance);
            }
        }
        Assert.Equal("Dia: 2", GameObject.Find("Day").GetComponent<Text>().text);
    }

    [Theory]
    [InlineData("Bueiro", true, "Fragil")]
    [InlineData("Bueiro", false, "Fragil")]
    [InlineData("Agua", true, "EncomendaSeca")]
    [InlineData("Agua", false, "EncomendaSeca")]
    [InlineData("Gelo", true, "Fragil")]
    [InlineData("Dog", true, "Fragil")]
    public void HazardsCostPackages(string hazard, bool carried, string type)
    {
        // Types[0] != type keeps the manhole's loss of the oldest package apart from the type
        // under test.
        Load(() => Usual() && Types.Contains(type) == carried && Types[0] != type);
        // A manhole with no fragile package costs the oldest; water without a dry one, nothing.
        string lost = carried ? type : hazard == "Bueiro" ? Types[0] : null;
        GameObject point = lost == null ? null : PlayerController.adresses[Types.IndexOf(lost)];
        Image tile = lost == null ? null : Tile(point);
        float tolerance = Tolerance;
        // The manhole's roll comes out 0.
        int seed = 0;
        // Reseeds upward until the first Range(0, 2) draw is 0, then reseeds with that seed so the
        // hazard's draw repeats it.
        for (Random.InitState(seed); Random.Range(0, 2) != 0; Random.InitState(++seed))
        {
        }
        Random.InitState(seed);
        if (hazard == "Dog")
        {
            // Two solid boxes on the same spot: one frame gives both of them OnCollisionEnter2D.
            GameObject.FindGameObjectsWithTag("Dog")[0].transform.position = Player.transform.position;
            Hold(0, 0, 1);
        }
        else
        {
            WalkInto(GameObject.Find(hazard));
        }
        if (lost == null)
        {
            Assert.Equal(3, Types.Count);
            Assert.Equal(tolerance, Tolerance);
            return;
        }
        Assert.Equal(2, Types.Count);
        Assert.DoesNotContain(lost, Types);
        // A loss costs the same weight that a delivery adds.
        Assert.Equal(tolerance - weights[lost], Tolerance);
        Assert.Equal("Perdido", tile.sprite.name);
        // The lost package can't be delivered afterwards.
        WalkInto(point);
        Assert.Equal(tolerance - weights[lost], Tolerance);
        Assert.Equal("Perdido", tile.sprite.name);
    }

    [Theory]
    [InlineData("Dog")]
    [InlineData("Ladrao")]
    public void ChasersComeOnlyWithinReach(string chaser)
    {
        Load(Usual);
        GameObject mover = chaser == "Dog" ? GameObject.FindGameObjectsWithTag("Dog")[0] : GameObject.Find(chaser);
        float step = mover.GetComponent<MovementController>().speed * Time.deltaTime;
        // The player sits at the origin: from 2.9 below it, one frame moves the chaser a step up
        // toward it, and from 3.1 below it stays put.
        mover.transform.position = new Vector3(0, -2.9f);
        Hold(0, 0, 1);
        Near(0, -2.9f + step, mover.transform.position);
        mover.transform.position = new Vector3(0, -3.1f);
        Hold(0, 0, 1);
        Near(0, -3.1f, mover.transform.position);
    }

    [Fact]
    public void RainSoaksDryPackagesAfterAboutTwentySeconds()
    {
        Load(() => Weather == WeatherController.Weather.Rain && Types.Contains("EncomendaSeca") && Types.Distinct().Count() == 3);
        List<ParticleSystem> climas = Object.FindObjectsOfType<WeatherController>()[0].climas;
        Assert.True(climas[0].enableEmission);
        Assert.False(climas[1].enableEmission);
        // 950 frames are 19 seconds and 1100 are 22, so the dry package drops out of the day's
        // list between those times.
        Hold(0, 0, 950);
        Assert.Contains("EncomendaSeca", Types);
        Hold(0, 0, 150);
        Assert.DoesNotContain("EncomendaSeca", Types);
    }

    [Fact]
    public void SunSlowsThePlayerAndSnowFalls()
    {
        Load(() => Weather == WeatherController.Weather.Sunny);
        Assert.Equal(1, Player.GetComponent<PlayerMovement>().speed);
        Load(() => Weather == WeatherController.Weather.Neve);
        List<ParticleSystem> climas = Object.FindObjectsOfType<WeatherController>()[0].climas;
        Assert.False(climas[0].enableEmission);
        Assert.True(climas[1].enableEmission);
    }

    [Theory]
    [InlineData("ToUp", 0, 1)]
    [InlineData("ToDown", 0, -1)]
    [InlineData("ToLeft", -1, 0)]
    [InlineData("ToRight", 1, 0)]
    public void WindSpeedsThePlayerWithItAndSlowsItAgainst(string direction, float h, float v)
    {
        Load(() => Weather == WeatherController.Weather.Wind && WeatherController.windDirection == direction);
        PlayerMovement walk = Player.GetComponent<PlayerMovement>();
        // For ToUp: walking up gives speed 5, walking down gives 1, and Hold(v, h) walks
        // crosswise, to the right, at the normal 2.
        Hold(h, v, 1);
        Assert.Equal(5, walk.speed);
        Hold(-h, -v, 1);
        Assert.Equal(1, walk.speed);
        Hold(v, h, 1);
        Assert.Equal(2, walk.speed);
    }

    [Fact]
    public void IceKeepsThePlayerSlidingUntilItLeaves()
    {
        Load(Usual);
        PlayerMovement walk = Player.GetComponent<PlayerMovement>();
        // At 0.04 a step, 35 frames take the player to x = 1.4, past 1.25, where its box starts to
        // overlap the ice at x = 2.
        Hold(1, 0, 35);
        Assert.True(walk.onIce);
        float x = Player.transform.position.x;
        Hold(0, 0, 3);
        Assert.True(Player.transform.position.x > x);
        // After thirty more idle frames the player has slid out of the ice box and then stays
        // where it is.
        Hold(0, 0, 30);
        Assert.False(walk.onIce);
        x = Player.transform.position.x;
        Hold(0, 0, 5);
        Near(x, 0, Player.transform.position);
    }

    [Fact]
    public void AnUrgentPackageIsLostWhenItsCountReachesZero()
    {
        Load(() => Usual() && Types.Contains("Urgente"));
        Text contador = GameObject.Find("Contador").GetComponentInChildren<Text>();
        Image tile = Tile(PlayerController.adresses[Types.IndexOf("Urgente")]);
        // 100 frames are 2 seconds; the 5000 frames after them are 100 seconds, long enough for
        // the count to run out.
        Hold(0, 0, 100);
        Assert.InRange(float.Parse(contador.text), 98, 99.5f);
        Hold(0, 0, 5000);
        Assert.DoesNotContain("Urgente", Types);
        Assert.Equal("Perdido", tile.sprite.name);
    }

    [Fact]
    public void DeliveringTheUrgentPackageStopsItsCount()
    {
        Load(() => Usual() && Types.Contains("Urgente"));
        Text contador = GameObject.Find("Contador").GetComponentInChildren<Text>();
        Hold(0, 0, 100);
        WalkInto(PlayerController.adresses[Types.IndexOf("Urgente")]);
        string shown = contador.text;
        Hold(0, 0, 50);
        Assert.Equal(shown, contador.text);
    }

    [Fact]
    public void ThePenguinGoesItsDistanceDownAndBackUp()
    {
        Load(Usual);
        GameObject penguin = GameObject.Find("Pinguim");
        float start = penguin.transform.position.y, distance = penguin.GetComponent<PenguimController>().distance;
        List<float> heights = new List<float>();
        List<bool> praFrente = new List<bool>();
        for (int i = 0; i < 160; i++)
        {
            Engine.Frame();
            heights.Add(penguin.transform.position.y);
            praFrente.Add(penguin.GetComponent<Animator>().GetBool("PraFrente"));
        }
        // The lowest point lies within 0.1 under start - distance, and the penguin climbs back to
        // its start after it.
        Assert.InRange(heights.Min(), start - distance - 0.1f, start - distance);
        Assert.True(heights.Skip(heights.IndexOf(heights.Min())).Max() >= start);
        // From the first turn on, the flag tells the way of the next step: true down, false up.
        for (int i = 60; i < heights.Count - 1; i++)
        {
            Assert.Equal(heights[i + 1] < heights[i], praFrente[i]);
        }
    }

    [Fact]
    public void LosingATypeCostsEveryPackageOfIt()
    {
        // Two packages of one type sit at slot 1 and a neighbouring slot, so Types[1] names the
        // doubled type.
        Load(() => Weather == WeatherController.Weather.NormalDay && Types.Distinct().Count() == 2 && (Types[0] == Types[1] || Types[1] == Types[2]));
        string type = Types[1];
        Image[] tiles = PlayerController.adresses.Where((point, i) => Types[i] == type).Select(Tile).ToArray();
        float tolerance = Tolerance;
        PlayerController.LostPackage(type);
        Assert.DoesNotContain(type, Types);
        Assert.All(tiles, tile => Assert.Equal("Perdido", tile.sprite.name));
        // Both packages of the type go, costing twice its weight.
        Assert.Equal(tolerance - 2 * weights[type], Tolerance);
    }

    [Fact]
    public void ADeliveryKeepsTheDayListsInStep()
    {
        // Slots 0 and 2 share a type; after slot 2 is delivered, losing that type must mark slot 0
        // only and leave slot 1's sign and entries alone.
        Load(() => Weather == WeatherController.Weather.NormalDay && Types[0] == Types[2] && Types[1] != Types[0]);
        string type = Types[0];
        List<GameObject> points = PlayerController.adresses.ToList();
        Sprite placa = Tile(points[1]).sprite;
        WalkInto(points[2]);
        PlayerController.LostPackage(type);
        Assert.Equal("Perdido", Tile(points[0]).sprite.name);
        Assert.Equal(placa, Tile(points[1]).sprite);
        // The delivery and the loss removed entries from both lists at the same positions.
        Assert.Equal(new[] { points[1] }, PlayerController.adresses);
        Assert.Equal(new[] { points[1].GetComponent<PackageBehavior>().thisPackage.ToString() }, Types);
    }
}
