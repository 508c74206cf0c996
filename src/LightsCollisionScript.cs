/*
 * On any trigger entry, turns off the main light and the optional indicator and off-road lights.
 * The spot light goes off only once the second light is already inactive.
 */
using UnityEngine;

[System.Serializable]
public class LightsCollisionScript : MonoBehaviour {
	public GameObject LightObject;
	public GameObject SecondLightObject;
	public GameObject SpotLight;
	public GameObject DimIndicator;
	public GameObject OffRoadLight;
	public virtual void OnTriggerEnter(Collider other) {
		LightObject.SetActive(false);
		if ( DimIndicator != null) {
			DimIndicator.SetActive(false);
		}
		if ( SecondLightObject != null) {
			if (SecondLightObject.activeInHierarchy == false) {
				SpotLight.SetActive(false);
			}
		}
		if (OffRoadLight != null) {
			OffRoadLight.SetActive(false);
		}
	}
}
