using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Build cursor. It follows the mouse snapped to whole units, and on a click places tiles, removes
/// tiles, or builds on a tile, depending on which Ready flags are set.
/// </summary>
public class TemplateScript : MonoBehaviour
{

  //variaves do game object dos materias disponiveis 
  public GameObject SandObject;
  public GameObject GrassObject;
  public GameObject StoneObject;
  public GameObject TowerObject;
  public GameObject RadarObject;
  public GameObject ChurchObject;
  public GameObject FabricaObject;
  public GameObject Eventsystem;
  public SpriteRenderer RadarSpriteRender;

  //Variaveis do gameobject Template
  public GameObject Radar;
  public GameObject arestas; // Abre opção de construir.

  //Variaveis que são usadas nas classes
  public SpriteRenderer spriterenderoftemplate; // Altera cor da Template.
  public bool TowerReady;     // Permite a Template construcao da Torre
  public bool RadarReady;     // Permite a Template construcao do Radar
  public bool ChurchReady;
  public bool FabricaReady;
  public bool SandReady;  // Permite a Template construcao da Areia
  public bool GrassReady; // Permite a Template construcao da Grass
  public bool StoneReady; // Permite a Template construcao da Stone
  public bool RemoveReady; // Permite a Template remover blocos
  public bool ConstructTowerReady; // Permite a Template construcao da Torre
  public bool ConstructRadarReady; // Permite a Template construcao do Radar
  public bool ConstructChurchReady;
  public bool ConstructFabricaReady;

  //Sprite variavel
  [Header("=Sprites=")]
  public Sprite novosprite1;
  public Sprite novosprite2;
  public Sprite novosprite3;
  //Coordenadas do Rato
  private Vector2 mousePos;
  //Layer Mask
  [SerializeField] private LayerMask allTilesLayer;

  //Autocorreção das coordenadas
  void Update()
  {
    mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    // Rounding snaps the cursor to integer grid cells. For example, a mouse at (2.6, -1.4) puts
    // the template at (3, -1), and tiles are instantiated there.
    transform.position = new Vector2(Mathf.Round(mousePos.x), Mathf.Round(mousePos.y));

    // While a finger stays down, touchCount stays above zero, so this whole block runs every
    // frame, not once per tap.
    if (Input.GetMouseButtonDown(0) || Input.touchCount > 0)
    {
      // A zero-direction raycast acts as a point test at the mouse. It only sees colliders on
      // allTilesLayer, so null means the cell is empty.
      RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero, Mathf.Infinity, allTilesLayer);

      // A tile is only placed on an empty cell and only when exactly one of the Sand, Grass or
      // Stone flags is set. The flag is cleared after one placement and the template turns black.
      if (hit.collider == null && SandReady == true && GrassReady == false && StoneReady == false)
      {
        Instantiate(SandObject, transform.position, Quaternion.identity);
        SandReady = false;
        spriterenderoftemplate.color = Color.black;
      }

      if (hit.collider == null && GrassReady == true && StoneReady == false && SandReady == false)
      {
        Instantiate(GrassObject, transform.position, Quaternion.identity);
        GrassReady = false;
        spriterenderoftemplate.color = Color.black;
      }

      if (hit.collider == null && StoneReady == true && GrassReady == false && SandReady == false)
      {
        Instantiate(StoneObject, transform.position, Quaternion.identity);
        StoneReady = false;
        spriterenderoftemplate.color = Color.black;
      }

      // Shows the edge marker for 0.5 s. The coroutine starts again on every click, so overlapping
      // clicks just hide it early.
      if ((hit.collider != null && hit.collider.gameObject.tag == "Block") || GrassReady == true || StoneReady == true || SandReady == true || ConstructTowerReady == true)
      {
        arestas.SetActive(true);
        StartCoroutine("CoRoutineTest");
      }

      // Removal ignores "Block" and anything untagged in this list, so only the listed tile and
      // building tags can be destroyed.
      if (RemoveReady == true && hit.collider != null)
      {
        if (hit.collider.gameObject.tag != "Block")
        {
          if (hit.collider.gameObject.tag == "ChurchTile" || hit.collider.gameObject.tag == "RadarTvTile" || hit.collider.gameObject.tag == "TorreTile" || hit.collider.gameObject.tag == "FabricaTile" || hit.collider.gameObject.tag == "SandTile" || hit.collider.gameObject.tag == "GrassTile" || hit.collider.gameObject.tag == "StoneTile")
          {
            Destroy(hit.collider.gameObject);
          }
        }
      }

      // All four build branches share one rule: the target must be a Sand, Grass or Stone tile
      // showing one of novosprite1 to novosprite3. Tiles with any other sprite are not buildable.
      if (ConstructTowerReady == true && hit.collider != null)
      {
        //Check if its a block
        if (hit.collider.gameObject.tag != "Block")
        {
          //Check if isnt any Building
          if (hit.collider.gameObject.tag != "ChurchTile" && hit.collider.gameObject.tag != "RadarTvTile" && hit.collider.gameObject.tag != "TorreTile" && hit.collider.gameObject.tag != "FabricaTile" && hit.collider.gameObject.tag != null)
          {
            if(hit.collider.gameObject.tag == "SandTile" || hit.collider.gameObject.tag == "GrassTile" || hit.collider.gameObject.tag == "StoneTile")
            {
              //Check if the tile sprite is one of the buildable sprites
              if(hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite1 || hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite2 || hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite3)
              {
                //Da parent do block nos ao block que queremos construir em cima
                GameObject newgameobject = Instantiate(TowerObject, transform.position, Quaternion.identity);
                // Parenting to the tile means that removing the tile also destroys the building on
                // it.
                newgameobject.transform.parent = hit.collider.gameObject.transform;
                // Costs are 50000 for a tower, 15000 for a radar, 25000 for a church and 200000
                // for a factory. The score is subtracted with no check on the current amount.
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 50000);
                Radar.SetActive(false);
                ConstructTowerReady = false;
              }
            }
          }
        }
      }

