/*
 * Tracks lives and saved souls, shows them on screen, spawns ghosts on a random timer and pauses
 * or resumes play through Time.timeScale. Ghost scripts change saves and lives directly, and this
 * class reads them every frame. Play starts frozen until a left click. A right click pauses, and R
 * reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class gameManagerScript : MonoBehaviour
{
    public int saves;
    public int lives = 2;
    public Text textLives;
    public Text textSaves;
    public Text score;
    public GameObject ghost;
    public float coolDown = 5;
    public GameObject menu; 
    public GameObject end;
    public GameObject pause;

    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {
        textLives.text = "Lives: " + lives.ToString();
        textSaves.text = "Saved souls: " + saves.ToString();
        if (lives < 2)
        {
            textLives.color = Color.red;
        }
        // deltaTime is scaled, so the countdown halts while paused: the first ghost comes after
        // five seconds of play, then every 2 to 6 seconds.
        coolDown -= Time.deltaTime;
        if (coolDown < 0)
        {
            coolDown = Random.Range(2f, 6f);
            SpawnGhost();
        }
        if (Input.GetMouseButtonDown(0))
        {
            menu.SetActive(false);
            pause.SetActive(false);
            Time.timeScale = 1;
        }
        if (Input.GetMouseButtonDown(1))
        {
            pause.SetActive(true);
            menu.SetActive(false);
            Time.timeScale = 0;
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
        // This runs after the input checks, so once lives drop below 1 a left click cannot resume
        // play: the same frame sets timeScale back to 0.
        if (lives < 1)
        {
            Time.timeScale = 0;
            end.SetActive(true);
            score.color = Color.red;
            score.text = saves.ToString();
        }

    }

    private void SpawnGhost() 
    {
        // Ghosts appear at a random x between -6 and 6, at the manager's own height.
        Instantiate(ghost, new Vector3(Random.Range(-6f, 6f), transform.position.y,0), Quaternion.identity);
    }
}
