/*
 * Lets the player pick a currency symbol and shows it on six labels. Each button handler stores
 * its symbol under the tipoDeMoeda PlayerPrefs key. Update rereads that key every frame, so the
 * labels follow the latest choice and keep it across scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using TMPro;
using System.Text;

public class ChosseCurrency : MonoBehaviour
{
   public TextMeshProUGUI textMeshCoin;
   public TextMeshProUGUI textMeshCoin2;
   public TextMeshProUGUI textMeshCoin3;
   public TextMeshProUGUI textMeshCoin4;
   public TextMeshProUGUI textMeshCoin5;
   public TextMeshProUGUI textMeshCoin6;

   /// <summary>
   /// Holds the last chosen symbol. The default "$" is not stored until a button is pressed.
   /// </summary>
   public string value = "$";
   public void onClickDolar()
   {
        value = "$";
        PlayerPrefs.SetString("tipoDeMoeda", value);
   }
   public void onClickEuro()
    {
        value = "€";
        PlayerPrefs.SetString("tipoDeMoeda", value);
    }
    public void onClickLibra()
    {
        value = "£";
        PlayerPrefs.SetString("tipoDeMoeda", value);
    }

   

    public void Update()
        {
        textMeshCoin.text = PlayerPrefs.GetString("tipoDeMoeda");
        textMeshCoin2.text = PlayerPrefs.GetString("tipoDeMoeda");
        textMeshCoin3.text = PlayerPrefs.GetString("tipoDeMoeda");
        textMeshCoin4.text = PlayerPrefs.GetString("tipoDeMoeda");
        textMeshCoin5.text = PlayerPrefs.GetString("tipoDeMoeda");
        textMeshCoin6.text = PlayerPrefs.GetString("tipoDeMoeda");
        }

  

}