      if (ConstructRadarReady == true && hit.collider != null)
      {
        //Check if its a block
        if (hit.collider.gameObject.tag != "Block")
        {
          //Check if isnt any Building
          if (hit.collider.gameObject.tag != "ChurchTile" && hit.collider.gameObject.tag != "RadarTvTile" && hit.collider.gameObject.tag != "TorreTile" && hit.collider.gameObject.tag != "FabricaTile" && hit.collider.gameObject.tag != null)
          {
            if (hit.collider.gameObject.tag == "SandTile" || hit.collider.gameObject.tag == "GrassTile" || hit.collider.gameObject.tag == "StoneTile")
            {
              //Check if the tile sprite is one of the buildable sprites
              if (hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite1 || hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite2 || hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite3)
              {
                //Da parent do block nos ao block que queremos construir em cima
                GameObject newgameobject = Instantiate(RadarObject, transform.position, Quaternion.identity);
                newgameobject.transform.parent = hit.collider.gameObject.transform;
                // The radar costs 15000, subtracted from the "Score" key.
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 15000);
                Eventsystem.GetComponent<ChooseButton>().RadarTvInsideTemplate.SetActive(false);
                ConstructRadarReady = false;
              }
            }
          }
        }
      }

      if (ConstructChurchReady == true && hit.collider != null)
      {
        //Check if its a block
        if (hit.collider.gameObject.tag != "Block")
        {
          //Check if isnt any Building
          if (hit.collider.gameObject.tag != "ChurchTile" && hit.collider.gameObject.tag != "RadarTvTile" && hit.collider.gameObject.tag != "TorreTile" && hit.collider.gameObject.tag != "FabricaTile" && hit.collider.gameObject.tag != null)
          {
            if (hit.collider.gameObject.tag == "SandTile" || hit.collider.gameObject.tag == "GrassTile" || hit.collider.gameObject.tag == "StoneTile")
            {
              //Check if the tile sprite is one of the buildable sprites
              if (hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite1 || hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite2 || hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite3)
              {
                //Da parent do block nos ao block que queremos construir em cima
                GameObject newgameobject = Instantiate(ChurchObject, transform.position, Quaternion.identity);
                newgameobject.transform.parent = hit.collider.gameObject.transform;
                // The church costs 25000.
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 25000);
                Eventsystem.GetComponent<ChooseButton>().ChurchTemplate.SetActive(false);
                ConstructChurchReady = false;
              }
            }
          }
        }
      }

      if (ConstructFabricaReady == true && hit.collider != null)
      {
        //Check if its a block
        if (hit.collider.gameObject.tag != "Block")
        {
          //Check if isnt any Building
          if (hit.collider.gameObject.tag != "ChurchTile" && hit.collider.gameObject.tag != "RadarTvTile" && hit.collider.gameObject.tag != "TorreTile" && hit.collider.gameObject.tag != "FabricaTile" && hit.collider.gameObject.tag != null)
          {
            if (hit.collider.gameObject.tag == "SandTile" || hit.collider.gameObject.tag == "GrassTile" || hit.collider.gameObject.tag == "StoneTile")
            {
              //Check if the tile sprite is one of the buildable sprites
              if (hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite1 || hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite2 || hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite == novosprite3)
              {
                //Da parent do block nos ao block que queremos construir em cima
                GameObject newgameobject = Instantiate(FabricaObject, transform.position, Quaternion.identity);
                newgameobject.transform.parent = hit.collider.gameObject.transform;
                // The factory costs 200000. For example, a score of 250000 leaves 50000.
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") - 200000);
                Eventsystem.GetComponent<ChooseButton>().FabricaTemplate.SetActive(false);
                ConstructFabricaReady = false;
              }
            }
          }
        }
      }

    }

  }

  //Corroutine
  IEnumerator CoRoutineTest()
  {
    // WaitForSeconds uses scaled time, so while paused the marker stays visible.
    yield return new WaitForSeconds(0.5f);
    arestas.SetActive(false);
  }
  //Corroutine Radar Script
  IEnumerator CoRoutineTestRadar()
  {
    yield return new WaitForSeconds(1.9f);// especie de delay
    // Hides the radar sprite 1.9 s after this coroutine starts.
    RadarSpriteRender.enabled = false;
  }



}
