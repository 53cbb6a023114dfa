/*
 * Turns on the car object and camera whose index equals the saved "Car" value, 0 to 2. Any other
 * value leaves every entry as it was, and each array needs that index filled.
 */
using UnityEngine;
using admob;
public class ActiveCar : MonoBehaviour 
{
	public GameObject[] objects;
	public GameObject[] Cameras;


	void Awake () 
	{
	}
		
	void Start () 
	{




		if(PlayerPrefs.GetInt("Car")==0)
		{
			
			
			objects[0].SetActive(true);
			Cameras[0].SetActive(true);


		}




		else if(PlayerPrefs.GetInt("Car")==1)
		{
			
			
			
			objects[1].SetActive(true);
		
			Cameras[1].SetActive(true);


		}

		else if(PlayerPrefs.GetInt("Car")==2)
			
		{
			
			
			
			objects[2].SetActive(true);
			
			Cameras[2].SetActive(true);
			
		}



	}
	void Update () 
	{
	
	}
}
