using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public AudioClip Click;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void LevelToLoad(int Lvl)
    {
playClickSound();
        // GameManager.Start reads this key to choose which level object to enable.
        PlayerPrefs.SetInt("level", Lvl);

        SceneManager.LoadScene("GameplayComplete");
    }
    public void back()
    {
        playClickSound();
        UnityAdsHelper.ShowAd();
        SceneManager.LoadScene("Menu");
    }
    void playClickSound()
    {
        // Needs an AudioSource on this same object.
        gameObject.GetComponent<AudioSource>().PlayOneShot(Click);

    }
}
