using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class StartWelcome_NameOfIsland : MonoBehaviour
{
  public TextMeshProUGUI textoDaIlhaWelcome; //variavel do texto para aparecer na camera 
  public TextMeshProUGUI textoDaIlhaWelcome2; //variavel do texto para aparecer na camera 
  public GameObject text1; // variavel para o painel de fundo destinado só a cena 
  public GameObject text2; // variavel para o painel de fundo destinado só a cena 
  public GameObject text3;

  /// <summary>
  /// The island name comes from PlayerPrefs key "NomeDaIlha". If the key was never saved, GetString
  /// returns an empty string and both labels show nothing.
  /// </summary>
  void Start()
  {
    textoDaIlhaWelcome.text = PlayerPrefs.GetString("NomeDaIlha"); //vai buscar a variavel em playerprefs e coloca na variavel para aparecer na permanentemente nas cenas
    textoDaIlhaWelcome2.text = PlayerPrefs.GetString("NomeDaIlha");
    // Both coroutines are started by name, so renaming either method breaks them silently. text3
    // appears 0.1 s after text1 and text2 are destroyed (3.6 s versus 3.5 s).
    StartCoroutine("CoRoutineTest");
    StartCoroutine("CoRoutineTest1");
  }

  //corrotina 
  IEnumerator CoRoutineTest()
  {    yield return new WaitForSeconds(3.5f);
       // The banners are destroyed, not hidden, so they cannot be shown again in this scene.
       // WaitForSeconds uses scaled time, so pausing delays this.
       Destroy(text1.gameObject);
       Destroy(text2.gameObject);
  }

  IEnumerator CoRoutineTest1()
  {
    yield return new WaitForSeconds(3.6f);
    text3.SetActive(true);
  }
}
