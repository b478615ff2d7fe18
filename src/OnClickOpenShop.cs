/*
 * Keeps the shop panel in step with the shop flag. Update shows or hides PainelDaShop every frame,
 * while onClickShop and ChooseButton's tool handlers change the flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnClickOpenShop : MonoBehaviour
{
    public bool shop = false;

    public GameObject PainelDaShop;

    public GameObject Template;
    public SpriteRenderer spriterenderoftemplate;

    public void Update()
    {
        if (shop == true)
        {
           
            PainelDaShop.SetActive(true);
        }
        if (shop == false)
        {
            PainelDaShop.SetActive(false);
        }
    }


    /// <summary>
    /// Opening the shop also drops the tile, remove and tower placement modes and tints the
    /// template black. Closing it only clears the flag and leaves the template as it is.
    /// </summary>
    public void onClickShop()
    {
        if (shop == false)
        {
            shop = true;
            Template.GetComponent<TemplateScript>().RemoveReady = false;
            Template.GetComponent<TemplateScript>().GrassReady = false;
            Template.GetComponent<TemplateScript>().SandReady = false;
            Template.GetComponent<TemplateScript>().StoneReady = false;
            Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
            spriterenderoftemplate.color = Color.black;
        }

        else if (shop == true)
        {
            shop = false;
        }
        
    }
}
