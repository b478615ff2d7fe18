// The engine's host part, over the Unity stand-in in stubs/: registers the three scenes that the
// scripts load by name, builds each in code from the game's scripts with their fields wired as
// the editor's scenes would be, runs frames of 1/30 s and turns typed commands into the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Run is the only way in for input: each command that sets an Input field is followed by exactly
/// one Engine.Frame, which ends with Input.Clear, so the scripts see a tap, key, scroll or pinch
/// during that single frame.
/// </summary>
public static class Host
{
    /// <summary>
    /// A wait of n seconds runs Math.Round(n / FrameLength) frames: "wait 1" runs 30, "wait 0.1"
    /// runs 3, and "wait 0.01" rounds 0.3 down to 0 and runs none.
    /// </summary>
    const float FrameLength = 1 / 30f;
    /// <summary>
    /// Tiles, buildings and the Block border share this layer. TemplateScript's allTilesLayer mask
    /// becomes 1 &lt;&lt; 8 = 256, which Physics2D.Raycast tests as (layerMask &amp; 1 &lt;&lt;
    /// layer) != 0.
    /// </summary>
    const int TilesLayer = 8;
    // Ships start past the right edge and the Block border stands past the left one, even zoomed out.
    const int SeaEdge = 34;

    /// <summary>
    /// Starts on the menu and handles one standard-input line at a time until ReadLine returns null
    /// at end of input. Run's messages carry their own newline, so Write adds none.
    /// </summary>
    public static void Main()
    {
        // Load registers every scene before the first one is built, so any scene the scripts later
        // ask for by name is already in Engine.scenes.
        Load("Menu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>
    /// Registers the scenes and starts the named one.
    /// </summary>
    public static void Load(string scene)
    {
        // These keys must match, spelling included, the names the scripts pass to
        // SceneManager.LoadScene; any other name is refused there with a message and no switch.
        // The indexer overwrites, so calling Load again, as each test does, does not throw.
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Chosse Island Name"] = ChosseIslandName;
        Engine.scenes["Game"] = Game;
        // The screen size is fixed so that pinch can place its fingers around the middle at (960,
        // 540).
        Screen.width = 1920;
        Screen.height = 1080;
        // Engine.Load sets Time.timeScale back to 1, clears all objects and timers, and builds the
        // scene at once, so loading after a pause starts with time running.
        Engine.Load(scene);
    }

    /// <summary>
    /// Carries out one command and returns what it prints. Each input command runs one frame.
    /// </summary>
    public static string Run(string line)
    {
        // Splitting into at most two parts keeps everything after the first space as the argument:
        // "type Ilha Bela" gives "Ilha Bela". A blank line gives an empty first word.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        // Each word is parsed in the invariant culture, so the decimal point is always a dot. A
        // word that does not parse becomes NaN: "tap 3 x" gives [3, NaN].
        float[] n = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : float.NaN).ToArray();
        // The count must match exactly and no NaN may be present. "wait", "wait 1 2" and "tap 3 x"
        // therefore fail their guards, fall to default and are refused.
        bool Numbers(int count) => n.Length == count && !n.Any(float.IsNaN);
        // Input commands break out to the single frame at the end. Empty lines, show, wait,
        // refusals and an unknown button return early, so they run no extra frame.
        switch (words[0])
        {
            case "":
                return "";
            case "show":
                return Show();
            case "wait" when Numbers(1):
                // Frames advance one FrameLength at a time, never as one long step, so every
                // Update, timer and physics pass happens at the same granularity as in play. Zero
                // or negative waits run nothing.
                for (int frame = 0; frame < Math.Round(n[0] / FrameLength); frame++)
                {
                    Engine.Frame(FrameLength);
                }
                return "";
            case "click":
                // Only live objects count: inactive ones and prefabs are left out. A button under
                // the hidden ShopPanel cannot be clicked until the panel opens. The first match in
                // creation order wins.
                Button button = Live<Button>().FirstOrDefault(b => b.gameObject.name == argument);
                if (button == null)
                {
                    return $"no active button {argument}\n";
                }
                // The listeners run right away, before the frame that follows. That frame lets
                // Awake, Start and Update react to whatever the handler changed.
                button.onClick.Invoke();
                break;
            // Typing goes to the first live input field. "type" with no argument sets an empty
            // text. Without a field the command falls to default and is refused.
            case "type" when Live<TMP_InputField>().Any():
                Live<TMP_InputField>().First().text = argument;
                break;
            case "pick" when Numbers(1) && Live<TMP_Dropdown>().Any():
                // The cast truncates toward zero, so "pick 2.7" selects 2.
                Live<TMP_Dropdown>().First().value = (int)n[0];
                break;
            case "tap" when Numbers(2):
                // The tapped world point (x, y) is converted to a screen position through the main
                // camera, so the scripts read it back as they would a real click.
                Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(n[0], n[1], 0));
                Input.mouseButtonDown = true;
                break;
            // Fractions pass the range check and are truncated: "key 2.5" presses Alpha2.
            // KeyCode.Alpha0 + 3 is Alpha3.
            case "key" when Numbers(1) && n[0] >= 0 && n[0] <= 9:
                Input.keyDown = KeyCode.Alpha0 + (int)n[0];
                break;
            case "scroll" when Numbers(1):
                // The value goes through unchanged, sign included; the tests zoom out with -1 and
                // back in with 1.
                Input.scrollWheel = n[0];
                break;
            case "pinch" when Numbers(2):
                // Two fingers on the screen's middle row, whose distance goes from n[0] to n[1].
                float middle = Screen.width / 2f, row = Screen.height / 2f, move = (n[1] - n[0]) / 2;
                // Example "pinch 400 200": move is -100, the fingers sit at x 860 and 1060 (200
                // apart) with deltas +100 and -100, so one frame earlier they were 400 apart.
                Input.touches = new[]
                {
                    new Touch { position = new Vector2(middle - n[1] / 2, row), deltaPosition = new Vector2(-move, 0) },
                    new Touch { position = new Vector2(middle + n[1] / 2, row), deltaPosition = new Vector2(move, 0) },
                };
                break;
            default:
                // Reached by unknown words and by every command whose guard failed. Refused lines
                // do not run a frame.
                return $"refused: {line}\n";
        }
        Engine.Frame(FrameLength);
        return "";
    }

