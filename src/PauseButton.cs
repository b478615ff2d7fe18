using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Assertions;


/// <summary>
/// Panel that pauses the game. The button changes the pausemenu flag, and on resume re-arms a
/// radar, church or factory still waiting to be placed; Update turns the flag into panel visibility
/// and time scale every frame.
/// </summary>
public class PauseButton : MonoBehaviour
{
  //variaves para as gameobjects destinadas ao painel e à interface
  public GameObject PauseMenu;
  public GameObject ButtonRestart;
  public GameObject Template;
  public GameObject Shop;
  public GameObject eventsystem;
  //variavel do bool para ser constantemente checkado na funcao update e aplicar as alteracoes as gameobjects atravéz do true or false
  public bool pausemenu;

  //função update designada para iniciar informação assim que a cena começa(verificar o bool atual com base no false or true)
  public void Update()
    {
    //verifica se o jogador interagiu com o botao para altear o estado do bool verificado abaixo
    if(pausemenu == true)
    {
      //habilita as assets
      PauseMenu.SetActive(true);
      //ativa botao de restart na cena
      ButtonRestart.SetActive(true);
      //estabelece regras para o ecrã 
      Time.timeScale = 0f;
      //desativa a loja na cena onde o painel entra
      Shop.SetActive(false);
      //desativa as opcoes de construir na template caso exista
      Template.GetComponent<TemplateScript>().RemoveReady = false;
      // Clearing the build flags means a tap on the pause panel cannot also place or remove a
      // tile or a building. The tile and tower flags are not set back to true on resume.
      Template.GetComponent<TemplateScript>().GrassReady = false;
      Template.GetComponent<TemplateScript>().SandReady = false;
      Template.GetComponent<TemplateScript>().StoneReady = false;
      Template.GetComponent<TemplateScript>().ConstructTowerReady = false;
      Template.GetComponent<TemplateScript>().ConstructRadarReady = false;
      Template.GetComponent<TemplateScript>().ConstructChurchReady = false;
      Template.GetComponent<TemplateScript>().ConstructFabricaReady = false;
    }

    //verifica se o jogador interagiu com o botao para altear o estado do bool verificado acima 
    if (pausemenu == false)
    {
      //desabilita as assets 
      PauseMenu.SetActive(false);
      //desativa botao de restart
      ButtonRestart.SetActive(false);
      //estabelece regras de preferencias para a camara/ecrã
      Time.timeScale = 1f;
    }

  }

  //funcao para o botao check do painel
  public void OnClickPauseButton()
  {
    //verificao para a eurecao se o bool esta falso ou verdadeiro no momento do click para alterar (btn abrir ou btn fechar)
    if (pausemenu == false)
    { //caso estava falso trocamos para verdadeiro e abrimos o painel 
      // Time.timeScale = 0 does not stop Update, so the flag still takes effect and can be
      // switched back while paused.
      pausemenu = true;
    }
    else if (pausemenu == true)
    {   // caso estava verdadeiro trocamos para falso e fechamos o painel 
      // On the next frame Update restores timeScale to 1, which lets WaitForSeconds coroutines and
      // time-based motion run again. A radar, church or factory still waiting to be built is
      // armed again 0.3 seconds later.
      pausemenu = false;
      eventsystem.GetComponent<ChooseButton>().StartCoroutine("CoRoutineStartConstructRadarReady");
      eventsystem.GetComponent<ChooseButton>().StartCoroutine("CoRoutineStartConstructChurchReady");
      eventsystem.GetComponent<ChooseButton>().StartCoroutine("CoRoutineStartConstructFabricaReady");
    }
  }

}
