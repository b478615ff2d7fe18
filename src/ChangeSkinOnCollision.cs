/*
 * Advances a block through sprite stages when a Ship hits it, destroying that Ship. From
 * OfficialBlock it turns to novosprite or novosprite2 and starts adding ScoreToEarn1 to the saved
 * Score every 3 seconds. From either of those it turns to novospritepredio and also adds
 * ScoreToEarn2 every 6 seconds.
 */
using UnityEngine;
using System.Collections;

public class ChangeSkinOnCollision : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Sprite OfficialBlock;
    public Sprite novosprite;
    public Sprite novosprite2;
    public Sprite novospritepredio;
    public int score;
    public int ScoreToEarn1 = 10;
    public int ScoreToEarn2 = 90;

    int RandomNumber13;

    void OnCollisionEnter2D(Collision2D col)
    {
        // Integer Random.Range excludes its upper bound, so this is 1 or 2.
        RandomNumber13 = Random.Range(1, 3);

        if (this.GetComponent<SpriteRenderer>().sprite == OfficialBlock && col.gameObject.tag == "Ship")
        {
            Destroy(col.gameObject);
            if(RandomNumber13 == 1)
            {
                GetComponent<SpriteRenderer>().sprite = novosprite;
            StartCoroutine("CoRoutineTest1");
            }
            if(RandomNumber13 == 2)
            {
                GetComponent<SpriteRenderer>().sprite = novosprite2;
            StartCoroutine("CoRoutineTest1");
            }

            
        }
        else if ((this.GetComponent<SpriteRenderer>().sprite == novosprite || this.GetComponent<SpriteRenderer>().sprite == novosprite2) && col.gameObject.tag == "Ship")
        {
            Destroy(col.gameObject);
            GetComponent<SpriteRenderer>().sprite = novospritepredio;
            // The first loop keeps running, so with the default values an upgraded block earns 10
            // every 3 s plus 90 every 6 s.
            StartCoroutine("CoRoutineTest2");
        }
        else if (this.GetComponent<SpriteRenderer>().sprite == novospritepredio && col.gameObject.tag == "Ship")
        {
            Destroy(col.gameObject);
        }
    }
    IEnumerator CoRoutineTest1()
    {
       
       yield return new WaitForSeconds(3);
       PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + ScoreToEarn1);
       // Restarting itself repeats the payout. ScoreToEarn1 is read again on each pass, so a value
       // set by ChurchRadarScript counts from the next payout.
       StartCoroutine("CoRoutineTest1");
    }

    IEnumerator CoRoutineTest2()
    {
        
        yield return new WaitForSeconds(6);
        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + ScoreToEarn2);
        StartCoroutine("CoRoutineTest2");
        
    }
}
