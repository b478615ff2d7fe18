/*
 * Spawns the assigned ship at x coordenadasX and a random height every 35 seconds, starting
 * TempoDeDelay seconds after Awake.
 */
using System;
using UnityEngine;


public class SpawnShipPirate : MonoBehaviour
{

  public GameObject typeofship; 
  public int coordenadasX;
  public int TempoDeDelay;

  void Awake()
  {
    InvokeRepeating("SpawnObject", TempoDeDelay, 35);
  }

  void SpawnObject()
  {
    int randX = UnityEngine.Random.Range(coordenadasX, coordenadasX);
    int randY = UnityEngine.Random.Range(13, -7);
    Instantiate(typeofship, new Vector2(randX, randY), Quaternion.identity);
  }
}
