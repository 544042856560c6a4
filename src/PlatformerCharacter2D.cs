using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof (PadController))]

public class PlatformerCharacter2D : MonoBehaviour
{
	public static float maxSpeed = 7f;   		//velocidad horizontal maxima del tio
	public GameObject dashEffect;
	public GameObject dashEffect2;
	public AudioClip DashClip;
	public static bool isDashing;
    [SerializeField] private bool airControl;                                   // whether or not a player can steer while jumping;								

    [SerializeField] private LayerMask whatIsGround;                            // suelo

    private Transform groundCheck;                                              // collider
    private bool grounded;                                                      // Whether or not the player is grounded.
    private Transform ceilingCheck;                                             // collider techo
    private Animator anim;                                                      // Reference to the player's animator component.
    private bool facingRight = true;                                            // For determining which way the player is currently facing.
    public float boostspeed = 1;
	private bool doubleJump= false;
	private int counterDash = 0;
	public float DashClipVolumen = 1f;

    [SerializeField] private float jumpForce = 400f;                            // El salto se dado por una fuerza vertical aplicada al jugador cuando pulsas ese boton.
    [SerializeField][Range(0f, 1f)] private float crouchSpeed = .36f;           // Velocidad de agacharse en Porcentaje
    private float groundedRadius = .2f;			                                // El radio del collider del suelo
    private float ceilingRadius = .01f;						                    // El radio del collider del techo
	private bool canBoost = true;
	private float boostCooldown = 1f;


	void Start(){

		NotificationCenter.DefaultCenter().AddObserver(this, "DashIzquierda");
        NotificationCenter.DefaultCenter().AddObserver(this, "DashDerecha");
        NotificationCenter.DefaultCenter().AddObserver(this, "EfectoDash");
		
	}
	


    private void Awake()
    {
	    // Clears the tap count every half second, so both taps of a double tap must land before
	    // the next reset.
	    InvokeRepeating("ResetCounterDash", 0, 0.5f);
		// Static, so it is shared by all instances and keeps its value; it is restored to 7 here.
		maxSpeed = 7;
        // Setting up references.
        groundCheck = transform.Find("GroundCheck");
        ceilingCheck = transform.Find("CeilingCheck");
        anim = GetComponent<Animator>();
    }

	
    private void FixedUpdate()
    {
        // The player is grounded if a circle=x radio cast to the groundcheck position hits anything designated as ground
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundedRadius, whatIsGround);
        anim.SetBool("Ground", grounded);

        // Set the vertical animation
        anim.SetFloat("vSpeed", rigidbody2D.velocity.y);

