/*
 * Shows the splash screen once per run before the main menu. The static flag keeps later scene
 * loads from showing it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class splash : MonoBehaviour
{
    public GameObject SplashScreen;

    public static bool IsSplashShowed = false;

    public InputManager InputManager;
    public GameObject Menu;
    public float ShowTime = 2f;


    // Start is called before the first frame update
    void Start()
    {
        if (!IsSplashShowed && SplashScreen != null)
        {
            StartCoroutine(ShowSplash());
        }
       
    }

    public IEnumerator ShowSplash()
    {
        // The menu mode is switched on with the menu hidden. The flag is set before the wait, so a
        // restart during the wait does not repeat the splash. After ShowTime seconds (2 by
        // default) the menu and splash swap.
        InputManager.ActivateMenu();
        Menu.SetActive(false);
        
        SplashScreen.SetActive(true);
        IsSplashShowed = true;
        yield return new WaitForSeconds(ShowTime);
        Menu.SetActive(true);
        SplashScreen.SetActive(false);
    }
}
