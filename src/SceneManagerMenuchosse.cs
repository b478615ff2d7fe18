/*
 * Starts the game only once the name field is not empty. It sets scale so that Update enlarges
 * Ocean, then loads the Game scene 5 seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

using TMPro;

public class SceneManagerMenuchosse : MonoBehaviour
{
    public GameObject Ocean;

    public TMP_InputField InputField_TMP;

    bool scale;

    public void ChangeScene(string Game)
    {
        if(InputField_TMP.text != string.Empty)
        {
            scale = true;
            StartCoroutine("CoRoutineTestScene");
        }
        
       
    }
    public void Update()
    {
        if (scale)
        {
            // Grows Ocean by 4 units per second on x and y, about 20 over the 5-second wait.
            Ocean.transform.localScale += new Vector3(4 * Time.deltaTime, 4 * Time.deltaTime, 0);
        }
    }

    IEnumerator CoRoutineTestScene()
    {
        yield return new WaitForSeconds(5);
        SceneManager.LoadScene("Game");
    }
}