		if(grounded)
		{
			// Landing restores the single air jump.
			doubleJump= false;
		}

    }
	private void ResetCounterDash()
	{
		counterDash = 0;
		
	}

	/// <summary>
	/// Same counting as a left key press in Update: a repeat tap reaches -2, which arms a dash.
	/// </summary>
	void DashIzquierda(Notification notificacion)
	{		
		if(counterDash <= -1)
		{
			counterDash = -2;
		}
		else{
			counterDash = -1;
		}
	}
	
	/// <summary>
	/// Mirror of DashIzquierda: a repeat right tap reaches 2.
	/// </summary>
	void DashDerecha (Notification notificacion)
	{
		if(counterDash >= 1)
		{
			counterDash = 2;
		}else{
			counterDash = 1;
		}
		
		
	}

	void Update()
    {
        if (Input.GetButtonDown("Left"))
		{
			if(counterDash <= -1)
			{
				counterDash = -2;
			}
			else
			{
				counterDash = -1;
			}
		}
		if (Input.GetButtonDown("Right"))
		{
			if(counterDash >= 1)
			{
				counterDash = 2;
			}
			else
			{
				counterDash = 1;
			}
		}



		
		// doubleDash
		if(grounded && canBoost)
		{
            // Dashes start only on the ground. canBoost stays false through the dash and cooldown,
            // so the leftover 2 or -2 count cannot retrigger it.
            if (counterDash >= 2 || counterDash <= -2)
			{	
				StartCoroutine(Boost(0.2f));
			}
		}

	}

	void EfectoDash(Notification notificacion)
	{
		AudioSource.PlayClipAtPoint(DashClip, Camera.main.transform.position,DashClipVolumen);
	}


	/// <summary>
	/// Doubles speed for boostDur seconds, spawning effects and posting the dash sound each frame,
	/// then waits boostCooldown. With 0.2 and 1, the next dash is possible about 1.2 s later.
	/// </summary>
	private IEnumerator Boost(float boostDur)
	{
		boostspeed = 2;
		float time = 0;
		canBoost = false;
		while(boostDur > time)
		{
			isDashing = true;
			NotificationCenter.DefaultCenter().PostNotification(this, "EfectoDash");
			UnityEngine.Object effect = Instantiate(dashEffect, transform.position, transform.rotation);
			UnityEngine.Object effect2 = Instantiate(dashEffect2, transform.position, transform.rotation);
			Destroy(effect, 3f);
			Destroy(effect2, 3f);
			time += Time.deltaTime;
			yield return 0;
		}
		isDashing = false;
		boostspeed =1;
		yield return new WaitForSeconds(boostCooldown);
		canBoost = true;

	}

    /// <summary>
    /// Horizontal velocity is move*maxSpeed*boostspeed: full input gives 7, crouched 7*0.36 = 2.52,
    /// dashing 14. Jumps when grounded or while the one air jump is unused.
    /// </summary>
    public void Move(float move, bool crouch, bool jump)
    {
        // If crouching, check to see if the character can stand up
        if (!crouch && anim.GetBool("Crouch"))
        {
            // If the character has a ceiling preventing them from standing up, keep them crouching
            if (Physics2D.OverlapCircle(ceilingCheck.position, ceilingRadius, whatIsGround))
            {
                // Stay crouched while the ceiling check overlaps ground, so the character is not
                // stood up into a ceiling.
                crouch = true;
            }
        }

        // Set whether or not the character is crouching in the animator
        anim.SetBool("Crouch", crouch);

        //only control the player if grounded or airControl is turned on
        if (grounded || airControl)
        {
            // Reduce the speed if crouching by the crouchSpeed multiplier
            move = (crouch ? move*crouchSpeed : move);

            // The Speed animator parameter is set to the absolute value of the horizontal input.
            anim.SetFloat("Speed", Mathf.Abs(move));

            // Move the character
            rigidbody2D.velocity = new Vector2(move*(maxSpeed*boostspeed), rigidbody2D.velocity.y);

            // If the input is moving the player right and the player is facing left...
            if (move > 0 && !facingRight)
            {
                // ... flip the player.
                Flip();
            } 
            // Otherwise if the input is moving the player left and the player is facing right...
            if (move < 0 && facingRight)
            {
                // ... flip the player.
                Flip();
            }
        }

        // If the player should jump...
        if(grounded||!doubleJump)
        {
            
        if (jump)
        {
            // Add a vertical force to the player.
            anim.SetBool("Ground", false);
            // Vertical velocity is zeroed first so an air jump gets the same lift whether the
            // character is rising or falling.
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
            rigidbody2D.AddForce(new Vector2(0f, jumpForce));
            // A jump started in the air uses up the air jump until landing.
            if(!grounded){
				doubleJump = true;
			}
		}
    }
    }

    private void Flip()
    {
        // Switch the way the player is labelled as facing.
        facingRight = !facingRight;

        // Multiply the player's x local scale by -1.
        Vector3 theScale = transform.localScale;
        // Negating x scale mirrors the sprite and child transforms, including the ground and
        // ceiling checks.
        theScale.x *= -1;
        transform.localScale = theScale;
    }
}
