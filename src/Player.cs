/*
 * Drives the player from keyboard axes, jump input or on-screen buttons, and owns the pause and
 * game-over UI. Each frame Movimentar reads input, tests for ground and feeds the animator. Cancel
 * calls StopObjects(true), which deactivates the player and freezes time. A Wave or Shark hit
 * calls StopObjects(false) and then shows the final score and reset button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
    public float speed;
    public float jumpForce;
    private Rigidbody2D playerBody;
    public Transform checkGround;
    public bool inGround;
    public Animator anim;
    public GameObject fieldText;
    public GameObject pauseImage;
    public GameObject buttonMenu;
    public GameObject buttonResume;

    public float stop;

    private string saveScore;

    public GameObject scoreFinal;
    public GameObject score;

    public GameObject okayButton;

    Wave wave;

    public GameObject resetButton;

    public void OnMouseDown() {
            transform.Translate(Vector2.right * speed * Time.deltaTime);
            transform.eulerAngles = new Vector2(0, 0);
    }

    void Start()
    {
        playerBody = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
        pauseImage.SetActive(false);
        buttonMenu.SetActive(false);
        buttonResume.SetActive(false);
        scoreFinal.SetActive(false);
        resetButton.SetActive(false);

    }
    /// <summary>
    /// Runs even while paused, because Update is not scaled by timeScale; Cancel pauses only
    /// while time runs, so not on the game-over screen.
    /// </summary>
    void Update()
    {
        Movimentar();

        if(Input.GetButton("Cancel") && Time.timeScale > 0)
        {
            StopObjects(true);
        }
    }

    public void Movimentar()
    {
        anim.SetFloat("Andando", Mathf.Abs(Input.GetAxisRaw("Horizontal")));
        // Ground counts only if the segment from the player to checkGround hits a collider on the
        // Ground layer; the shift turns the layer index into a mask, e.g. layer 8 gives 256.
        inGround = Physics2D.Linecast(transform.position, checkGround.position, 1 << LayerMask.NameToLayer("Ground"));

        if(Input.GetAxisRaw("Horizontal") < 0){
            // GetAxisRaw gives -1, 0 or 1, so speed is constant with no ramp; deltaTime is 0 while
            // paused, so there is no motion then.
            transform.Translate(Vector2.right * speed * Time.deltaTime);
            transform.eulerAngles = new Vector2(0, 180);
        }
        if(Input.GetAxisRaw("Horizontal") > 0){
            transform.Translate(Vector2.right * speed * Time.deltaTime);
            transform.eulerAngles = new Vector2(0, 0);
        }
    
        if(Input.GetButtonDown("Jump") && inGround)
        {
            playerBody.AddForce(transform.up * jumpForce);
        }
        if(Input.GetAxisRaw("Horizontal") == 0){
            anim.SetFloat("Andando", 0);
        }
        anim.SetBool("Ground", inGround);
    }

    public void jumpButton()
    {
        if(inGround)
        {
            playerBody.AddForce(transform.up * jumpForce);
        }
    }

    public void leftDirection(){
            transform.Translate(Vector2.right * speed * Time.deltaTime);
            transform.eulerAngles = new Vector2(0, 180);
    }

    public void rightDirection(){
            transform.Translate(Vector2.right * speed * Time.deltaTime);
            transform.eulerAngles = new Vector2(0, 0);  
    }

    public void OnCollisionEnter2D(Collision2D colisor)
    {
        if(colisor.gameObject.tag == "Wave" || colisor.gameObject.tag == "Shark")
        {
            // Passing false keeps the player active but still freezes time, so game over shows no
            // resume button.
            StopObjects(false);
            buttonMenu.SetActive(true);
            pauseImage.SetActive(true);
            scoreFinal.SetActive(true);
            score.SetActive(false);
            resetButton.SetActive(true);
        }
    }

    public void StopObjects(bool hide)
    {
        // With hide true the player object is disabled, which also stops this Update until
        // Buttons.Resume calls StopObjects(false) and reactivates it.
        gameObject.SetActive(!hide);
        // stop mirrors timeScale; the caller must set both back to 1 to unpause.
        stop = Time.timeScale = 0;
        pauseImage.SetActive(hide);
        buttonMenu.SetActive(hide);
        buttonResume.SetActive(hide);
    }


}
