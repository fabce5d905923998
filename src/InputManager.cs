/*
 * Moves the player from on-screen touch buttons. Each frame Update reads each touchButton's state.
 * Left and right translate the transform, flip the sprite and drive the animator's Speed. Shoot
 * fires through the fire coroutine, limited by rateShot and the static canShot. Jump sets the
 * vertical velocity only while grounded. Collision callbacks decide grounding from the contact
 * points and parent the player to ground or rope objects, so the player rides moving platforms.
 * Leaving a platform also records a position in hs.
 */
using System.Collections;
using UnityEngine;

public class InputManager : MonoBehaviour {
   
    public Animator anim;
    [SerializeField] private float playerSpeed = 5f;
    private float move;
    [SerializeField] private touchButton btnA;
    [SerializeField] private touchButton btnD;
    [SerializeField] private touchButton btnSpace;
    [SerializeField] private touchButton btnShoot;
    public static PlayerController Instance;
    public AudioSource AudioShoot;
    private float nextShot;	//Tg cho phép bắn tiếp theo
    private float rateShot=0.2f;   //tần số bắn
    public Transform shotHere;
    public Rigidbody2D bullet;
    private Rigidbody2D rb;
    bool ground;
    /// <summary>
    /// The states are compared against touchButton.CurrentState. Both PressedDown and Held count as
    /// pressed.
    /// </summary>
    public enum ButtonState : int {
        None = 0,
        PressedDown = 1,
        Released = 2,
        Held = 3
    }

