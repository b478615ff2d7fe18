/*
 * Decides which object is destroyed in a 2D collision involving Ship or ShipPirate objects. A
 * pirate counts its hits on land and tower tiles, and a Ship destroys itself on meeting a pirate
 * or any building tile.
 */
using UnityEngine;
using UnityEngine.UI;


public class OnCollisonDestroy : MonoBehaviour
{

    int lifes = 0; 

    void OnCollisionEnter2D(Collision2D col)
    {

        // A pirate counts a hit on each sand, grass, stone or tower tile. The fourth hit destroys it.
        if (this.gameObject.tag == "ShipPirate" && (col.gameObject.tag == "SandTile" || col.gameObject.tag == "GrassTile" || col.gameObject.tag == "StoneTile" || col.gameObject.tag == "TorreTile"))
        {
            lifes += 1;
            if (lifes == 4)
            {
                // Destroy takes effect after the frame, so the checks below still run for this
                // collision.
                Destroy(this.gameObject);
            }

        }

        if (this.gameObject.tag == "Ship"  && col.gameObject.tag == "ShipPirate")
        {
            Destroy(this.gameObject);
        }

        else if (col.gameObject.tag == "Ship" || col.gameObject.tag == "ShipPirate")
        {
            // Reached when this is not a Ship meeting a pirate. For example, a pirate that hits a
            // Ship destroys that Ship, matching the Ship's own rule above.
            Destroy(col.gameObject);
        }

        else if (this.gameObject.tag == "Ship" && col.gameObject.tag == "TorreTile")
        {
            Destroy(this.gameObject);
        }
        else if (this.gameObject.tag == "Ship" && col.gameObject.tag == "RadarTvTile")
        {
            Destroy(this.gameObject);
        }else if (this.gameObject.tag == "Ship" && col.gameObject.tag == "ChurchTile")
        {
            Destroy(this.gameObject);
        }
        else if (this.gameObject.tag == "Ship" && col.gameObject.tag == "FabricaTile")
        {
            Destroy(this.gameObject);
        }

      
    }
   

}
