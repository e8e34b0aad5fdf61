/*
 * Once the player touches it, the wave pushes forward by forwardWave every frame, unscaled by
 * deltaTime, and flips its collider on and off each frame.
 */
using UnityEngine;

public class Wave : MonoBehaviour
{
    public float forwardWave;
    private Collider2D collisor;
    
    public bool touchPlayer;
    public GameObject stopWave;
    // Start is called before the first frame update
    void Start()
    {
        collisor = GetComponent<Collider2D>();
        
    }

    // Update is called once per frame
    void Update()
    {
        if(touchPlayer)
        {
            transform.Translate(Vector2.right * forwardWave);
            // Toggling each frame leaves the collider enabled on alternate frames only.
            collisor.enabled = !collisor.enabled;
            if(Time.deltaTime == 2)
            {
                transform.Translate(Vector2.right * forwardWave * Time.deltaTime * 0);
            }
        }
        
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            touchPlayer = true;
            
        }
        // Checked after the tag test, so the push also happens on the same contact that sets the
        // flag.
        if(touchPlayer == true)
        {
            transform.Translate(Vector2.right * forwardWave);
            collisor.enabled = !collisor.enabled;
        }
        if(collision.gameObject.tag == "WallWave")
        {
            transform.Translate(Vector2.right * forwardWave);
        }
    }

    
}