    /// <summary>
    /// Components of type T on live objects, in creation order. Objects without one are dropped by
    /// the null test.
    /// </summary>
    static IEnumerable<T> Live<T>()
    {
        return Engine.Live().Select(o => o.GetComponent<T>()).Where(c => c != null);
    }

    // The screen as text: objects, labels, buttons.
    static string Show()
    {
        // The camera size prints with at most two decimals, so 18.38009 shows as 18.38.
        var text = new StringBuilder($"scene {Engine.sceneName}, camera size {Camera.main.orthographicSize:0.##}\n");
        foreach (GameObject o in Engine.Live())
        {
            // Each object prints on one line in one form only: as a button if it has one, else as
            // a label, else with its position.
            Button button = o.GetComponent<Button>();
            TextMeshProUGUI label = o.GetComponent<TextMeshProUGUI>();
            SpriteRenderer art = o.GetComponent<SpriteRenderer>();
            Vector3 at = o.transform.position, scale = o.transform.localScale;
            if (button != null)
            {
                text.Append($"button {o.name}{(button.image.overrideSprite == null ? "" : ", sprite " + button.image.overrideSprite.name)}\n");
            }
            else if (label != null)
            {
                text.Append($"label {o.name}: {label.text}\n");
            }
            else
            {
                // The tag is left out for Untagged objects. The position is rounded to two
                // decimals.
                text.Append($"{o.name}{(o.tag == "Untagged" ? "" : $" [{o.tag}]")} at ({at.x:0.##}, {at.y:0.##})");
                // Scale shows only when it differs from 1 on either axis, as with the grown Ocean.
                if (scale.x != 1 || scale.y != 1)
                {
                    text.Append($", scale ({scale.x:0.##}, {scale.y:0.##})");
                }
                // Disabled renderers print no sprite, so the hidden RadarSweep shows only its
                // position.
                if (art != null && art.enabled)
                {
                    text.Append($", sprite {art.sprite.name}, colour {art.color}");
                }
                text.Append('\n');
            }
        }
        return text.ToString();
    }

