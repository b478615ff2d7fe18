/*
 * Destroys its own object on colliding with an object tagged ShipPirate.
 */
using UnityEngine;


public class PirateOnCollisionDestroy : MonoBehaviour
{

  void OnCollisionEnter2D(Collision2D col)
  {
    if (col.gameObject.tag == "ShipPirate")
    {
      Destroy(gameObject);
    }
  }
}
