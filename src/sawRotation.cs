using UnityEngine;

public class sawRotation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // 100 degrees per second whatever the frame rate; stops while time scale is 0.
        transform.Rotate(0, 0, Time.deltaTime * 100);
    }
}
