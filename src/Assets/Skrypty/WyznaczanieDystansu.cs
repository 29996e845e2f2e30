/*
 * Converts a screen position into the world point where the main camera's ray through it meets the
 * plane z = 0.
 */
using UnityEngine;

[System.Serializable]
public class WyznaczanieDystansu : MonoBehaviour {

	public Vector3 GetWorldPositionOnPlane(Vector3 screenPosition) {
		Ray promien = Camera.main.ScreenPointToRay(screenPosition);
		Plane plaszczyzna = new Plane(Vector3.forward, Vector3.zero);
		float odleglosc;
		plaszczyzna.Raycast(promien, out odleglosc);
		return promien.GetPoint(odleglosc);
	}
}
