using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Handles movement, jumping, pickups, damage and the life and mana bar display for the player.
/// </summary>
public class PlayerController : MonoBehaviour
{
    [HideInInspector]
    public bool facingRight = true;

    //movement variables
    public float speed = 365f;
    /// <summary>
    /// Caps horizontal speed only; vertical speed is never limited here.
    /// </summary>
    public float maxSpeed = 5f;
    public float jumpSpeed = 800f;
    [HideInInspector]
    public bool jump = false;

    //pick up variables
    public float pickUpRespawnTime = 60f;

    //for checking if falling through ground
    public Transform groundCheck;
    public LayerMask groundLayer;
    //variables for movement
    Vector3 velocity;
    private AudioSource audioSource;
    /// <summary>
    /// Indexed 0 jump, 1 hit, 2 life pickup, 3 BigCollectible, so it needs at least four clips.
    /// </summary>
    public AudioClip[] danielSounds;
    Animator anim;
    //component objects
    bool grounded;
    Rigidbody2D rb;
    //UI elements regarding attributes
    public Image Life;
    public Image Mana;
    //natural number variables regarding attribute amounts
    public int lifeAmount;
    public int manaAmount;
    //real number variables regarding attribute update
    private float lifeUpdate;
    private float manaUpdate;
    private float manalifeUpdateRate;

    // Use this for initialization
    void Start()
    {
        //import components
        anim = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        audioSource = GetComponentInChildren<AudioSource>();
        //instantiate update time variables
        lifeUpdate = 0;
        manaUpdate = 0;

        // With 0.01 per step, an empty bar takes about 100 steps, roughly 10 s, to fill.
        manalifeUpdateRate = 0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        //observe the player
        grounded = Physics2D.Linecast(transform.position, groundCheck.position, 1 << LayerMask.NameToLayer("Ground")); //check player state, whether player is standing on a groundable surface
        ManaFill(); //visually update mana attribute after a certain delay
        LifeFill(); //visually update life attribute after a certain delay

        //Reaction to spacebar
        if (Input.GetKeyDown("space") || Input.GetKeyDown("x"))
        {
            if (grounded)
            {
                // Only sets a flag; FixedUpdate applies the force once and clears it, keeping
                // physics in the physics step.
                jump = true; //allow jumping
                audioSource.PlayOneShot(danielSounds[0]); //play jumping sound effect

            }
        }

        if (lifeAmount <= 0)
        {
            // Needs a KillScript on this object. Die reloads the level, and this repeats every
            // frame while life is 0 or less.
            GetComponent<KillScript>().Die(); //activate death script
        }
    }

    void FixedUpdate()
    {
        //if speed is equal to or under maximum
        float h = Input.GetAxis("Horizontal");
        float v = Input.GetAxis("Vertical");


        anim.SetFloat("Speed", Mathf.Abs(h));
        // A negative product means pushing against the current motion, so turning always gets
        // force. Example: h=1, vx=6 gives 6, no push; h=-1, vx=6 gives -6, push.
        if (h * rb.velocity.x < maxSpeed) //moving while below the speed threshold
        {


            rb.AddForce(Vector2.right * h * speed); //move the player

        }
        if (Mathf.Abs(rb.velocity.x) > maxSpeed) //moving while above the speed threshold
        {
            // Keeps the direction and the vertical speed. Example: vx=-7 with maxSpeed 5 becomes
            // -5.
            rb.velocity = new Vector2(Mathf.Sign(rb.velocity.x) * maxSpeed, rb.velocity.y);
        }

        // h of zero never flips, so the player keeps its last facing.
        if (h > 0 && !facingRight) //if movement is to the right
            Flip(); //face right
        else if (h < 0 && facingRight) //if movement is to the left
            Flip(); //face left

        if (v < 0) { //if pressing down
            anim.SetBool("IsCrouching", true);
        } //start crouching
        else
            anim.SetBool("IsCrouching", false); //stop crouching

        if (v > 0) { //if pressing up
            anim.SetBool("IsLookingUp", true);
        } //look up
        else
            anim.SetBool("IsLookingUp", false); //stop looking up


        //If jump state is activated
        if (jump)
        {
            // jumpSpeed is a force added for one step, not a set upward velocity.
            rb.AddForce(new Vector2(0f, jumpSpeed)); //make player jump

            jump = false; //restore jumping control to false
        }
    }