    static void Menu()
    {
        MainCamera();
        var menu = Make("Play").AddComponent<SceneManagerMenu>();
        // Clickable adds the Image and Button that the "click Play" command finds by this object's
        // name.
        Clickable(menu.gameObject, () => menu.ChangeScene(""));
        // The menu's ships and border use OnCollisonDestroyMenu with a pirate delay of 3, while
        // the game uses OnCollisonDestroy and 20. The spawner prefab returned here is not needed.
        Sea<OnCollisonDestroyMenu>(3);
    }

    static void ChosseIslandName()
    {
        MainCamera();
        var field = Make("IslandName").AddComponent<TMP_InputField>();
        var naming = field.gameObject.AddComponent<NameOfIslandField>();
        naming.InputField = field;
        // A null parent leaves the label at the root of the scene.
        naming.textoDaIlha = Label("IslandNameLabel", null);
        var dropdown = Make("OceanDropdown").AddComponent<TMP_Dropdown>();
        var ocean = dropdown.gameObject.AddComponent<DropDownOcean>();
        ocean.DropDown = dropdown;
        ocean.TextCoordenadas = Label("Coordinates", null);
        // Draw returns the renderer, so .gameObject is needed to hand the Start script the object
        // itself.
        GameObject sea = Draw(Make("Ocean"), Art("Ocean")).gameObject;
        var start = Make("Start").AddComponent<SceneManagerMenuchosse>();
        start.Ocean = sea;
        start.InputField_TMP = field;
        Clickable(start.gameObject, () => start.ChangeScene(""));
    }

