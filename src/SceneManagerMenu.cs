/*
 * Loads the scene named Chosse Island Name when invoked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneManagerMenu : MonoBehaviour
{
    public void ChangeScene(string Game)
    {
        SceneManager.LoadScene("Chosse Island Name");
    }
}
