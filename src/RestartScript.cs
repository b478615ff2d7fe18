/*
 * Restarts play by reloading the Game scene with the saved Score reset to 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RestartScript : MonoBehaviour
{
    public void ChangeScene(string GameRestart)
    {

        SceneManager.LoadScene("Game");
        PlayerPrefs.SetInt("Score", 0);
    }
}
