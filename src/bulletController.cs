using UnityEngine;

public class bulletController : MonoBehaviour
{
    Rigidbody2D rb;
    public GameObject bum;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        //Get the velocity's value in x and y.
        Vector2 v = rb.velocity;
        //Calculates the appropriate angle rotation.
        float angle = Mathf.Atan2(v.y, v.x) * Mathf.Rad2Deg;
        //Give the rotation value in the angle variable to the bullet.
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    /// <summary>
    /// Player, player shot or ground each spawn the bum effect unrotated at the bullet's spot, then
    /// remove the bullet.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player"){
            Instantiate(bum, transform.position, Quaternion.Euler(0f , 0f, 0f));
            Destroy(this.gameObject);
        }
        if(other.gameObject.tag == "bulletP"){
            Instantiate(bum, transform.position, Quaternion.Euler(0f , 0f, 0f));
            Destroy(this.gameObject);
        }
        if(other.gameObject.tag == "Ground"){
            Instantiate(bum, transform.position, Quaternion.Euler(0f , 0f, 0f));
            Destroy(this.gameObject);
        }
    }

}
