/*
 * Drives the build toolbar: sand, grass, stone and remove tools plus four buildings, each chosen
 * by button or number key. Every accepted choice writes an exclusive set of mode flags on the
 * Template's TemplateScript, tints the template sprite, shows at most one building preview and
 * closes the shop through OnClickOpenShop. Tile buttons hide after use, and coroutines bring them
 * back as cooldowns. Update recomputes each building's affordable flag from the saved Score every
 * frame. A building click acts only when that flag is set, and it arms placement 0.3 seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ChooseButton : MonoBehaviour
{
    /// <summary>
    /// Template carries the TemplateScript whose flags every handler here writes.
    /// spriterenderoftemplate is tinted to show the active tool: yellow, green, grey or red.
    /// </summary>
    [Header("=Template=")]
    public GameObject Template;
    public SpriteRenderer spriterenderoftemplate;

    /// <summary>
    /// Tile buttons: a used one is deactivated and its coroutine reactivates it, so its active
    /// state doubles as the cooldown that the hotkeys check.
    /// </summary>
    [Header("=Butões=")]
    public GameObject sandbutton;
    public GameObject grassbutton;
    public GameObject stonebutton;

    /// <summary>
    /// Building buttons whose image Update colours green or red from the score.
    /// </summary>
    public Button ButtonTower;
    public Button ButtonRadar;
    public Button ButtonChurch;
    public Button ButtonFabrica;


    [Header("=Outros=")]
    public GameObject eventstyem;
    /// <summary>
    /// Activated whenever a building is clicked while its affordable flag is false.
    /// </summary>
    public GameObject textmoneyTOWER;

    /// <summary>
    /// Building previews inside the template: Radar is the one onClickTower shows, and
    /// RadarTvInsideTemplate is the one onClickRadar shows. Every handler sets all four, so at most
    /// one is active afterwards.
    /// </summary>
    public GameObject Radar;
    public GameObject RadarTvInsideTemplate;
    public GameObject ChurchTemplate;
    public GameObject FabricaTemplate;

    /// <summary>
    /// Green and red sprite pairs that Update sets as overrideSprite to mark each building as
    /// affordable or not.
    /// </summary>
    public Sprite GreenFabricaSprite;
    public Sprite RedFabricaSprite;

    public Sprite GreenChurchSprite;
    public Sprite RedChurchSprite;

    public Sprite GreenTowerSprite;
    public Sprite RedTowerSprite;

    public Sprite GreenRadarSprite;
    public Sprite RedRadarSprite;


    /// <summary>
    /// Sand starts usable, while grass and stone stay hidden until their timers fire at 6 and 11
    /// seconds. TowerReady, cleared here, is rewritten from the score by the first Update.
    /// </summary>
    void Awake()
    {
        
        Template.GetComponent<TemplateScript>().TowerReady = false;
        grassbutton.SetActive(false);
        stonebutton.SetActive(false);
        // Both unlock timers start only here, so after the first unlock only the per-click
        // cooldowns hide or show these buttons.
        StartCoroutine("CoRoutineStartgrass");
        StartCoroutine("CoRoutineStartstone");
    }

    /// <summary>
    /// Selects sand. Sand becomes the only tile flag, remove and all placement flags go false,
    /// previews hide, the template turns yellow, and the sand button stays hidden for 2 seconds.
    /// </summary>
    public void onClickSand(bool SandReady)
    {
        eventstyem.GetComponent<OnClickOpenShop>().shop = false;
        spriterenderoftemplate.color = Color.yellow;
        Template.GetComponent<TemplateScript>().SandReady = true;
        Template.GetComponent<TemplateScript>().GrassReady = false;
        Template.GetComponent<TemplateScript>().StoneReady = false;
        Template.GetComponent<TemplateScript>().RemoveReady = false;
        // Hiding every preview also matters to the delayed placement coroutines. They copy their
        // preview's active state, so they arm nothing once it is off.
        Radar.SetActive(false);
        RadarTvInsideTemplate.SetActive(false);
        ChurchTemplate.SetActive(false);
        FabricaTemplate.SetActive(false);

        Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
        Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
        Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
        Template.GetComponent<TemplateScript>().ConstructChurchReady = false;

        // Deactivating the button also keeps hotkey 1 from reselecting sand during the cooldown,
        // since Update checks activeInHierarchy.
        sandbutton.SetActive(false);

        StartCoroutine("CoRoutineTest1");
    }
    /// <summary>
    /// Grass version of onClickSand, with a green tint and the same 2-second cooldown.
    /// </summary>
    public void onClickGrass(bool GrassReady)
    {
        eventstyem.GetComponent<OnClickOpenShop>().shop = false;
        spriterenderoftemplate.color = Color.green;
        Template.GetComponent<TemplateScript>().GrassReady = true;
        Template.GetComponent<TemplateScript>().SandReady = false;
        Template.GetComponent<TemplateScript>().StoneReady = false;
        Template.GetComponent<TemplateScript>().RemoveReady = false;
        Radar.SetActive(false);
        RadarTvInsideTemplate.SetActive(false);
        ChurchTemplate.SetActive(false);
        FabricaTemplate.SetActive(false);

        Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
        Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
        Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
        Template.GetComponent<TemplateScript>().ConstructChurchReady = false;

        grassbutton.SetActive(false);

        StartCoroutine("CoRoutineTest2");
    }
    /// <summary>
    /// Stone version with a grey tint. Its button stays hidden for 18 seconds, the longest cooldown
    /// here.
    /// </summary>
    public void onClickStone(bool StoneReady)
    {
        spriterenderoftemplate.color = Color.grey;
        Template.GetComponent<TemplateScript>().GrassReady = false;
        Template.GetComponent<TemplateScript>().SandReady = false;
        Template.GetComponent<TemplateScript>().StoneReady = true;
        Template.GetComponent<TemplateScript>().RemoveReady = false;
        Radar.SetActive(false);
        RadarTvInsideTemplate.SetActive(false);
        ChurchTemplate.SetActive(false);
        FabricaTemplate.SetActive(false);

        Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
        Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
        Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
        Template.GetComponent<TemplateScript>().ConstructChurchReady = false;

        stonebutton.SetActive(false);

        StartCoroutine("CoRoutineTest3");

        eventstyem.GetComponent<OnClickOpenShop>().shop = false;
    }
    /// <summary>
    /// Acts only if Update last found a score of at least 50000. Otherwise it just shows the money
    /// hint and leaves every mode as it was.
    /// </summary>
    public void onClickTower(bool TowerReady)
    {
        if (!Template.GetComponent<TemplateScript>().TowerReady)
        {
            textmoneyTOWER.SetActive(true);
        }

        if (Template.GetComponent<TemplateScript>().TowerReady)
        {
            Template.GetComponent<TemplateScript>().RemoveReady = false;
            Template.GetComponent<TemplateScript>().GrassReady = false;
            Template.GetComponent<TemplateScript>().SandReady = false;
            Template.GetComponent<TemplateScript>().StoneReady = false;
            RadarTvInsideTemplate.SetActive(false);
            ChurchTemplate.SetActive(false);
            FabricaTemplate.SetActive(false);
            // The tower preview is the object held in Radar, and its active state is what
            // CoRoutineStartConstructTowerReady copies.
            Radar.SetActive(true);
            // Clearing all four affordable flags blocks a second building click in the same frame.
            // Update sets them again from the score on the next frame.
            Template.GetComponent<TemplateScript>().FabricaReady = false;
            Template.GetComponent<TemplateScript>().ChurchReady = false;
            Template.GetComponent<TemplateScript>().TowerReady = false;
            Template.GetComponent<TemplateScript>().RadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructChurchReady = false;
            Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
            // ConstructTowerReady is set only 0.3 seconds later, so the click that chose the
            // building does not also place it, and only while its template still shows, so a tool
            // picked in between keeps its mode.
            StartCoroutine("CoRoutineStartConstructTowerReady");
            // The shop is closed only on an accepted building choice, so an unaffordable click
            // leaves the shop flag as it was.
            eventstyem.GetComponent<OnClickOpenShop>().shop = false;
        }
    }
    /// <summary>
    /// Radar counterpart of onClickTower: it needs 15000, previews RadarTvInsideTemplate and arms
    /// ConstructRadarReady.
    /// </summary>
    public void onClickRadar(bool RadarReady)
    {
        if (!Template.GetComponent<TemplateScript>().RadarReady)
        {
            textmoneyTOWER.SetActive(true);
        }

        if (Template.GetComponent<TemplateScript>().RadarReady)
        {
            Template.GetComponent<TemplateScript>().RemoveReady = false;
            Template.GetComponent<TemplateScript>().GrassReady = false;
            Template.GetComponent<TemplateScript>().SandReady = false;
            Template.GetComponent<TemplateScript>().StoneReady = false;
            RadarTvInsideTemplate.SetActive(true);
            Radar.SetActive(false);
            ChurchTemplate.SetActive(false);
            FabricaTemplate.SetActive(false);
            Template.GetComponent<TemplateScript>().FabricaReady = false;
            Template.GetComponent<TemplateScript>().ChurchReady = false;
            Template.GetComponent<TemplateScript>().TowerReady = false;
            Template.GetComponent<TemplateScript>().RadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
            Template.GetComponent<TemplateScript>().ConstructChurchReady = false;
            Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
            StartCoroutine("CoRoutineStartConstructRadarReady");
            eventstyem.GetComponent<OnClickOpenShop>().shop = false;
        }
    }
    /// <summary>
    /// Church counterpart: it needs 25000, previews ChurchTemplate and arms ConstructChurchReady.
    /// </summary>
    public void onClickChurch(bool ChurchReady)
    {
        if (!Template.GetComponent<TemplateScript>().ChurchReady)
        {
            textmoneyTOWER.SetActive(true);
        }

        if (Template.GetComponent<TemplateScript>().ChurchReady)
        {
            Template.GetComponent<TemplateScript>().RemoveReady = false;
            Template.GetComponent<TemplateScript>().GrassReady = false;
            Template.GetComponent<TemplateScript>().SandReady = false;
            Template.GetComponent<TemplateScript>().StoneReady = false;
            RadarTvInsideTemplate.SetActive(false);
            Radar.SetActive(false);
            ChurchTemplate.SetActive(true);
            FabricaTemplate.SetActive(false);
            Template.GetComponent<TemplateScript>().FabricaReady = false;
            Template.GetComponent<TemplateScript>().ChurchReady = false;
            Template.GetComponent<TemplateScript>().TowerReady = false;
            Template.GetComponent<TemplateScript>().RadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
            Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
            StartCoroutine("CoRoutineStartConstructChurchReady");
            eventstyem.GetComponent<OnClickOpenShop>().shop = false;
        }
    }
    /// <summary>
    /// Fabrica counterpart: it needs 200000, previews FabricaTemplate and arms
    /// ConstructFabricaReady.
    /// </summary>
    public void onClickFabrica(bool FabricaReady)
    {
        if (!Template.GetComponent<TemplateScript>().FabricaReady)
        {
            textmoneyTOWER.SetActive(true);
        }

        if (Template.GetComponent<TemplateScript>().FabricaReady)
        {
            Template.GetComponent<TemplateScript>().RemoveReady = false;
            Template.GetComponent<TemplateScript>().GrassReady = false;
            Template.GetComponent<TemplateScript>().SandReady = false;
            Template.GetComponent<TemplateScript>().StoneReady = false;
            RadarTvInsideTemplate.SetActive(false);
            Radar.SetActive(false);
            ChurchTemplate.SetActive(false);
            FabricaTemplate.SetActive(true);
            Template.GetComponent<TemplateScript>().FabricaReady = false;
            Template.GetComponent<TemplateScript>().ChurchReady = false;
            Template.GetComponent<TemplateScript>().TowerReady = false;
            Template.GetComponent<TemplateScript>().RadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
            Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructChurchReady = false;
            StartCoroutine("CoRoutineStartConstructFabricaReady");
            eventstyem.GetComponent<OnClickOpenShop>().shop = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The two checks in each pair are complementary, so every frame sets each affordable flag
        // and button sprite exactly once. With a score of 30000, radar and church turn green while
        // tower and fabrica stay red.
        if (PlayerPrefs.GetInt("Score") >= 50000)
        {
            ButtonTower.image.overrideSprite = GreenTowerSprite;
            Template.GetComponent<TemplateScript>().TowerReady = true;
        }
        if (PlayerPrefs.GetInt("Score") < 50000)
        {
            ButtonTower.image.overrideSprite = RedTowerSprite;
            Template.GetComponent<TemplateScript>().TowerReady = false;
        }

        // Thresholds rise from radar at 15000 to church at 25000, tower at 50000 and fabrica at
        // 200000, so a score of 50000 unlocks all but fabrica.
        if (PlayerPrefs.GetInt("Score") >= 15000)
        {
            ButtonRadar.image.overrideSprite = GreenRadarSprite;
            Template.GetComponent<TemplateScript>().RadarReady = true;
        }
        if (PlayerPrefs.GetInt("Score") < 15000)
        {
            ButtonRadar.image.overrideSprite = RedRadarSprite;
            Template.GetComponent<TemplateScript>().RadarReady = false;
        }

        if (PlayerPrefs.GetInt("Score") >= 25000)
        {
            ButtonChurch.image.overrideSprite = GreenChurchSprite;
            Template.GetComponent<TemplateScript>().ChurchReady = true;
        }
        if (PlayerPrefs.GetInt("Score") < 25000)
        {
            ButtonChurch.image.overrideSprite = RedChurchSprite;
            Template.GetComponent<TemplateScript>().ChurchReady = false;
        }

        if (PlayerPrefs.GetInt("Score") >= 200000)
        {
            ButtonFabrica.image.overrideSprite = GreenFabricaSprite;
            Template.GetComponent<TemplateScript>().FabricaReady = true;
        }
        if (PlayerPrefs.GetInt("Score") < 200000)
        {
            ButtonFabrica.image.overrideSprite = RedFabricaSprite;
            Template.GetComponent<TemplateScript>().FabricaReady = false;
        }

        // Keys 1 to 3 repeat the tile clicks, but only while that tile's button is active, so the
        // click cooldown also holds for the keyboard.
        if (Input.GetKeyDown(KeyCode.Alpha1) && sandbutton.activeInHierarchy)
        {
            spriterenderoftemplate.color = Color.yellow;
            Template.GetComponent<TemplateScript>().SandReady = true;
            Template.GetComponent<TemplateScript>().GrassReady = false;
            Template.GetComponent<TemplateScript>().StoneReady = false;
            Template.GetComponent<TemplateScript>().RemoveReady = false;
            Radar.SetActive(false);
            RadarTvInsideTemplate.SetActive(false);
            ChurchTemplate.SetActive(false);
            FabricaTemplate.SetActive(false);

            Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
            Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructChurchReady = false;
            Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;

            sandbutton.SetActive(false);
            // The hotkey starts the same timer as the click, so the button returns after the same
            // 2 seconds whichever way sand was chosen.
            StartCoroutine("CoRoutineTest1");
            eventstyem.GetComponent<OnClickOpenShop>().shop = false;
        }
        if (Input.GetKeyDown(KeyCode.Alpha2) && grassbutton.activeInHierarchy)
        {
            spriterenderoftemplate.color = Color.green;
            Template.GetComponent<TemplateScript>().GrassReady = true;
            Template.GetComponent<TemplateScript>().SandReady = false;
            Template.GetComponent<TemplateScript>().StoneReady = false;
            Template.GetComponent<TemplateScript>().RemoveReady = false;
            Radar.SetActive(false);
            RadarTvInsideTemplate.SetActive(false);
            ChurchTemplate.SetActive(false);
            FabricaTemplate.SetActive(false);

            Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
            Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
            Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructChurchReady = false;

            grassbutton.SetActive(false);

            StartCoroutine("CoRoutineTest2");
            eventstyem.GetComponent<OnClickOpenShop>().shop = false;
        }
        // Key 3 stays blocked for the 18-second stone cooldown, because only CoRoutineTest3 or the
        // first unlock reactivates the button.
        if (Input.GetKeyDown(KeyCode.Alpha3) && stonebutton.activeInHierarchy)
        {
            spriterenderoftemplate.color = Color.grey;
            Template.GetComponent<TemplateScript>().GrassReady = false;
            Template.GetComponent<TemplateScript>().SandReady = false;
            Template.GetComponent<TemplateScript>().StoneReady = true;
            Template.GetComponent<TemplateScript>().RemoveReady = false;
            Radar.SetActive(false);
            RadarTvInsideTemplate.SetActive(false);
            ChurchTemplate.SetActive(false);
            FabricaTemplate.SetActive(false);

            Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
            Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
            Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructChurchReady = false;

            stonebutton.SetActive(false);

            StartCoroutine("CoRoutineTest3");
            eventstyem.GetComponent<OnClickOpenShop>().shop = false;
        }
        // Key 4 repeats onClickRemove and, like it, has no cooldown or button check.
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
           eventstyem.GetComponent<OnClickOpenShop>().shop = false;
            Template.GetComponent<TemplateScript>().RemoveReady = true;
            Template.GetComponent<TemplateScript>().GrassReady = false;
            Template.GetComponent<TemplateScript>().SandReady = false;
            Template.GetComponent<TemplateScript>().StoneReady = false;
            spriterenderoftemplate.color = Color.red;
            Radar.SetActive(false);
            RadarTvInsideTemplate.SetActive(false);
            ChurchTemplate.SetActive(false);
            FabricaTemplate.SetActive(false);

            Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
            Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
            Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
            Template.GetComponent<TemplateScript>().ConstructChurchReady = false;
        }

    }
    /// <summary>
    /// Selects remove with a red tint. Unlike the tile tools, it hides no button and starts no
    /// timer.
    /// </summary>
    public void onClickRemove(bool RemoveReady)
    {
        eventstyem.GetComponent<OnClickOpenShop>().shop = false;
        Template.GetComponent<TemplateScript>().RemoveReady = true;
        Template.GetComponent<TemplateScript>().GrassReady = false;
        Template.GetComponent<TemplateScript>().SandReady = false;
        Template.GetComponent<TemplateScript>().StoneReady = false;
        spriterenderoftemplate.color = Color.red;
        Radar.SetActive(false);
        RadarTvInsideTemplate.SetActive(false);
        ChurchTemplate.SetActive(false);
        FabricaTemplate.SetActive(false);

        Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
        Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
        Template.GetComponent<TemplateScript>().ConstructChurchReady = false;
        Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
    }

    /// <summary>
    /// Cooldown timers that reactivate the button hidden by the matching tile click or hotkey,
    /// after 2, 2 and 18 seconds.
    /// </summary>
    IEnumerator CoRoutineTest1()
    {
        yield return new WaitForSeconds(2);
        sandbutton.SetActive(true);
    }
    IEnumerator CoRoutineTest2()
    {
        yield return new WaitForSeconds(2);
        grassbutton.SetActive(true);
    }

    IEnumerator CoRoutineTest3()
    {
        yield return new WaitForSeconds(18);
        stonebutton.SetActive(true);
    }

    /// <summary>
    /// One-shot unlocks started by Awake and counted from scene load: grass at 6 seconds and stone
    /// at 11.
    /// </summary>
    IEnumerator CoRoutineStartgrass()
    {
        yield return new WaitForSeconds(6);
        grassbutton.SetActive(true);
    }
    IEnumerator CoRoutineStartstone()
    {
        yield return new WaitForSeconds(11);
        stonebutton.SetActive(true);
    }
    IEnumerator CoRoutineStartConstructTowerReady()
    {
        yield return new WaitForSeconds(0.3f);
        // activeSelf reads only the preview's own switch, not its parents', so the flag turns on
        // whenever this preview itself is still enabled.
        Template.GetComponent<TemplateScript>().ConstructTowerReady = Radar.activeSelf;
    }

    /// <summary>
    /// The radar, church and fabrica timers work the same way. If a second building is chosen
    /// within 0.3 seconds, the first preview is already off when its timer fires, so only the
    /// newest placement flag turns on.
    /// </summary>
    IEnumerator CoRoutineStartConstructRadarReady()
    {
        yield return new WaitForSeconds(0.3f);
        Template.GetComponent<TemplateScript>().ConstructRadarReady = RadarTvInsideTemplate.activeSelf;
    }
    IEnumerator CoRoutineStartConstructChurchReady()
    {
        yield return new WaitForSeconds(0.3f);
        Template.GetComponent<TemplateScript>().ConstructChurchReady = ChurchTemplate.activeSelf;
    }
    IEnumerator CoRoutineStartConstructFabricaReady()
    {
        yield return new WaitForSeconds(0.3f);
        Template.GetComponent<TemplateScript>().ConstructFabricaReady = FabricaTemplate.activeSelf;
    }
}
