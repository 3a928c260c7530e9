/*
 * Drives the player: each frame it turns arrow keys, Space or the public walk, jump and fire
 * methods into a horizontal speed, applies it to the Rigidbody2D, mirrors the sprite and sets the
 * Animator's State integer. A grounded jump schedules EnableDoubleJump after a delay, and touching
 * a Ground or Crate collider resets the jump flags. Saw tags and finish tags hide the player and
 * open the GameManager's failed or complete panel. The static coin count is shared with bullets
 * and redrawn as text every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerManager1 : MonoBehaviour
{
    public GameManager m;
    public float speedX;
    public float jumpspeedY, jump2speedY;
    public float DelayBeforeDoubleJump;

    public Text cointext;
    private bool facingRight;
    private bool jumping, isGrounded, canDoubleJump;

    public GameObject LeftBullet, RightBullet, FireSound;

    public AudioClip thaa;


    private float speed;

    
    private Transform FirePos;

    private Animator anim;

    private Rigidbody2D rb;





    public GameObject JumpSound, CoinSound;

    public AudioClip yahuu, chin;

    public static int coins;


    void Start()
    {
        // Replaces any inspector value with the first GameManager in the scene; the collision
        // handlers reach its panels through it.
        m = FindObjectOfType<GameManager>();
        // coins is static and outlives scene reloads, so zeroing it here starts each level from 0.
        coins = 0;

        anim = GetComponent<Animator>();

        rb = GetComponent<Rigidbody2D>();

        facingRight = true;

        // FirePos must be a direct child with that name; since flip mirrors the parent's scale,
        // the spawn point swaps sides with the sprite.
        FirePos = transform.Find("FirePos");


    }


    void Update()
    {
        cointext.text = coins + " Coins";



        // flip and MovePlayer use the speed left by the previous frame's input, because the key
        // checks run after them, so a press takes effect one frame later.
        flip();
        MovePlayer(speed);

        // Runs after MovePlayer, so while jumping its State value replaces the walking or idle
        // one.
        HandleJumpAndFall();

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            speed = -speedX;
        }

        // Releasing either arrow zeroes speed, even if the other arrow is still held.
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            speed = 0;
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            speed = speedX;
        }

        if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            speed = 0;
        }

        // A grounded press passes the first check; jump clears isGrounded while canDoubleJump is
        // still false from landing, so the second check cannot fire in the same frame. In the air
        // only the second check can pass.
        if (Input.GetKeyDown(KeyCode.UpArrow) && isGrounded == true)
        {
            jump();
        }
        if (Input.GetKeyDown(KeyCode.UpArrow) && canDoubleJump == true)
        {
            jump();
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            Fire();

        }

    }

    void MovePlayer(float playerSpeed)
    {
        // State 2 while moving and 0 while still, but only when not jumping; the vertical velocity
        // is kept, so gravity and jump forces are not disturbed.
        if (playerSpeed < 0 && !jumping || playerSpeed > 0 && !jumping)
        {
            anim.SetInteger("State", 2);
        }
        if (playerSpeed == 0 && !jumping)
        {
            anim.SetInteger("State", 0);

        }
        rb.velocity = new Vector3(speed, rb.velocity.y, 0);
    }

    void HandleJumpAndFall()
    {
        if (jumping)
        {
            if (rb.velocity.y > 0)
            {
                anim.SetInteger("State", 3);
            }
            else
            {
                anim.SetInteger("State", 1);
            }
        }
    }



    void flip()
    {
        // Flips only when the direction opposes facingRight, so speed 0 keeps the last facing;
        // negating localScale.x turns 1 into -1 and mirrors the sprite with its children.
        if (speed > 0 && !facingRight || speed < 0 && facingRight)
        {
            facingRight = !facingRight;

            Vector3 temp = transform.localScale;

            temp.x *= -1;

            transform.localScale = temp;


        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Each ring adds 10 coins and is destroyed, so it counts only once.
        if (other.gameObject.tag == "Ring")
        {
            CoinSound.GetComponent<AudioSource>().PlayOneShot(chin);
            Destroy(other.gameObject);
            coins += 10;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            isGrounded = true;
            canDoubleJump = false;
            // Cancelling the pending EnableDoubleJump stops a timer started by a short hop from
            // granting a double jump after landing.
            CancelInvoke("EnableDoubleJump");
            jumping = false;
            anim.SetInteger("State", 0);
        }

        // Landing on a crate resets the jump state exactly as the ground does.
        if (other.gameObject.tag == "Crate")
        {
            isGrounded = true;
            canDoubleJump = false;
            CancelInvoke("EnableDoubleJump");
            jumping = false;
            anim.SetInteger("State", 0);
        }


        // Each saw tag ends the run the same way: an interstitial, the game over text and failed
        // panel, and the player deactivated, which stops its Update and further collisions.
        if (other.gameObject.tag == "Saw")
        {
            AdmobScript.instance.showInterstitial();


            m.gameovertext.SetActive(true);

            gameObject.SetActive(false);

            m.failedpanel.SetActive(true);


      


        }
        if (other.gameObject.tag == "Saw2")
        {

            AdmobScript.instance.showInterstitial();

            m.gameovertext.SetActive(true);

            gameObject.SetActive(false);

            m.failedpanel.SetActive(true);



        }
        if (other.gameObject.tag == "Saw3")
        {

            AdmobScript.instance.showInterstitial();

            m.gameovertext.SetActive(true);

            gameObject.SetActive(false);

            m.failedpanel.SetActive(true);

        }
        if (other.gameObject.tag == "Saw4")
        {

            AdmobScript.instance.showInterstitial();

            m.gameovertext.SetActive(true);

            gameObject.SetActive(false);

            m.failedpanel.SetActive(true);

        }

        // Each finish tag hides the player and shows the complete panel, from which
        // GameManager.OnNext advances the saved level.
        if (other.gameObject.tag == "Finish")
        {

            AdmobScript.instance.showInterstitial();
            gameObject.SetActive(false);
            m.completepanel.SetActive(true);
        }
        if (other.gameObject.tag == "Finish_Level2")
        {


            AdmobScript.instance.showInterstitial();
            gameObject.SetActive(false);
            m.completepanel.SetActive(true);
        }
        if (other.gameObject.tag == "Finish_Level3")
        {

            AdmobScript.instance.showInterstitial();
            gameObject.SetActive(false);
            m.completepanel.SetActive(true);
        }

        if (other.gameObject.tag == "Finish_Level4")
        {

            AdmobScript.instance.showInterstitial();
            gameObject.SetActive(false);
            m.completepanel.SetActive(true);
        }


    }






    // mobile bit

    public void walkLeft()
    {
        speed = -speedX;
    }
    public void walkRight()
    {
        speed = speedX;

    }
    public void StopMoving()
    {
        speed = 0;

    }
    public void jump()
    {
        if (isGrounded == true)
        {
            jumping = true;
            isGrounded = false;
            // The force's x part reuses the current horizontal velocity and its y part is
            // jumpspeedY; it is added once, on top of the body's current velocity.
            rb.AddForce(new Vector2(rb.velocity.x, jumpspeedY));
            anim.SetInteger("State", 3);
            // The double jump becomes available only DelayBeforeDoubleJump seconds after this
            // jump, and a landing before then cancels it.
            Invoke("EnableDoubleJump", DelayBeforeDoubleJump);
            JumpSound.GetComponent<AudioSource>().PlayOneShot(yahuu);
        }
        // canDoubleJump is never true while grounded, so one call performs at most one of the two
        // jumps.
        if (canDoubleJump == true)
        {
            canDoubleJump = false;
            rb.AddForce(new Vector2(rb.velocity.x, jump2speedY));
            anim.SetInteger("State", 3);
            JumpSound.GetComponent<AudioSource>().PlayOneShot(yahuu);
        }
    }

    public void EnableDoubleJump()
    {
        canDoubleJump = true;
    }


    public void Fire()
    {
        if (facingRight == true)
        {

          
            {
                // The bullet's direction comes from which prefab is spawned, through its
                // BulletCtrl speed; it gets no rotation.
                Instantiate(RightBullet, FirePos.position, Quaternion.identity);

                FireSound.GetComponent<AudioSource>().PlayOneShot(thaa);
            }
        }
        if (facingRight == false)
        {

        
            {
                Instantiate(LeftBullet, FirePos.position, Quaternion.identity);

                FireSound.GetComponent<AudioSource>().PlayOneShot(thaa);
            }
        }


    }

    /// <summary>
    /// Shows a Unity Ads ad before loading the Menu scene.
    /// </summary>
    public void Tomenu()
    {

        UnityAdsHelper.ShowAd();

        SceneManager.LoadScene("Menu");
    }
}
