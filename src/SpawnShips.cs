using System;
using UnityEngine;


public class SpawnShips : MonoBehaviour
{

  public GameObject typeofship;
  public GameObject typeofship2; //naviod usar clones porque estavam associados umas com as outras
  public GameObject typeofship3;
  public SpriteRenderer SpriteRendererTypeofship2;
  public Sprite SpriteBlueBoat;
  public Sprite SpriteRedBoat;
  public Sprite SpritePurpleBoat;
  public Sprite SpriteGreenBoat;
  public int coordenadasX;
  private int numberSpawnShip;
  private int numberSpawnShipSprites;

    void Awake()
  {
    // The interval is drawn only once, in Awake. For example, a roll of 9 means one spawn every 9
    // seconds for the whole life of this spawner.
    InvokeRepeating("SpawnObject", 5 ,UnityEngine.Random.Range(5,15));
  }

  void SpawnObject()
  {
    int randX = UnityEngine.Random.Range(coordenadasX, coordenadasX);
    int randY = UnityEngine.Random.Range(14, -9);

    // The int overload of Random.Range excludes the maximum, so numberSpawnShip is 1 to 3 and
    // numberSpawnShipSprites is 1 to 4. Each value picks exactly one branch below.
    numberSpawnShip = UnityEngine.Random.Range(1, 4);
    numberSpawnShipSprites = UnityEngine.Random.Range(1, 5);
    if (numberSpawnShip == 1)
    {
      Instantiate(typeofship, new Vector2(randX, randY), Quaternion.identity);
    }

    if(numberSpawnShip == 2)
    {
      if(numberSpawnShipSprites == 1)
      {
        // The colour goes on the boat prefab's renderer first, so the boat made from it has it.
        SpriteRendererTypeofship2.GetComponent<SpriteRenderer>().sprite = SpriteRedBoat;
        Instantiate(typeofship2, new Vector2(randX, randY), Quaternion.identity);
      }
      if (numberSpawnShipSprites == 2)
      {
        SpriteRendererTypeofship2.GetComponent<SpriteRenderer>().sprite = SpriteBlueBoat;
        Instantiate(typeofship2, new Vector2(randX, randY), Quaternion.identity);
      }
      if (numberSpawnShipSprites == 3)
      {
        SpriteRendererTypeofship2.GetComponent<SpriteRenderer>().sprite = SpritePurpleBoat;
        Instantiate(typeofship2, new Vector2(randX, randY), Quaternion.identity);
      }
      if (numberSpawnShipSprites == 4)
      {
        SpriteRendererTypeofship2.GetComponent<SpriteRenderer>().sprite = SpriteGreenBoat;
        Instantiate(typeofship2, new Vector2(randX, randY), Quaternion.identity);
      }
    }

    if (numberSpawnShip == 3)
    {
      Instantiate(typeofship3, new Vector2(randX, randY), Quaternion.identity);
    }
  }
}
