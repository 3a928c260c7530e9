using UnityEngine;

/// <summary>
/// Moves the bullet at a fixed speed and removes it on saws and crates.
/// </summary>
public class BulletCtrl : MonoBehaviour
{
    public Vector2 speed;
    public Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
     
      rb = GetComponent<Rigidbody2D>();

        rb.velocity = speed;
    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame so gravity and hits do not change the bullet's course.
        rb.velocity= speed;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Saw"))
        {
            Debug.Log("Working");
            Destroy(gameObject);
        }
        if (other.gameObject.CompareTag("Crate"))
        {
            // A crate shot adds one coin; a ring pickup adds ten.
            PlayerManager1.coins++;
            Destroy(other.gameObject);
            Destroy(gameObject);
        }
    }



}
