/*
 * When started, creates one copy each of the two assigned objects at fixed points 80 units apart
 * horizontally.
 */
using UnityEngine;


public class RadarTvScript : MonoBehaviour
{

  public GameObject SpawnShips1;
  public GameObject SpawnShips2;


  private void Start()
    {
      Instantiate(SpawnShips1, new Vector3(13.30491f, 3.6f, 0.0f), Quaternion.identity);
      Instantiate(SpawnShips2, new Vector3(-66.69509f, 3.6f, 0.0f), Quaternion.identity);
    }
}
