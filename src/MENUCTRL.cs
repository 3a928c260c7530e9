/*
 * Handles the menu screen: Start calls AdmobScript.BannerTC, LoadScene switches to a scene named
 * by the caller, the help panel opens after an interstitial and OnMenu closes it, and RateUs and
 * MoreGames open fixed store links.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class MENUCTRL : MonoBehaviour
{
    public GameObject helpinfo;
    // Start is called before the first frame update
    void Start()
    {
        AdmobScript.BannerTC();
    }

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }


    public void OnHelp()
    {
        AdmobScript.instance.showInterstitial();
       
        helpinfo.SetActive(true);
    }
    public void OnMenu()
    {
        helpinfo.SetActive(false);
    }

    public void RateUs()
    {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.platformgame");
    }

    public void MoreGames()
    {

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }



}
