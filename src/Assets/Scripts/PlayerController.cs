/*
 * Moves the 2D player from keyboard input or, when mobile is set, from values pushed by
 * MoveButton, JumpButton and AttackButton. Each FixedUpdate checks the ground linecast, sets
 * horizontal velocity, flips facing by the sign of the input, jumps only when grounded and updates
 * the animator. The EnemyDamager object is active only while the animator plays Attack or
 * JumpAttack. Touching objects tagged MoveingPlatform parents the player to them so it rides
 * along.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))] 
public class PlayerController : MonoBehaviour {

    /// <summary>
    /// The first controller to wake is kept; later ones leave it unchanged.
    /// </summary>
    public static PlayerController instance;
    [SerializeField]
    private Rigidbody2D myBody;
    [SerializeField]
    private Animator anim;

    [SerializeField]
    private GameObject downCollider;

    [Header("Player Controller Varibles")]
    public float runSpeed;
    public float airSpeed;
    public float jumpPower;
    public GameObject EnemyDamager;

    [SerializeField] 
    private bool facingRight = true;



    [SerializeField] private LayerMask groundMask;
    public Transform groundChecker;

    public bool isGround;
    private bool isAttack;
    private bool jump;

    private float moveInput;
    public bool mobile;
    AudioSource mySound;
    public AudioClip jumpSound;
    public AudioClip Sorw;

    public bool CO;
    void Awake()
    {
        MakeInstance();
    }
    void MakeInstance()
    {
        if(instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start () {
        mySound = GetComponent<AudioSource>();
        CO = false;
    }
    void FixedUpdate()
    {
        if (anim.GetCurrentAnimatorStateInfo (0).IsName ("Attack") || anim.GetCurrentAnimatorStateInfo(0).IsName("JumpAttack"))
        {
            EnemyDamager.SetActive(true);
        }
        else
        {
            EnemyDamager.SetActive(false);
        }
        // Grounded when the line from downCollider to groundChecker crosses any collider on the
        // groundMask layers.
        isGround = Physics2D.Linecast(downCollider.transform.position, groundChecker.position, groundMask);
        Debug.DrawLine(downCollider.transform.position, groundChecker.position, isGround ? Color.green : Color.red);

        // In mobile mode these fields keep whatever the button methods last set.
        if (!mobile)
        {
            moveInput = Input.GetAxis("Horizontal");
            isAttack = Input.GetKey("c");
            jump = Input.GetButton("Jump");
        }

        PlayerMove(moveInput);

        if (moveInput > 0 && !facingRight)
        {
            PlayerFlip();
        }
        else if (moveInput < 0 && facingRight)
        {
            PlayerFlip();
        }

        if (jump && isGround)
        {
            Jump();
        }

        anim.SetBool("IsGround",isGround);
        anim.SetFloat("Speed", Mathf.Abs(moveInput));
        // The attack flag is cleared once the animator has it, so a mobile press lasts one step;
        // keyboard input is read again on the next step anyway.
        if (isAttack)
        {
            anim.SetBool("IsAttack", isAttack);
            isAttack = false;
        }
        else
        {
            anim.SetBool("IsAttack", isAttack);
        }

        // Collision callbacks run after FixedUpdate, so a CO value set by OnCollisionStay2D is
        // read on the next step and then cleared. The player stays parented only while contact
        // continues on every step.
        if(!CO)
        {
            transform.parent = null;
        }
        CO = false;
    }

    public void PlayerMove(float horizontal)
    {

        Vector3 move = myBody.velocity;

        if (isGround)
        {
            // An input of 0.5 with runSpeed 8 gives 4 units per second; vertical velocity is kept.
            move.x = horizontal * runSpeed;
        }
        else
        {
            move.x = horizontal * airSpeed;
        }

        if (!isAttack)
        {
            myBody.velocity = move;
        }
        else
        {
            // Attacking stops horizontal motion but leaves falling or jumping as they are.
            myBody.velocity = new Vector2(0, myBody.velocity.y);
        }

    }

    void PlayerFlip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        // Negating the x scale mirrors the sprite and every child transform together.
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    public void Jump()
    {
        // The jump sound plays only when the source is silent, so clips never overlap.
        if(jumpSound != null && !mySound.isPlaying)
        {
            mySound.PlayOneShot(jumpSound);
        }
        // Adds to the current vertical velocity rather than setting it.
        myBody.velocity += jumpPower * Vector2.up ;
    }


    void OnCollisionStay2D(Collision2D other)
    {
        if (other.transform.tag == "MoveingPlatform")
        {
            CO = true;
            transform.parent = other.transform;
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.transform.tag == "MoveingPlatform")
        {
            // Leaving the platform unparents the player at once instead of waiting for the CO
            // check in FixedUpdate.
            transform.parent = null;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "MoveingPlatform")
        {
            // Entering a trigger tagged MoveingPlatform also unparents the player.
            transform.parent = null;
        }
    }

    public void AttackButton(bool atck)
    {
        isAttack = atck;
    }

    public void JumpButton(bool jp)
    {
        jump = jp;
    }

    public void MoveButton(float mv)
    {
        moveInput = mv;
    }

    public void SorwSound()
    {
        if (Sorw != null && !mySound.isPlaying)
        {
            mySound.PlayOneShot(Sorw);
        }
    }
}
