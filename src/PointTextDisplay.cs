/*
 * Redraws the UI texts every frame from static time and point values that other scripts set, and
 * derives the time bonus and total score from those values.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointTextDisplay : MonoBehaviour {
    public Text pointText;
    public static float totalScore;
    public Text scoreText;
    public static float timeBonus;
    public Text timeBonusText;

    public static int time;
    public Text timeText;

    public bool once;

    public static int totalPoints = 0;

    // Start is called before the first frame update
    private void Start() {
        once = true;
    }

    // Update is called once per frame
    private void Update() {
        timeText.text = time.ToString();
        pointText.text = totalPoints.ToString();
        timeBonus = time * 5f;
        // Example: with 17 points and time 17, the bonus is 85 and the score is floor(85 + 42.5) =
        // 127.
        totalScore = Mathf.Floor((((totalPoints * 20f) / 4f) + (timeBonus / 2f)));
        scoreText.text = totalScore.ToString();
        timeBonusText.text = timeBonus.ToString();

        if (BusTrigger.reached && once) {
            once = false;
        }

        if(Input.GetKey(KeyCode.R)) {
            PlayerPrefs.SetInt("totalScore", 0);
        }
    }
}