    void Flip()
    {
        facingRight = !facingRight; //store facing direction
        Vector3 theScale = transform.localScale; //initialize direction shift
        theScale.x *= -1; //multiply direction shift by -1
        transform.localScale = theScale; //set direction as being shifted
    }

    void OnTriggerEnter2D(Collider2D other) //when touching objects designated with trigger enabled image filters
    {
        if (other.gameObject.CompareTag("Mana")) //player has obtained mana boon
        {
            // Mana and Life objects need a RegenScript; its amount is added uncapped until
            // ManaFill or LifeFill clamps it.
            manaAmount += other.GetComponent<RegenScript>().healAmnt;
            // The coroutine runs on the player, so deactivating the pickup does not stop its own
            // respawn timer.
            StartCoroutine(Deact(other.gameObject));
        }

        else if (other.gameObject.CompareTag("Life")) //player has obtained life boon
        {
            lifeAmount += other.GetComponent<RegenScript>().healAmnt;
            StartCoroutine(Deact(other.gameObject));
            audioSource.PlayOneShot(danielSounds[2]);
        }

        else if (other.gameObject.CompareTag("Weapon")) //player has obtained weapon boon
        {
            // Weapons are removed for good, unlike Mana and Life, which come back.
            Destroy(other.gameObject);
        }

        else if (other.gameObject.CompareTag("Enemy")) //player has come into contact with damage inducing object
        {
            // Enemy triggers take 5 life; solid Enemy collisions take 10.
            lifeAmount -= 5;
            audioSource.PlayOneShot(danielSounds[1]);
        }

        else if (other.gameObject.CompareTag("uDunGoofed"))
        {
            GetComponent<KillScript>().Die();
        }
        else if (other.gameObject.CompareTag("BigCollectible"))
        {
            audioSource.PlayOneShot(danielSounds[3]);
        }

    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Enemy")) //player has come into contact with damage inducing object
        {
            audioSource.PlayOneShot(danielSounds[1]);
            lifeAmount -= 10;
        }

    }
    void LifeFill() //UI life attribute update
    {
        // Runs at most once per 0.1 s and moves the bar by 0.01 toward the target, so big changes
        // animate gradually.
        if (Time.time - lifeUpdate > manalifeUpdateRate)
        {

            // Clamping happens only inside this timed step, so lifeAmount can sit outside 0–100
            // briefly.
            if (lifeAmount > 100) //player life cannot exceed 100%
                lifeAmount = 100;
            if (lifeAmount < 0) //player life cannot fall below 0%
                lifeAmount = 0;

            lifeUpdate = Time.time; //renew update timer
            float newLife = lifeAmount / 100f; //instantiate new life filter amount
            if (newLife > Life.fillAmount) //if the altered life amount is higher than the current filter amount
            {
                Life.fillAmount += 1 / 100f; //add 0.01f to the filter
            }
            else if (newLife < Life.fillAmount) //if the altered life amount is lower than the current filter amount
            {
                Life.fillAmount -= 1 / 100f; //subtract 0.01f from the filter
            }
        }
    }

    /// <summary>
    /// Same stepping and clamping as LifeFill, applied to mana.
    /// </summary>
    void ManaFill() //UI mana attribute update
    {
        if (Time.time - manaUpdate > manalifeUpdateRate)
        {
            if (manaAmount > 100) //player mana cannot exceed 100%
                manaAmount = 100;
            if (manaAmount < 0) //player mana cannot fall below 0%
                manaAmount = 0;

            manaUpdate = Time.time; //renew update timer
            float newMana = manaAmount / 100f; //instantiate new mana filter amount
            if (newMana > Mana.fillAmount) //if the altered mana amount is higher than the current filter amount
            {
                Mana.fillAmount += 1 / 100f; //add 0.01f to the filter
            }
            else if (newMana < Mana.fillAmount) //if the altered mana amount is lower than the current filter amount
            {
                Mana.fillAmount -= 1 / 100f; //subtract 0.01f from the filter
            }
        }
    }

    IEnumerator Deact(GameObject obj) //deactivate collectibles temporarily until they respawn
    {
        obj.SetActive(false); //make boon inactive
        // Default is 60 s before the pickup reappears.
        yield return new WaitForSeconds(pickUpRespawnTime); //the amount of time the boon will be inactive
        obj.SetActive(true); //make boon active again
    }
}
