using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public float speed = 5f;
    private Rigidbody2D rb;
    private Vector3 target;
    private Vector3 dir;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        NewTarget();
    }

    // Update is called once per frame
    void Update()
    {
        // Re-targets once within 1 unit, so the spirit keeps wandering instead of circling a
        // reached point.
        if ((target - transform.position).magnitude < 1f) {
            NewTarget();
        }
        dir = (target - transform.position).normalized;
        rb.AddForce(dir * speed * Time.deltaTime, ForceMode2D.Impulse);
    }

    private void NewTarget() {
        // Targets stay in x -8..8 and y 6..18, keeping spirits in that band.
        target = new Vector3(Random.Range(-8f, 8f), Random.Range(6f, 18f), 0);
    }
}
