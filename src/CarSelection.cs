using UnityEngine;
using admob;
/// <summary>
/// Car picker: cycles through objects, moves the camera to the current one, and shows Select or a
/// lock sign from stored points.
/// </summary>
public class CarSelection : MonoBehaviour {
	public GameObject[]	objects;                        // An array of objects.
	private GameObject activeObject;                // The current active object.
	private int activeObjectIdx;                    // The active object index.
	public GameObject Select;
	private Camera mainCamera;                      // The main camera.
	private bool  selectScreen = true;

	public GameObject C1Locked;
	public GameObject C2Locked;
	public Vector3 cameraOffset = new Vector3(0f, 1f, 0f);

	// Initialization.
	void Awake ()
	{
		// Disable control and engine of all our objects. Get the main camera.
		for (int i = 0; i < objects.Length; i++)
		{
			// Picker cars are display only, so control and engine are off. Every entry needs an
			// RCCCarControllerV2.
			objects [i].GetComponent<RCCCarControllerV2> ().canControl=false;
			objects [i].GetComponent<RCCCarControllerV2> ().runEngineAtAwake=false;
			objects [i].GetComponent<RCCCarControllerV2> ().engineRunning=false;
		}
		mainCamera = Camera.main;
	}
	void Start()
	{
	
	}
	void Update()
	{
		// A missing key gives 0, so at first only car 0 can be selected.
		int totalCoin = PlayerPrefs.GetInt ("totalScore");


		// Car 1 unlocks at 300 points and car 2 at 600. Index 3 or higher shows neither Select nor
		// a lock.
		if(activeObjectIdx==0)
		{
			Select.SetActive(true);
			C1Locked.SetActive(false);
			C2Locked.SetActive(false);
		}else if(activeObjectIdx==1 && totalCoin<300)
		{
			C1Locked.SetActive(true);
			C2Locked.SetActive(false);
			Select.SetActive(false);
		}

		else if(activeObjectIdx==1 && totalCoin>=300)
		{
			Select.SetActive(true);
			C1Locked.SetActive(false);
			C2Locked.SetActive(false);
		}


		else if(activeObjectIdx==2 && totalCoin<600)
		{
			C2Locked.SetActive(true);
			C1Locked.SetActive(false);
			Select.SetActive(false);
		}
		
		else if(activeObjectIdx==2 && totalCoin>=600)
		{
			Select.SetActive(true);
			C2Locked.SetActive(false);
			C1Locked.SetActive(false);
		}else
		{		Select.SetActive(false);
			C1Locked.SetActive(false);
			C2Locked.SetActive(false);}

		
		if(selectScreen)
		{
			
			// Each frame closes a Time.deltaTime*10 share of the gap to a point 15 units behind
			// the car plus cameraOffset. At 60 fps that is about a sixth of the gap per frame.
			mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, objects[activeObjectIdx].transform.position + -mainCamera.transform.forward * 15f + cameraOffset, Time.deltaTime * 10f);


		}

	
	}
	
	public void SelectButton()
	{
		// GameManager, MainMenuManager and ActiveCar read this key.
		PlayerPrefs.SetInt("Car", activeObjectIdx); // Saving car index for further use in the game scene.
		Application.LoadLevel("LevelSelection");
    }

	/// <summary>
	/// With 3 objects, Next from 2 wraps to 0 and Previous from 0 wraps to 2.
	/// </summary>
	public void NextButton()
	{
        activeObjectIdx++;                                            // Incrementing the index.
        if (activeObjectIdx >= objects.Length)                        // If we exceed the length of the objects.
        {
            activeObjectIdx = 0;                                    // Looping the index.
        }
    }

	public void PreviousButton()
	{
        activeObjectIdx--;                                            // Decrementing the index.
        if (activeObjectIdx < 0)                                    // If the index is below 0.
        {
            activeObjectIdx = objects.Length - 1;                    // Resetting the index.
        }
    }
}
