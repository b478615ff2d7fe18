/*
 * When this object enters a trigger tagged RadarChurchTile, sets the payouts of its
 * ChangeSkinOnCollision to 50 and 300, which its running payout loops use from their next pass.
 */
using UnityEngine;

public class ChurchRadarScript : MonoBehaviour
{

    void OnTriggerEnter2D(Collider2D col)
    {
        
        if(col.gameObject.tag == "RadarChurchTile")
        {
            this.GetComponent<ChangeSkinOnCollision>().ScoreToEarn1 = 50;
            this.GetComponent<ChangeSkinOnCollision>().ScoreToEarn2 = 300;
        }
    }
}
