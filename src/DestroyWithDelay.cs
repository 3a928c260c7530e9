using UnityEngine;

public class DestroyWithDelay : MonoBehaviour
{
    public float Delay;
    // Start is called before the first frame update
    void Start()
    {
        // Delay is in seconds; zero removes the object at the end of this frame.
        Destroy(gameObject, Delay);
    }

    
}
