/*
 * From Start on, adds 10000 to the saved Score every 15 seconds, because the coroutine restarts
 * itself after each payout.
 */
using UnityEngine;
using System.Collections;

public class FabricaScript : MonoBehaviour
{
    void Start()
    {
        StartCoroutine("CoRoutineTest");
    }

    IEnumerator CoRoutineTest()
    {
        yield return new WaitForSeconds(15);
        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 10000);
        StartCoroutine("CoRoutineTest");
    }
}