    public Vector2 CurrentInput {
        get { return new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")); }
    }

    /// <summary>
    /// Left wins when both buttons are down; when neither is down, the Horizontal axis is used. The
    /// value is deltaTime×50 capped at 1, negative for left. At 0.016 s per frame it is 0.8, and
    /// from 0.02 s up it is 1.
    /// </summary>
    float HorizontalInput {
        get {
            if (btnA.CurrentState == ButtonState.Held || btnA.CurrentState== ButtonState.PressedDown) {
                float a=0;
                a -=Time.deltaTime *50;
                if(a<=-1f){
                    a=-1f;
                }
                return a;
            } else if (btnD.CurrentState == ButtonState.Held ||btnD.CurrentState== ButtonState.PressedDown) {
                float b=0;
                b +=Time.deltaTime *50;
                if(b>=1f){
                    b=1f;
                }
                return b;
            }
            return Input.GetAxis("Horizontal");
        }
    }
    /// <summary>
    /// Tracks the sign of the localScale x that flip toggles. Starting true means the sprite begins
    /// facing right.
    /// </summary>
    private bool faceRight = true;
    private float SpeedBulletx;
    /// <summary>
    /// Static, so any script can block shooting for the player.
    /// </summary>
    public static bool canShot;

    void Start() {
            rb=GetComponent<Rigidbody2D>();
        canShot=true;
    }
    private Vector3 theScale;
    public static Vector3 hs;
    void Update() {
        
        // With both direction buttons released, Speed drops to 0 so the animator leaves its run
        // state.
        if(btnA.CurrentState == ButtonState.None && btnD.CurrentState==ButtonState.None){
            move=0;
            anim.SetFloat("Speed",Mathf.Abs(move));
        }
        if (btnA.CurrentState == ButtonState.Held || btnA.CurrentState== ButtonState.PressedDown) {
            move =HorizontalInput;
            anim.SetFloat("Speed",Mathf.Abs(move));
            // Distance per frame is HorizontalInput×deltaTime×playerSpeed. For example,
            // -0.8×0.016×5 ≈ -0.064 units.
            transform.Translate(HorizontalInput * Time.deltaTime * playerSpeed,0,0); 
             
            if(move< 0 && faceRight )
            {
                 flip();
            }
                    
        } 
        if (btnD.CurrentState == ButtonState.Held ||btnD.CurrentState== ButtonState.PressedDown) {
            move =HorizontalInput;
            anim.SetFloat("Speed",Mathf.Abs(move));
            transform.Translate(HorizontalInput * Time.deltaTime * playerSpeed,0,0);  
           
            if(move> 0 && !faceRight )
           {
                 flip();
            }


        }


        if(btnShoot.CurrentState == ButtonState.Held || btnShoot.CurrentState== ButtonState.PressedDown){
            // With rateShot 0.2, holding the button fires at most five shots a second.
            if (Time.time> nextShot && canShot)
            {
                AudioShoot.Play ();
                anim.SetBool("isShot",true);
                nextShot = Time.time + rateShot;
                StartCoroutine(fire());

            }

        }

        if(btnSpace.CurrentState == ButtonState.Held || btnSpace.CurrentState== ButtonState.PressedDown){
            if (ground==true ) {
                // Cleared at once so a held jump button cannot jump again before the next landing
                // collision sets it back.
                ground=false;
                rb.velocity = new Vector2 (rb.velocity.x,11);
                anim.SetBool("isJump",true);
                  
            
            }

        }
    }
    void flip(){
        faceRight = !faceRight;
        transform.localScale=new Vector3(-transform.localScale.x,transform.localScale.y,transform.localScale.z);
        
    }
    IEnumerator fire()
    {
        
        // The bullet direction follows faceRight. The left-going bullet is rotated 180 degrees.
        // isShot resets after 0.2 s, in step with rateShot.
        if (faceRight  ) {

                SpeedBulletx=20f;
                Rigidbody2D bullet1 = Instantiate (bullet, shotHere.position, Quaternion.identity);

                bullet1.AddForce (new Vector3(SpeedBulletx,0,0), ForceMode2D.Impulse);
                yield return new WaitForSeconds(0.2f);
                anim.SetBool("isShot",false);

        }
        else {

                SpeedBulletx= -20f;
                Rigidbody2D bullet1 = Instantiate (bullet, shotHere.position, Quaternion.Euler(0,0,180));
                bullet1.AddForce (new Vector3(SpeedBulletx,0,0), ForceMode2D.Impulse);
                yield return new WaitForSeconds(0.2f);
                anim.SetBool("isShot",false);


        }
    }
    void OnCollisionEnter2D (Collision2D other)
    {
        
        if (other.gameObject.tag=="Ground") {
            
                       // Parenting makes the player move with platforms that move their own
                       // transform, such as ControllRope.
                       transform.parent =other.gameObject.transform;
			// With one contact, the player is grounded only when its pivot is at or above the
			// contact point, so hitting a side does not count. With two contacts, both points must
			// be at the same height, which is a flat surface.
			if(other.contacts.Length==1){
					if (transform.position.y >= other.contacts[0].point.y)
					{
						ground=true;

                        anim.SetBool("isJump",false);

            			
           
					}
				}            
			if(other.contacts.Length==2){
					if(other.contacts[0].point.y == other.contacts[1].point.y){
						ground=true;
						anim.SetBool("isJump",false);
					}
				}       
        }
        if (other.gameObject.tag=="rope") {
            ground=true;
             anim.SetBool("isJump",false);
            gameObject.transform.parent=other.gameObject.transform;
        }
    }
    void OnCollisionExit2D (Collision2D other)
    {
        if(other.gameObject.tag=="rope"){
            gameObject.transform.parent=null;
        }
        // Only the ground piece the player is parented to detaches it, so brushing another piece
        // while standing does not unground the player.
        if (other.gameObject.tag=="Ground" &&other.gameObject.transform==transform.parent ) {
            ground=false;
            transform.parent=null;

            // For a platform centred at x 10 with width 6 and the player at x 8, hs becomes
            // (10−3+2, 10, 0) = (9, 10, 0). Otherwise hs is the platform's own position.
            if (transform.position.x < other.transform.position.x) {
                hs= new Vector3(other.transform.position.x-(other.gameObject.GetComponent<SpriteRenderer>().size.x/2)+2f,10,0);
            }else
                hs=other.transform.position;
        }
    }
}
