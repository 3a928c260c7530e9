using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    public int LeveLId;
    public GameObject xLock;
    public bool Locked = true;
    // Start is called before the first frame update
    void Start()
    {
     // A missing key is created as 0, so on first run only level 0 is unlocked.
     if (PlayerPrefs.HasKey("ulevels")){ }
      
        else
        {
            PlayerPrefs.SetInt("ulevels", 0);

            PlayerPrefs.Save();

        }
  
        // Levels with an id up to the stored unlock count are opened.
        if (LeveLId <= PlayerPrefs.GetInt("ulevels"))
        {
            xLock.SetActive(false);

            Locked = false;

            GetComponent<Button>().enabled = true;
          
        }





    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
