// Each test loads a scene as the host registers it, drives it with the commands a player types,
// and reads what the scripts changed. Ships sail in random rows, so tests wait for what they need.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share Engine's static scene, timers and PlayerPrefs, which is why parallel runs are
/// disabled for the assembly. Each test begins with Host.Load, which clears the scene's objects and
/// timers.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The name is both the shop button's object name and the building's prefab name. The tag is
    /// what the cell carries once the building is bought.
    /// </summary>
    static readonly (string name, int price, string tag)[] Buildings =
    {
        ("Tower", 50000, "TorreTile"), ("Radar", 15000, "RadarTvTile"), ("Church", 25000, "ChurchTile"), ("Fabrica", 200000, "FabricaTile"),
    };

    /// <summary>
    /// The short wait runs three frames, so every behaviour has had Awake, Start and Update before
    /// the test acts.
    /// </summary>
    static void Start(string scene)
    {
        Host.Load(scene);
        Run("wait 0.1");
    }

    // Commands that the host takes without a word.
    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.Equal("", Host.Run(line));
        }
    }

    static int Score => PlayerPrefs.GetInt("Score");
    /// <summary>
    /// Prefabs and inactive objects are left out, so Find("Grass") finds the Grass button only
    /// while it is shown.
    /// </summary>
    static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);
    static string Text(string name) => Find(name).GetComponent<TextMeshProUGUI>().text;
    static bool Alive(GameObject o) => Engine.Live().Contains(o);
    static IEnumerable<GameObject> Tagged(string tag) => Engine.Live().Where(o => o.tag == tag);
    /// <summary>
    /// Only the sand, grass and stone copies carry ChangeSkinOnCollision; buildings do not.
    /// </summary>
    static IEnumerable<GameObject> Tiles() => Engine.Live().Where(o => o.GetComponent<ChangeSkinOnCollision>() != null);
    /// <summary>
    /// This compares references, which works because every Art call makes a new Sprite and tiles
    /// start on their own base sprite.
    /// </summary>
    static bool Upgraded(GameObject tile) => tile.GetComponent<SpriteRenderer>().sprite != tile.GetComponent<ChangeSkinOnCollision>().OfficialBlock;

    // The tile or building at a cell, the one on top.
    static GameObject At(float x, float y)
    {
        // Positions are compared exactly, so callers pass the whole coordinates they tapped. The
        // Block is excluded by tag, ships by layer, and where several objects share a cell, the
        // last one made is returned.
        return Engine.Live().LastOrDefault(o => o.layer == 8 && o.tag != "Block" && o.transform.position.x == x && o.transform.position.y == y);
    }

    // Lays a grass tile ahead of each trade ship whose row has none, until done holds.
    static void Sail(Func<bool> done)
    {
        // At most 6000 steps of 0.2 s, about 1200 s of game time.
        for (int step = 0; step < 6000 && !done(); step++)
        {
            // A ship is chosen while it is still right of x = 10 and no tile lies left of it in
            // its exact row.
            GameObject ship = Tagged("Ship").FirstOrDefault(s => s.transform.position.x > 10
                && !Tiles().Any(t => t.transform.position.y == s.transform.position.y && t.transform.position.x < s.transform.position.x));
            // The Grass button must be live, meaning unlocked and not cooling down, before key 2
            // can lay grass.
            if (ship != null && Find("Grass") != null)
            {
                // The tile goes 4 cells ahead of the ship toward the Block: a ship at x 20.3
                // rounds to 20, and the tap lands on 16.
                Run("key 2", $"tap {Mathf.Round(ship.transform.position.x) - 4} {ship.transform.position.y}");
            }
            Run("wait 0.2");
        }
        Assert.True(done());
    }

    static void Build(string name, int price, Vector3 cell)
    {
        // Setting the score to exactly the price lets a purchase be checked by the score landing
        // back below 1000.
        PlayerPrefs.SetInt("Score", price);
        // The 0.4 s wait lets the 0.3 s window pass, within which a tool or building picked next
        // takes over.
        Run("click Shop", $"click {name}", "wait 0.4", $"tap {cell.x} {cell.y}");
    }

    [Fact]
    public void PlayOpensTheIslandNameMenu()
    {
        Start("Menu");
        Run("click Play");
        Assert.Equal("Chosse Island Name", Engine.sceneName);
    }

    [Fact]
    public void NamedIslandGrowsTheOceanThenWelcomesInTheGame()
    {
        Start("Chosse Island Name");
        // With an empty name, Start must leave the scene unchanged even after 6 s.
        Run("type", "click Start", "wait 6");
        Assert.Equal("Chosse Island Name", Engine.sceneName);
        Run("type Ilha Bela");
        Assert.Equal("Ilha Bela", Text("IslandNameLabel"));
        Assert.Equal("Ilha Bela", PlayerPrefs.GetString("NomeDaIlha"));
        Run("click Start", "wait 2");
        Assert.InRange(Find("Ocean").transform.localScale.x, 8.5f, 9.5f);
        // Together with the checks below, the scene should switch between 4.9 s and 5.0 s after
        // Start, at the end of a frame.
        Run("wait 2.9");
        Assert.Equal("Chosse Island Name", Engine.sceneName);
        Run("wait 0.1");
        Assert.Equal("Game", Engine.sceneName);
        Run("wait 3.4");
        Assert.Equal("Ilha Bela", Text("WelcomeName1"));
        Assert.Equal("Ilha Bela", Text("WelcomeName2"));
        Run("wait 0.1");
        Assert.Null(Find("WelcomeBanner1"));
        Assert.Null(Find("WelcomeName2"));
        Assert.Null(Find("Text3"));
        Run("wait 0.1");
        Assert.NotNull(Find("Text3"));
    }

    [Fact]
    public void EachOceanShowsItsCoordinates()
    {
        Start("Chosse Island Name");
        // Indexed by the dropdown value; the order 2, 1, 3, 0 makes every pick change the value.
        string[] coordinates = { "? / ?", "37.553361 / -29.235923", "11.017999 / -175.065031", "-12.145358 / 96.914697" };
        foreach (int ocean in new[] { 2, 1, 3, 0 })
        {
            Run($"pick {ocean}");
            Assert.Equal(coordinates[ocean], Text("Coordinates"));
        }
    }

    [Fact]
    public void CurrencyShowsOnAllSixLabels()
    {
        Start("Game");
        // Pause opens the menu that holds the currency buttons.
        Run("click Pause");
        foreach ((string button, string symbol) in new[] { ("Euro", "€"), ("Libra", "£"), ("Dolar", "$") })
        {
            Run($"click {button}");
            Assert.All(Enumerable.Range(1, 6), i => Assert.Equal(symbol, Text($"Currency{i}")));
        }
    }

    [Fact]
    public void ButtonsAndKeysLayOneTileOnTheTappedCell()
    {
        Start("Game");
        // Waits until both the Grass button (about 6 s) and the Stone button (about 11 s) are
        // shown.
        Run("wait 11");
        string[] tiles = { "Sand", "Grass", "Stone" };
        // Row -10 lies below every ship's row, so no ship upgrades these tiles.
        for (int i = 0; i < 6; i++)
        {
            string tile = tiles[i % 3];
            // The first three rounds click the buttons; the next three press keys 1 to 3 (i - 2).
            // Each tile is laid at (i, -10).
            Run(i < 3 ? $"click {tile}" : $"key {i - 2}", $"tap {i} -10");
            Assert.Equal(tile + "Tile", At(i, -10).tag);
            Assert.Equal(tile, At(i, -10).GetComponent<SpriteRenderer>().sprite.name);
            if (i == 2)
            {
                // The 18 s wait covers the stone's cooldown before the keys reuse the same tiles.
                Run("wait 18");
            }
        }
    }

    [Fact]
    public void RemoveButtonAndKeyTakeATileAway()
    {
        Start("Game");
        // Key 1 lays sand, and the Remove button then takes it away.
        Run("key 1", "tap 0 0", "click Remove", "tap 0 0");
        Assert.Null(At(0, 0));
        // The 2 s wait lets the sand cool down; key 4 is the removal key.
        Run("wait 2", "key 1", "tap 0 0", "key 4", "tap 0 0");
        Assert.Null(At(0, 0));
    }

    [Fact]
    public void TradeShipsUpgradeTilesInTwoStepsThatPay()
    {
        Start("Game");
        var skins = new HashSet<string>();
        Sail(() =>
        {
            skins.UnionWith(Tiles().Select(t => t.GetComponent<SpriteRenderer>().sprite.name));
            return skins.Contains("Building");
        });
        Assert.True(skins.Overlaps(new[] { "Upgrade1", "Upgrade2" }));
        Assert.True(Score > 0);
        int before = Score;
        Run("wait 6.1");
        // At least 10 + 10 + 90 = 110 is expected from the tiles in 6.1 s.
        Assert.True(Score - before >= 10 + 10 + 90);
    }

    [Fact]
    public void BuildingsAreBoughtAtTheirPriceOnUpgradedTiles()
    {
        Start("Game");
        Sail(() => Tiles().Any(Upgraded));
        Vector3 cell = Tiles().First(Upgraded).transform.position;
        GameObject warning = Find("EventSystem").GetComponent<ChooseButton>().textmoneyTOWER;
        foreach ((string name, int price, string tag) in Buildings)
        {
            warning.SetActive(false);
            PlayerPrefs.SetInt("Score", price - 1000);
            // Shop is clicked again to close the panel before the tap. At 1000 below the price,
            // the warning must show and the cell must keep its tag.
            Run("click Shop", $"click {name}", "click Shop", "wait 0.4", $"tap {cell.x} {cell.y}");
            Assert.True(warning.activeSelf);
            Assert.NotEqual(tag, At(cell.x, cell.y).tag);
            Build(name, price, cell);
            Assert.Equal(tag, At(cell.x, cell.y).tag);
            // The payouts of the tiles add only a little, so the score should stay under 1000.
            Assert.InRange(Score, 0, 999);
            // Key 4 clears the cell for the next building.
            Run("key 4", $"tap {cell.x} {cell.y}");
        }

        // A building picked after another, or a tool picked within 0.3 s of a building, takes over.
        PlayerPrefs.SetInt("Score", 100000);
        // Of 100000, only the tower's 50000 should be paid.
        Run("click Shop", "click Radar", "wait 0.4", "click Shop", "click Tower", "wait 0.4", $"tap {cell.x} {cell.y}");
        Assert.InRange(Score, 50000, 50999);
        Run("key 4", $"tap {cell.x} {cell.y}", "click Shop", "click Tower", "click Sand", "wait 0.4", $"tap {cell.x} {cell.y}");
        Assert.InRange(Score, 50000, 50999);
    }

    [Fact]
    public void FactoryPaysChurchRaisesPayoutsRadarAddsSpawners()
    {
        Start("Game");
        Sail(() => Tiles().Any(Upgraded));
        Vector3 cell = Tiles().First(Upgraded).transform.position;

        Build("Fabrica", 200000, cell);
        int built = Score;
        // The single payout of 10000 should not come before 14.8 s, yet should arrive by 15.1 s.
        Run("wait 14.8");
        Assert.True(Score < built + 10000);
        Run("wait 0.3");
        // Once, beside the payouts of the tiles.
        Assert.InRange(Score - built, 10000, 19999);

        Run("key 4", $"tap {cell.x} {cell.y}");
        Build("Radar", 15000, cell);
        Run("wait 0.1");
        // One copy comes from Sea, and two more are expected from the radar.
        Assert.Equal(3, Engine.Live().Count(o => o.GetComponent<SpawnShips>() != null));

        // After removing the radar, grass goes at +2 and +3. The 2 s waits cover the grass
        // cooldown.
        Run("key 4", $"tap {cell.x} {cell.y}", "wait 2", "key 2", $"tap {cell.x + 2} {cell.y}", "wait 2", "key 2", $"tap {cell.x + 3} {cell.y}");
        Build("Church", 25000, cell);
        ChangeSkinOnCollision near = At(cell.x + 2, cell.y).GetComponent<ChangeSkinOnCollision>(), far = At(cell.x + 3, cell.y).GetComponent<ChangeSkinOnCollision>();
        // Through the 5 x 5 ChurchArea, +2 is inside (2 * 2 = 4 < 6) and gets the raised payouts;
        // +3 is outside (6 is not < 6) and keeps the base ones.
        Assert.Equal((50, 300), (near.ScoreToEarn1, near.ScoreToEarn2));
        Assert.Equal((10, 90), (far.ScoreToEarn1, far.ScoreToEarn2));
    }

    [Fact]
    public void TowerShootsDownThePirateThatHitsIt()
    {
        Start("Game");
        // A tower is built on each of at least six upgraded tiles to raise the odds that a pirate
        // row meets one.
        Sail(() => Tiles().Count(Upgraded) >= 6);
        foreach (GameObject tile in Tiles().Where(Upgraded).ToList())
        {
            Build("Tower", 50000, tile.transform.position);
        }
        List<GameObject> towers = Tagged("TorreTile").ToList();
        Assert.True(towers.Count >= 6);
        GameObject shooter = null;
        List<GameObject> pirates = null;
        for (int step = 0; step < 30000 && shooter == null; step++)
        {
            // The pirates are listed before the frame, so a pirate destroyed during it is still in
            // the list for the check below.
            pirates = Tagged("ShipPirate").ToList();
            Run("wait 0.1");
            shooter = towers.FirstOrDefault(t => t.GetComponent<DestroyPirataOnRadar>().RadarSpriteRender.enabled);
        }
        Assert.Contains(pirates, p => !Alive(p) && p.transform.position.y == shooter.transform.position.y);
    }

    [Fact]
    public void PiratesSinkTradeShipsAndSandAndGoOnTheFourthTileHit()
    {
        Start("Game");
        // With no tiles laid, only a pirate removes a trade ship before the Block border.
        var ships = new Dictionary<GameObject, float>();
        bool caught = false;
        // Each step compares the ships of the previous step with the ones live now.
        for (int step = 0; step < 150000 && !caught; step++)
        {
            Run("wait 0.1");
            HashSet<GameObject> live = Engine.Live().ToHashSet();
            // A ship that vanished while still right of x = -30 was short of the Block at -34,
            // which only touches ships with x below -33.
            caught = ships.Any(s => !live.Contains(s.Key) && s.Value > -30);
            ships = Tagged("Ship").ToDictionary(s => s, s => s.transform.position.x);
        }
        Assert.True(caught);

        GameObject pirate = null;
        // Waits for a pirate that has just appeared near x = 34, so the tiles can be laid ahead of
        // it.
        for (int step = 0; step < 400 && (pirate == null || pirate.transform.position.x < 33); step++)
        {
            Run("wait 0.1");
            pirate = Tagged("ShipPirate").FirstOrDefault();
        }
        float x = Mathf.Round(pirate.transform.position.x), y = pirate.transform.position.y;
        // Sand is laid 8 cells ahead of the pirate, grass 10, and stone 12.
        Run("key 1", $"tap {x - 8} {y}", "key 2", $"tap {x - 10} {y}", "key 3", $"tap {x - 12} {y}");
        GameObject sand = At(x - 8, y);
        // A fourth tile is laid 20 cells ahead; the sand must be gone while the pirate still
        // sails.
        Run("wait 2.5", "key 1", $"tap {x - 20} {y}");
        Assert.False(Alive(sand));
        Assert.True(Alive(pirate));
        Run("wait 2");
        Assert.False(Alive(pirate));
    }

    [Fact]
    public void ShopOpensClosesAndClearsTheTileModes()
    {
        Start("Game");
        // With sand picked, opening the shop should blacken the template and stop the tap from
        // laying a tile.
        Run("click Sand", "click Shop");
        Assert.NotNull(Find("ShopPanel"));
        Assert.Equal(Color.black, Find("Template").GetComponent<SpriteRenderer>().color);
        Run("tap 0 0");
        Assert.Null(At(0, 0));
        Run("click Shop");
        Assert.Null(Find("ShopPanel"));
    }

    [Fact]
    public void PauseStopsPayoutsAndRestartStartsOver()
    {
        Start("Game");
        Sail(() => Tiles().Any(Upgraded));
        Run("click Pause");
        int paused = Score;
        // Engine.Frame adds deltaTime scaled by Time.timeScale to its clock, so timers fire only
        // while the scale is above zero.
        Run("wait 10");
        Assert.Equal(paused, Score);
        Run("click Pause", "wait 3.1");
        Assert.True(Score > paused);
        // A radar picked before the pause is not built under its panel, and is armed again after it.
        Vector3 cell = Tiles().First(Upgraded).transform.position;
        PlayerPrefs.SetInt("Score", 15000);
        // The radar is bought from an exact 15000, so a second radar could not be afforded.
        Run("click Shop", "click Radar", "wait 0.4", "click Pause", $"tap {cell.x} {cell.y}");
        Assert.Empty(Tagged("RadarTvTile"));
        Run("click Pause", "wait 0.4", $"tap {cell.x} {cell.y}");
        Assert.Single(Tagged("RadarTvTile"));
        // The reload rebuilds the scene from scratch, and the score is expected back at 0.
        Run("click Pause", "click Restart", "wait 0.1");
        Assert.Empty(Tiles());
        Assert.Equal(0, Score);
        Assert.Null(Find("PauseMenu"));
        Run("wait 6");
        Assert.NotNull(Find("Grass"));
    }

    [Fact]
    public void WheelAndPinchZoomWithinLimits()
    {
        Start("Game");
        // Twelve wheel steps out should stop between 18.38 and 18.69.
        Run(Enumerable.Repeat("scroll -1", 12).ToArray());
        Assert.InRange(Camera.main.orthographicSize, 18.38f, 18.69f);
        Run(Enumerable.Repeat("scroll 1", 12).ToArray());
        Assert.InRange(Camera.main.orthographicSize, 15.69f, 16f);
        Run("pinch 400 200");
        // Closing the pinch from 400 to 200 zooms out to the limit.
        Assert.Equal(18.38009f, Camera.main.orthographicSize);
        Run("pinch 200 400");
        Assert.Equal(16f, Camera.main.orthographicSize);
    }

    [Fact]
    public void TileGoesOnlyOnAnEmptyCellAndTheModeClearsAfterOne()
    {
        Start("Game");
        // The second sand, on the occupied cell, is refused.
        Run("key 1", "tap 0 0", "wait 2", "key 1", "tap 0 0");
        Assert.Single(Tiles());
        // The refused tap keeps the mode, so (1, 0) gets a tile. The mode then clears, so (2, 0)
        // stays empty.
        Run("tap 1 0", "tap 2 0");
        Assert.NotNull(At(1, 0));
        Assert.Null(At(2, 0));
    }

    [Fact]
    public void TileButtonsUnlockAndCoolDownWithTheirKeys()
    {
        Start("Game");
        // Counted from load, with Start's 0.1 s: Grass appears between 5.9 s and 6.1 s, and Stone
        // by 11.1 s.
        Run("wait 5.8");
        Assert.Null(Find("Grass"));
        Run("wait 0.2");
        Assert.NotNull(Find("Grass"));
        Assert.Null(Find("Stone"));
        Run("wait 5");
        Assert.NotNull(Find("Stone"));
        foreach ((string button, int key, float cooldown) in new[] { ("Sand", 1, 2f), ("Grass", 2, 2f), ("Stone", 3, 18f) })
        {
            // The button lays a tile at (key, 0). The key, pressed during the cooldown, lays
            // nothing at (key, 1). The button is hidden 0.2 s before the cooldown ends and back
            // 0.1 s after.
            Run($"click {button}", $"tap {key} 0", $"key {key}", $"tap {key} 1", $"wait {cooldown - 0.2f}");
            Assert.NotNull(At(key, 0));
            Assert.Null(At(key, 1));
            Assert.Null(Find(button));
            Run("wait 0.3");
            Assert.NotNull(Find(button));
        }
    }

    [Fact]
    public void NoBuildingOnABaseTileOrTheBlock()
    {
        Start("Game");
        Run("key 1", "tap 0 0");
        // A tower on a base sand tile is refused, and a tap on the Block at x = -34 builds
        // nothing, so no money is spent.
        Build("Tower", 50000, Vector3.zero);
        Assert.Equal("SandTile", At(0, 0).tag);
        Run("tap -34 0");
        Assert.Empty(Tagged("TorreTile"));
        Assert.Equal(50000, Score);
    }

    [Fact]
    public void ShopButtonsTurnGreenAtTheirPrice()
    {
        Start("Game");
        Run("click Shop");
        foreach ((string name, int price, string _) in Buildings)
        {
            foreach ((int score, string colour) in new[] { (price - 1, "Red"), (price, "Green") })
            {
                PlayerPrefs.SetInt("Score", score);
                // The three frames let the shop redraw its buttons for the new score.
                Run("wait 0.1");
                Assert.Equal(name + colour, Find(name).GetComponent<Button>().image.overrideSprite.name);
            }
        }
    }
}
