using UnityEngine;
using UnityEngine.UI;

public class ScoreCount : MonoBehaviour
{
    public Text timeText;
    private float timeCount;
    private float timeStart;
    public float score;
    public string scoreCount;
    public Text textScore;
    
    // Start is called before the first frame update
    void Start()
    {
        timeText = GetComponent<Text>();

        timeStart = Time.time;

    }

    // Update is called once per frame
    void Update()
    {
        scorePoint();
    }

    /// <summary>
    /// Score is two points per second since Start; Time.time stops advancing while the time scale
    /// is 0.
    /// </summary>
    public void scorePoint()
    {
        timeCount = Time.time - timeStart;

        score = timeCount * 2;

        timeText.text = (score.ToString("0"));
        
        textScore.text = "O seu score foi: " + timeText.text;
    }
}
