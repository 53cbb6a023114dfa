// Stand-in for the RCC car-physics asset's controller: the switches CarSelection turns off. No physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool canControl = true;
	public bool runEngineAtAwake = true;
	public bool engineRunning;
}
