/*
 * Handles a small menu: Escape or Wyjdz hands this object to the camera's Panel to close, and
 * Level messages the Reklama object before loading a scene.
 */
using UnityEngine;

[System.Serializable]
public class MenuPodreczne : MonoBehaviour {

	public void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Wyjdz();
		}
	}
	public void Level (int id) {
		GameObject.FindGameObjectWithTag("Reklama").SendMessage("Spam");
		Application.LoadLevel(id);
	}
	public void Wyjdz () {
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Panel>().Wyjdz(gameObject);
	}
}
