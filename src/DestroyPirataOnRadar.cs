/*
 * On a collision with a ShipPirate object, destroys the pirate and enables RadarSpriteRender,
 * which a coroutine disables again 1.9 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DestroyPirataOnRadar : MonoBehaviour
{
    public SpriteRenderer RadarSpriteRender;
    void OnCollisionEnter2D(Collision2D col)
    {
        if(col.gameObject.tag == "ShipPirate")
        {
            Destroy(col.gameObject);
            RadarSpriteRender.enabled = true;
            StartCoroutine("CoRoutineTest");
        }

    }
    IEnumerator CoRoutineTest()
    {
        yield return new WaitForSeconds(1.9f);
         RadarSpriteRender.enabled = false;
       
    }
}
