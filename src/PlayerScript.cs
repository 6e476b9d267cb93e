using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public float speed = 5f;
    private Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        float horizontal = Input.GetAxis("Horizontal");
        float vertical = Input.GetAxis("Vertical");

        // Normalizing gives diagonal input the same push as straight input; with no input the
        // vector stays zero.
        Vector2 moveDir = new Vector2(horizontal, vertical).normalized;

        // Scaling by deltaTime keeps the impulse per second the same at any frame rate.
        rb.AddForce(moveDir * speed * Time.deltaTime, ForceMode2D.Impulse);
    }
}
