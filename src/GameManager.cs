/*
 * Runs a gameplay scene: on start it reads the saved "level" key, activates the matching entry of
 * Levels and sets completebool, and its public methods serve the pause, complete and failed
 * panels. Restart and OnNext both reload the GameplayComplete scene, so the saved level index
 * decides what the reloaded scene shows. OnNext first advances that index and may raise the unlock
 * count "ulevels" that the level menu reads.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
  public GameObject pausepanel,   completepanel, failedpanel, gameovertext;
    public int Check;
    public GameObject[] Levels;

    public bool  completebool;



    void Start()
    {
        // Time.timeScale carries over between scene loads, so without this reset a reload after
        // Pause would start frozen.
        Time.timeScale = 1f;

        Check = PlayerPrefs.GetInt("level");
        // The saved level is used directly as an index into Levels, e.g. level 3 activates
        // Levels[3].
        Levels[PlayerPrefs.GetInt("level")].SetActive(true);
        switch (PlayerPrefs.GetInt("level"))
        {
            case 0:
                

                completebool = false;

           
                break;

            case 1:
         

                completebool = false;
                break;
            case 2:
          

               
                completebool = false;

           
                break;
            case 3:
            
                completebool = false;
                break;
                case 4:
              
                completebool = false;

             
                break;
                case 5:
               

                completebool = false;
                break;
                case 6:
              

                completebool = false;
                break;
            case 7:
             

                completebool = false;
                break;

           case 8:
             

                completebool = false;
                break;


            case 9:
               

                // Only level index 9 sets completebool to true; every other listed index sets it
                // false.
                completebool = true;
                break;

        }



    }
    void Update()
    {
     


    }

  
    public void Home()
    {
        UnityAdsHelper.ShowAd();

        SceneManager.LoadScene("Menu");
    }

    public void Restart()
    {
       AdmobScript.instance.showInterstitial();

       
        // Reloads without changing the saved level, so the same level starts again.
        SceneManager.LoadScene("GameplayComplete");
    }


    public void OnNext()
    {

        AdmobScript.instance.showInterstitial();

        
      
        PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level") + 1);

       

        // The unlock count grows only if the new level is one past it, e.g. ulevels 2 and
        // level 3 gives ulevels 3.
        if ((PlayerPrefs.GetInt("level") == (PlayerPrefs.GetInt("ulevels") + 1)))

        {
            PlayerPrefs.SetInt("ulevels", PlayerPrefs.GetInt("ulevels") + 1);



        }

        SceneManager.LoadScene("GameplayComplete");


        


    }



    public void Pause()
    {
        AdmobScript.instance.showInterstitial();

        // A zero timeScale halts physics and scaled time until Resume sets it back to 1.
        Time.timeScale = 0;
        pausepanel.SetActive(true);

    }
    public void Resume()
    {
        Time.timeScale = 1;
        pausepanel.SetActive(false);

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
