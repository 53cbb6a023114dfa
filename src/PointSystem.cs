/*
 * Counts down a mission timer while the player has been activated at the bus trigger and the
 * destination is not yet reached. It raises the shared failure flag when elapsed time reaches the
 * limit. It also passes the remaining seconds and the final points to PointTextDisplay's static
 * fields. On failure it shows a banner ad once, guarded by once1.
 */
using UnityEngine;

public class PointSystem : MonoBehaviour {
    public float totalTime = 60f;
    public float elapsedTime;
    public float remainingTime;
    public bool once1;
    public static bool missionFailed;
    // Start is called before the first frame update

    private void Start() {
        remainingTime = totalTime;
        missionFailed = false;
        once1 = true;
    }

    // Update is called once per frame
    private void Update() {
        if((BusTrigger.playerActivation && !BusTrigger.reached)) {
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= totalTime) {
                Debug.LogError("MissionFailed");
                missionFailed = true;


            }
           
            if(remainingTime >= 0) {
                remainingTime = totalTime - elapsedTime;
                PointTextDisplay.time = (int)remainingTime;
                Debug.Log(remainingTime);
            }
        }

        if (BusTrigger.reached) {
            // Example: with totalTime 60 and elapsedTime 42.7, this awards floor(17.3) = 17
            // points.
            PointTextDisplay.totalPoints = Mathf.FloorToInt(totalTime - elapsedTime);


        }

        if(missionFailed && once1) {
            admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");
            once1 = false;
        }
    }
}
