using UnityEngine;

public class WaterDestroyer : MonoBehaviour {
    /// <summary>
    /// This is separate from PointSystem.missionFailed, so setting it does not start PointSystem's
    /// banner logic.
    /// </summary>
    public static bool missionFailed;
    // Start is called before the first frame update

    private void Start() {
        missionFailed = false;
    }

    // Update is called once per frame
    private void Update() {

    }

    private void OnTriggerEnter(Collider car) {
        if(car.tag =="PlayerCar") {
            missionFailed = true;
            admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.MIDDLE_LEFT, 0, "defaultBanner");
        }
    }
}
