using UnityEngine;

public class BusTrigger : MonoBehaviour {
    /// <summary>
    /// Static like WaterDestroyer.missionFailed: PointSystem counts the mission clock while
    /// playerActivation is set and reached is not, and GameManager completes the mission on reached.
    /// </summary>
    public static bool playerActivation;
    public static bool reached;

    private void Start() {
        reached = false;
        playerActivation = true;
    }

    private void OnTriggerEnter(Collider car) {
        if(car.tag =="PlayerCar") {
            reached = true;
        }
    }
}
