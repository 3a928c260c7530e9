using UnityEngine;

public class camcntrl2 : MonoBehaviour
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
        // Follows the player on both axes, yOffset above it; depth stays fixed.
        transform.position = new Vector3(player.position.x, player.position.y + yOffset, transform.position.z);


    }

   
}
