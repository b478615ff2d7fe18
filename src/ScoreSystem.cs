using UnityEngine;

using TMPro;


/// <summary>
/// Resets the score to 0 when the scene starts, then shows it every frame.
/// </summary>
public class ScoreSystem : MonoBehaviour
{
    public TextMeshProUGUI scoreText;
    void Start()
    {
        PlayerPrefs.SetInt("Score", 0);
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = PlayerPrefs.GetInt("Score").ToString();
    }
}
