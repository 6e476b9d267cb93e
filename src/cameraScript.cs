using UnityEngine;

public class cameraScript : MonoBehaviour
{
    public Transform target;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float distance = target.position.y - transform.position.y;
        // The step grows with the vertical gap, so the camera catches up fast when far away and
        // settles gently when close; x stays 0 and z stays -10.
        transform.position = Vector3.Lerp(transform.position, new Vector3(0,target.position.y,-10), Time.deltaTime * speed * Mathf.Abs(distance));
    }
}
