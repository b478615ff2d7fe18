/*
 * Shows a coordinate text chosen by the dropdown: indexes 1 to 3 each map to a fixed pair, and
 * index 0 maps to "? / ?".
 */
using UnityEngine;

using TMPro;

public class DropDownOcean : MonoBehaviour
{
    public TMP_Dropdown DropDown;
    public TextMeshProUGUI TextCoordenadas;

    string coordenadas = "? / ?";

    // Update is called once per frame
    void Update()
    {
        // Writing the stored text first means an index outside 0 to 3 keeps showing the last pair
        // chosen.
        TextCoordenadas.text = coordenadas;

        if (DropDown.value == 0)
        {
            coordenadas = "? / ?";
            TextCoordenadas.text = coordenadas;
        }
        if (DropDown.value == 1)
        {
            coordenadas = "37.553361 / -29.235923";
            TextCoordenadas.text = coordenadas;
        }
        if (DropDown.value == 2)
        {
            coordenadas = "11.017999 / -175.065031";
            TextCoordenadas.text = coordenadas;
        }
        if (DropDown.value == 3)
        {
            coordenadas = "-12.145358 / 96.914697";
            TextCoordenadas.text = coordenadas;
        }
    }
}