    static void Game()
    {
        GameObject camera = MainCamera();
        camera.AddComponent<ZoomCamera>();
        // Both zoom behaviours sit on the one camera: the scroll command drives the wheel, and
        // pinch drives touches.
        camera.AddComponent<ZoomMobileCamera>();

        // Tiles show their own base sprite until ships upgrade them to the shared skins.
        Sprite upgrade1 = Art("Upgrade1"), upgrade2 = Art("Upgrade2"), building = Art("Building");
        // Each tile prefab keeps its own base sprite as OfficialBlock, while all three share the
        // same three upgrade Sprite objects. Sprites from Art are compared by reference, so
        // sharing them matters.
        GameObject Tile(string name, string tag)
        {
            GameObject tile = Solid(name, tag);
            var skin = tile.AddComponent<ChangeSkinOnCollision>();
            skin.spriteRenderer = tile.GetComponent<SpriteRenderer>();
            // This line must follow Solid, whose Draw has already set the sprite read here.
            skin.OfficialBlock = skin.spriteRenderer.sprite;
            skin.novosprite = upgrade1;
            skin.novosprite2 = upgrade2;
            skin.novospritepredio = building;
            tile.AddComponent<ChurchRadarScript>();
            return tile;
        }
        GameObject sand = Tile("Sand", "SandTile");
        // Only Sand gets PirateOnCollisionDestroy.
        sand.AddComponent<PirateOnCollisionDestroy>();

        GameObject tower = Solid("Tower", "TorreTile");
        // The sweep is made under the tower prefab, so Engine.Live leaves it out through
        // root.prefab until a copy is made. It starts disabled, and the tests take an enabled
        // sweep as the sign of a shot.
        SpriteRenderer sweep = Draw(Make("RadarSweep", tower.transform), Art("RadarSweep"));
        sweep.enabled = false;
        tower.AddComponent<DestroyPirataOnRadar>().RadarSpriteRender = sweep;
        GameObject radar = Solid("Radar", "RadarTvTile");
        var tv = radar.AddComponent<RadarTvScript>();
        // Both spawner fields point to the one SpawnShips prefab returned by Sea, which is not the
        // copy already placed in the scene.
        tv.SpawnShips1 = tv.SpawnShips2 = Sea<OnCollisonDestroy>(20);
        GameObject church = Solid("Church", "ChurchTile");
        // Physics2D.Step reports a pair only when one side has a Rigidbody2D, and isTrigger turns
        // the report into OnTriggerEnter2D. A 1 x 1 tile overlaps this 5 x 5 box when |dx| * 2 <
        // 6: a tile 2 cells away is inside (4 < 6), one 3 cells away is outside.
        GameObject area = Make("ChurchArea", church.transform);
        area.tag = "RadarChurchTile";
        var reach = area.AddComponent<BoxCollider2D>();
        reach.size = new Vector2(5, 5);
        reach.isTrigger = true;
        area.AddComponent<Rigidbody2D>();
        GameObject fabrica = Solid("Fabrica", "FabricaTile");
        fabrica.AddComponent<FabricaScript>();

        GameObject template = Make("Template");
        SpriteRenderer cursor = Draw(template, Art("Template"));
        cursor.color = Color.black;
        // Each ghost is an inactive child of the template, drawn with the sprite of its own name.
        GameObject Ghost(string name) => Draw(Make(name, template.transform, false), Art(name)).gameObject;
        var place = template.AddComponent<TemplateScript>();
        place.SandObject = sand;
        place.GrassObject = Tile("Grass", "GrassTile");
        place.StoneObject = Tile("Stone", "StoneTile");
        place.TowerObject = tower;
        place.RadarObject = radar;
        place.ChurchObject = church;
        place.FabricaObject = fabrica;
        place.RadarSpriteRender = sweep;
        place.Radar = Ghost("TowerTemplate");
        place.arestas = Ghost("Arestas");
        place.spriterenderoftemplate = cursor;
        place.novosprite1 = upgrade1;
        place.novosprite2 = upgrade2;
        place.novosprite3 = building;
        // A private serialized field, set as Unity's serializer would.
        typeof(TemplateScript).GetField("allTilesLayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(place, (LayerMask)(1 << TilesLayer));

        // All the UI behaviours share this one object, which the tests find by the name
        // EventSystem.
        GameObject events = Make("EventSystem");
        place.Eventsystem = events;
        var choose = events.AddComponent<ChooseButton>();
        var shop = events.AddComponent<OnClickOpenShop>();
        var pause = events.AddComponent<PauseButton>();
        var restart = events.AddComponent<RestartScript>();
        var currency = events.AddComponent<ChosseCurrency>();
        var score = events.AddComponent<ScoreSystem>();

        // The button objects' names are the words for the click command. Prefabs named Sand, Grass
        // or Tower are left out of Live, so "click Sand" always finds the button.
        Transform canvas = Make("Canvas").transform;
        choose.Template = template;
        choose.spriterenderoftemplate = cursor;
        choose.sandbutton = Clickable(Make("Sand", canvas), () => choose.onClickSand(true)).gameObject;
        choose.grassbutton = Clickable(Make("Grass", canvas), () => choose.onClickGrass(true)).gameObject;
        choose.stonebutton = Clickable(Make("Stone", canvas), () => choose.onClickStone(true)).gameObject;
        Clickable(Make("Remove", canvas), () => choose.onClickRemove(true));
        Clickable(Make("Shop", canvas), shop.onClickShop);
        Clickable(Make("Pause", canvas), pause.OnClickPauseButton);
        // The panel starts inactive, so its four building buttons cannot be clicked until the shop
        // shows it.
        GameObject panel = Make("ShopPanel", canvas, false);
        choose.ButtonTower = Clickable(Make("Tower", panel.transform), () => choose.onClickTower(true));
        choose.ButtonRadar = Clickable(Make("Radar", panel.transform), () => choose.onClickRadar(true));
        choose.ButtonChurch = Clickable(Make("Church", panel.transform), () => choose.onClickChurch(true));
        choose.ButtonFabrica = Clickable(Make("Fabrica", panel.transform), () => choose.onClickFabrica(true));
        choose.eventstyem = events;
        choose.textmoneyTOWER = Label("NotEnoughMoney", canvas, "Not enough money").gameObject;
        // The warning starts hidden.
        choose.textmoneyTOWER.SetActive(false);
        // choose and place share one TowerTemplate ghost.
        choose.Radar = place.Radar;
        choose.RadarTvInsideTemplate = Ghost("RadarTemplate");
        choose.ChurchTemplate = Ghost("ChurchTemplate");
        choose.FabricaTemplate = Ghost("FabricaTemplate");
        choose.GreenTowerSprite = Art("TowerGreen");
        choose.RedTowerSprite = Art("TowerRed");
        choose.GreenRadarSprite = Art("RadarGreen");
        choose.RedRadarSprite = Art("RadarRed");
        choose.GreenChurchSprite = Art("ChurchGreen");
        choose.RedChurchSprite = Art("ChurchRed");
        choose.GreenFabricaSprite = Art("FabricaGreen");
        choose.RedFabricaSprite = Art("FabricaRed");

        shop.PainelDaShop = panel;
        shop.Template = template;
        shop.spriterenderoftemplate = cursor;

        pause.PauseMenu = Make("PauseMenu", canvas, false);
        // Restart sits on the canvas, not under PauseMenu, and starts inactive. Its handler
        // reloads the game scene.
        pause.ButtonRestart = Clickable(Make("Restart", canvas, false), () => restart.ChangeScene("Game")).gameObject;
        pause.Template = template;
        pause.Shop = panel;
        pause.eventsystem = events;
        // The currency buttons live under PauseMenu, so they can only be clicked while that menu
        // is active.
        Clickable(Make("Dolar", pause.PauseMenu.transform), currency.onClickDolar);
        Clickable(Make("Euro", pause.PauseMenu.transform), currency.onClickEuro);
        Clickable(Make("Libra", pause.PauseMenu.transform), currency.onClickLibra);
        currency.textMeshCoin = Label("Currency1", canvas);
        currency.textMeshCoin2 = Label("Currency2", canvas);
        currency.textMeshCoin3 = Label("Currency3", canvas);
        currency.textMeshCoin4 = Label("Currency4", canvas);
        currency.textMeshCoin5 = Label("Currency5", canvas);
        currency.textMeshCoin6 = Label("Currency6", canvas);
        score.scoreText = Label("Score", canvas);

        var welcome = canvas.gameObject.AddComponent<StartWelcome_NameOfIsland>();
        welcome.text1 = Make("WelcomeBanner1", canvas);
        welcome.textoDaIlhaWelcome = Label("WelcomeName1", welcome.text1.transform);
        welcome.text2 = Make("WelcomeBanner2", canvas);
        welcome.textoDaIlhaWelcome2 = Label("WelcomeName2", welcome.text2.transform);
        welcome.text3 = Make("Text3", canvas, false);
    }

    /// <summary>
    /// The ship prefabs, a trade ship spawner (a prefab, with a copy in the scene), a pirate
    /// spawner, and the Block border that removes the ships reaching it. Returns the spawner prefab.
    /// </summary>
    static GameObject Sea<TDestroy>(int pirateDelay) where TDestroy : MonoBehaviour
    {
        // Only the copy made by Instantiate takes part in the scene; the prefab and the ship
        // prefabs stay out of Live and are only copied.
        GameObject spawner = Engine.Prefab("SpawnShips");
        var trade = spawner.AddComponent<SpawnShips>();
        trade.typeofship = Ship<TDestroy>("TradeShip", "Ship", 3);
        trade.typeofship2 = Ship<TDestroy>("Boat", "Ship", 3);
        trade.typeofship3 = Ship<TDestroy>("Galleon", "Ship", 3);
        // This is the renderer of the Boat prefab, the second ship type.
        trade.SpriteRendererTypeofship2 = trade.typeofship2.GetComponent<SpriteRenderer>();
        trade.SpriteBlueBoat = Art("BlueBoat");
        trade.SpriteRedBoat = Art("RedBoat");
        trade.SpritePurpleBoat = Art("PurpleBoat");
        trade.SpriteGreenBoat = Art("GreenBoat");
        trade.coordenadasX = SeaEdge;
        // The copy is renamed so that it does not carry whatever name Instantiate gives it.
        UnityEngine.Object.Instantiate(spawner, Vector3.zero, Quaternion.identity).name = "SpawnShips";

        // Unlike the trade spawner, the pirate spawner is made straight into the scene and is not
        // a prefab.
        var pirates = Make("SpawnShipPirate").AddComponent<SpawnShipPirate>();
        pirates.typeofship = Ship<TDestroy>("PirateShip", "ShipPirate", 5);
        pirates.coordenadasX = SeaEdge;
        pirates.TempoDeDelay = pirateDelay;

        // The Block has no Rigidbody2D, so it reports only against ships. It is on the tiles'
        // layer, so a tap on x = -34 can hit it. A 1 x 1 ship touches its 1 x 40 box when |dx| < 1
        // and |dy| < 20.5.
        GameObject block = Make("Block");
        block.tag = "Block";
        block.layer = TilesLayer;
        block.transform.position = new Vector3(-SeaEdge, 0, 0);
        block.AddComponent<BoxCollider2D>().size = new Vector2(1, 40);
        block.AddComponent<TDestroy>();
        return spawner;
    }

    /// <summary>
    /// The Rigidbody2D lets a ship pair with tiles, buildings and the Block, none of which have
    /// one. Trade ships get speed 3 and pirates 5.
    /// </summary>
    static GameObject Ship<TDestroy>(string name, string tag, float speed) where TDestroy : MonoBehaviour
    {
        GameObject ship = Engine.Prefab(name);
        ship.tag = tag;
        Draw(ship, Art(name));
        ship.AddComponent<MovOfShips>().speed = speed;
        ship.AddComponent<BoxCollider2D>();
        ship.AddComponent<Rigidbody2D>();
        ship.AddComponent<TDestroy>();
        return ship;
    }

    // A prefab on the tiles' layer with a 1 x 1 collider, drawn with a sprite of its own name.
    static GameObject Solid(string name, string tag)
    {
        GameObject solid = Engine.Prefab(name);
        solid.tag = tag;
        solid.layer = TilesLayer;
        // The default 1 x 1 size and the missing Rigidbody2D mean two tiles never report to each
        // other.
        solid.AddComponent<BoxCollider2D>();
        Draw(solid, Art(name));
        return solid;
    }

    static GameObject MainCamera()
    {
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        // The camera starts at size 16, which the zoom test expects as its lower limit.
        camera.AddComponent<Camera>().orthographicSize = 16;
        return camera;
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var made = new GameObject(name);
        // The parent is set before SetActive(false), and inactive parents hide their children
        // through activeInHierarchy.
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    // The art is a blank placeholder: a sprite is only its name.
    static Sprite Art(string name)
    {
        // Each call makes a new Sprite, so two calls with the same name do not compare equal by
        // reference.
        return new Sprite { name = name };
    }

    static SpriteRenderer Draw(GameObject o, Sprite sprite)
    {
        var art = o.AddComponent<SpriteRenderer>();
        art.sprite = sprite;
        return art;
    }

    static TextMeshProUGUI Label(string name, Transform parent, string text = "")
    {
        var label = Make(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    // A button on o whose onClick calls the handler.
    static Button Clickable(GameObject o, Action onClick)
    {
        // The Image must exist, because Button.image looks it up with GetComponent. Show and the
        // shop colour test read its overrideSprite.
        o.AddComponent<Image>();
        var button = o.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }
}
