using UnityEngine;

/// <summary>
/// Static fields keep their values across scene loads, but not between launches.
/// </summary>
public class appcontroller : MonoBehaviour
{
    public static int selectedcar = 1;

    public static int selectedlevel = 1;

    public static int ULockedLevels = 1;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
