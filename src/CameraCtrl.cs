using UnityEngine;

public class CameraCtrl : MonoBehaviour
{
    public Transform player;
    public float yOffset;
    public float ab;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the player horizontally only; the camera's height and depth stay fixed.
        transform.position = new Vector3(player.position.x, transform.position.y, transform.position.z);


    }

 
}
