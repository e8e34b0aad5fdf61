/*
 * UI button handlers: scene loads, quit, resuming from Player.StopObjects by restoring time scale,
 * and stepping the player sideways.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Buttons : MonoBehaviour
{
    public Player player;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartGame()
    {
        SceneManager.LoadScene("Scene1");
        // Time.timeScale is static and outlives the scene load, so it is reset here; the chain
        // also sets player.stop to 1.
        player.stop = Time.timeScale = 1;
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void MenuGame()
    {
        SceneManager.LoadScene("Menu");
    }

    public void Resume()
    {
        player.StopObjects(false);
        player.stop = Time.timeScale = 1;
    }

    public void Reset()
    {
        SceneManager.LoadScene("Scene1");
        Time.timeScale = 1;
    }

    public void leftButton()
    {
        // Translate uses local space, so with a 180 degree yaw local right points to world left.
        player.transform.Translate(Vector2.right * speed * Time.deltaTime);
        player.transform.eulerAngles = new Vector2(0, 180);
    }
     public void rightButton()
    {
        player.transform.Translate(Vector2.right * speed * Time.deltaTime);
        player.transform.eulerAngles = new Vector2(0, 0);
    }

}
