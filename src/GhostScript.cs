/*
 * Ghosts drift upward under a small impulse every frame until one touches a "duty"-tagged trigger,
 * after which it is pulled toward that object. Touching "heaven" adds a save to the game manager,
 * which is looked up by name in Start, and lets the ghost fade out; touching "evil" leaves a rip
 * object behind, costs a life and removes the ghost. Following can begin only once per ghost.
 */
using UnityEngine;

public class GhostScript : MonoBehaviour
{
    public Animator GhostAnim;
    public float speed;
    private Rigidbody2D rb;
    private Transform target;
    public bool following;
    private Vector2 dir;
    public AudioSource war;
    public AudioSource heaven;
    public AudioSource yeey;
    public GameObject rip;
    private gameManagerScript GMS;
    private bool cantFollowAnymore = false;

    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("ghost created");
        rb = GetComponent<Rigidbody2D>();
        war.Play();
        GMS = GameObject.Find("GameManager").GetComponent<gameManagerScript>();
    }

    // Update is called once per frame
    void Update()
    {
        if (following == false)
        {
            dir = Vector2.up; 
        }
        else
        {
            dir = target.position - transform.position;
            // Speed becomes the squared distance, so the pull is strongest far away and fades near
            // the target: 3 units gives 9, 0.5 gives 0.25.
            speed = dir.magnitude * dir.magnitude;
        }
        rb.AddForce(dir.normalized * speed * Time.deltaTime, ForceMode2D.Impulse);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // cantFollowAnymore stays true after heaven releases the ghost, so a later duty contact
        // cannot recapture it.
        if (collision.tag == "duty" && cantFollowAnymore == false) 
        {
            GhostAnim.Play("GhostBlackAnim");
            following = true;
            target = collision.transform;
            yeey.Play();
            cantFollowAnymore = true;
        }
        if (collision.tag == "heaven")
        {
            GMS.saves ++;
            heaven.Play();
            GhostAnim.Play("GrostWhiteAnim");
            following = false;
            target = null;
            // Removing the collider stops further trigger events during the five-second delay, so
            // one ghost cannot score twice or also lose a life.
            Destroy(GetComponent<Collider2D>());
            Destroy(this.gameObject, 5);
        }
        if (collision.tag == "evil")
        {
            GameObject clone;
            clone = Instantiate(rip, transform.position, Quaternion.identity);
            clone.transform.parent = null;
            GMS.lives --;
            // The rip clone outlives the ghost, which is gone after 0.1 seconds.
            Destroy(clone, 5);
            Destroy(this.gameObject, 0.1f);
        }
    }
}
