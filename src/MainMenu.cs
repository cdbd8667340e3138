/*
 * Runs the main menu. On start it can play each splash graphic under splashesContent in turn,
 * fading it in, holding it and fading it out, then fades and hides the container. LoadLevel fades
 * in the loading bar's graphics and then loads a scene by build index asynchronously, and ExitGame
 * quits. OptionsMgr finds the options panel among the children, inactive ones included.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
  public OptionsManager OptionsMgr
  {
    get
    {
      return this.transform.GetComponentInChildren<OptionsManager>(true);
    }
  }

  // Splash Screen
  [Header("Splash Screen")]
  public bool useSplashScreen;
  public GameObject splashesContent;
  private List<Graphic> splashes = new List<Graphic>();
  public float splashStayDiration = 3f;
  public float splashCrossFadeTime = 1f;

  [Header("Other")]
  public GameObject loadingBar;

  private void Start()
  {
    if(useSplashScreen) {

      foreach(Graphic splashes in splashesContent.GetComponentsInChildren<Graphic>(true)) {
        // The container's own Graphic is left out of the list because it is faded separately after
        // the last splash.
        if(!(splashes == splashesContent.GetComponent<Graphic>())) {
          this.splashes.Add(splashes);
        }  
      }

      StartCoroutine(PlayAllSplashes());
    }
  }

  IEnumerator PlayAllSplashes()
  {
    if(!splashesContent.activeSelf) {
      splashesContent.SetActive(true);
    }

    for(int i = 0; i < splashes.Count; i++)
    {
      splashes[i].gameObject.SetActive(true);
      splashes[i].canvasRenderer.SetAlpha(0.0f);
      splashes[i].CrossFadeAlpha(1f, splashCrossFadeTime, false);
      // Each splash takes splashStayDiration plus two fade times: with 3 and 1, it is hidden 5
      // seconds after its fade-in starts.
      yield return new WaitForSeconds(splashStayDiration + splashCrossFadeTime);
      splashes[i].CrossFadeAlpha(0f, splashCrossFadeTime, false);
      yield return new WaitForSeconds(splashCrossFadeTime);
      splashes[i].gameObject.SetActive(false);
    }

    splashesContent.GetComponent<Graphic>().CrossFadeAlpha(0f, 0.5f, false);
    yield return new WaitForSeconds(0.5f);
    splashesContent.gameObject.SetActive(false);
  }

  public void LoadLevel(int sceneNum)
  {
    StartCoroutine(LoadMap(sceneNum));
  }

  IEnumerator LoadMap(int sceneNumber)
  {
    loadingBar.SetActive(true);

    foreach(Graphic gr in loadingBar.GetComponentsInChildren<Graphic>(true))
    {
      gr.canvasRenderer.SetAlpha(0.0f);
      gr.CrossFadeAlpha(1f, 0.5f, false);
    }

    // The scene load starts only after the half-second fade-in.
    yield return new WaitForSeconds(0.5f);

    AsyncOperation loader = SceneManager.LoadSceneAsync(sceneNumber);

    while(!loader.isDone)
    {  
      yield return null; 
    }
  }


  public void ExitGame()
  {
    Application.Quit();
  }
}
