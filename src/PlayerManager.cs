/*
 * Maps the W, R and J keys to the Animator's State integer values 1, 2 and 3, each set on press
 * and cleared on release.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    Animator anim;

    // Start is called before the first frame update
    void Start()
    {

        anim = GetComponent<Animator>();

    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.W))
        {

            anim.SetInteger("State", 1);
        }
        // Each key's release sets State back to 0, even if another mapped key is still held.
        if (Input.GetKeyUp(KeyCode.W))
        {

            anim.SetInteger("State", 0);

        }

        if (Input.GetKeyDown(KeyCode.R))
        {

            anim.SetInteger("State", 2);
        }
        if (Input.GetKeyUp(KeyCode.R))
        {

            anim.SetInteger("State", 0);

        }

        if (Input.GetKeyDown(KeyCode.J))
        {

            anim.SetInteger("State", 3);
        }
        if (Input.GetKeyUp(KeyCode.J))
        {

            anim.SetInteger("State", 0);

        }

    }


    

}
