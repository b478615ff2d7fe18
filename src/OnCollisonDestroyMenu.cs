/*
 * Menu-scene version of the ship collision rules: a Ship that meets a pirate is destroyed, and
 * otherwise any Ship or pirate that this object collides with is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnCollisonDestroyMenu : MonoBehaviour
{

    int lifes = 0;

    void OnCollisionEnter2D(Collision2D col)
    {

        if (this.gameObject.tag == "ShipPirate" && (col.gameObject.tag == "SandTile" || col.gameObject.tag == "GrassTile" || col.gameObject.tag == "StoneTile"))
        {
            if (lifes == 5)
            {
                Destroy(this.gameObject);
            }

        }

        if (this.gameObject.tag == "Ship" && col.gameObject.tag == "ShipPirate")
        {
            Destroy(this.gameObject);
        }
        else if (col.gameObject.tag == "Ship" || col.gameObject.tag == "ShipPirate")
        {
            Destroy(col.gameObject);
        }
    }

}
