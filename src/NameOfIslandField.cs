/*
 * Each frame saves the input text under NomeDaIlha and displays it back, so the label tracks
 * typing and the name outlives the scene.
 */
using UnityEngine;

using TMPro;

public class NameOfIslandField : MonoBehaviour
{
    public TMP_InputField InputField;
    public TextMeshProUGUI textoDaIlha;

    private string textString; 
    // Update is called once per frame
    void Update()
    {
        textString = InputField.text;
        PlayerPrefs.SetString("NomeDaIlha", textString);
        textoDaIlha.text = PlayerPrefs.GetString("NomeDaIlha");
    }
}
