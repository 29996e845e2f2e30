/*
 * Ranged combat for a unit: every half second it retargets the nearest opposing unit within 20
 * units, and touching a trigger starts an attack. The shared ai.nastepnyAtak flag blocks new
 * attacks and pauses retargeting until the current attack finishes. An attack freezes the body,
 * waits, then deals damage directly or through a spawned projectile.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZasiegSredni : MonoBehaviour {

	public GameObject pocisk;
	public bool latajace;
	private AI ai;
	private Rigidbody2D fizyka;
	private string id;

	public void Start () {
		ai = (AI) GetComponentInParent(typeof(AI));
		fizyka = (Rigidbody2D) transform.GetComponentInParent(typeof(Rigidbody2D));

		// Units on the player side hunt "Wrog" tags, all others hunt "Player".
		if (transform.root.tag == "Player" || transform.root.tag == "PlayerFly")
			id = "Wrog";
		else
			id = "Player";

		StartCoroutine(Oblicz());
	}

	public void OnTriggerStay2D (Collider2D other) {
		if (!ai.nastepnyAtak)
			StartCoroutine(Atak(other.transform));
	}

	public IEnumerator Oblicz () {
		while (true) {
			if (!ai.nastepnyAtak) {
				int odleglosc = 20;
				Transform najblizszyCel = null;

				for (int a = 0; a < GameObject.FindGameObjectsWithTag(id).Length; a++) {
					float dystans = Vector3.Distance(GameObject.FindGameObjectsWithTag(id)[a].transform.position, transform.position);
					if (dystans < odleglosc) {
						// The distance is truncated to int, so after a hit at 7.8 the bound is 7
						// and a later target at 7.5 is not taken.
						odleglosc = (int) dystans;
						najblizszyCel = GameObject.FindGameObjectsWithTag(id)[a].transform;
					}
				}

				if (latajace) {
					for (int a = 0; a < GameObject.FindGameObjectsWithTag(id + "Fly").Length; a++) {
						float dystans = Vector3.Distance(GameObject.FindGameObjectsWithTag(id + "Fly")[a].transform.position, transform.position);
						if (dystans < odleglosc) {
							odleglosc = (int) dystans;
							najblizszyCel = GameObject.FindGameObjectsWithTag(id + "Fly")[a].transform;
						}
					}
				}

				if (najblizszyCel) {
					// Walk restarts only on a target change and when it isn't already playing.
					if (ai.cel != najblizszyCel && !ai.model ["Szkielet|walk"].enabled)
						ai.model.Play("Szkielet|walk");
					ai.cel = najblizszyCel;
				}
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	public IEnumerator Atak (Transform other) {
		if (ai.cel != other)
			ai.cel = other;
		ai.Obrot (other.position);
		ai.model.Play ("Szkielet|attack1");
		// Volume falls with horizontal distance to the camera: camera x 10, unit x 4, glosnosc 20
		// gives 0.7.
		GetComponent<AudioSource>().volume = 1 - (Panel.kamera.position.x - transform.position.x) / Panel.glosnosc;
		GetComponent<AudioSource>().Play();
		ai.nastepnyAtak = true;
		fizyka.constraints = RigidbodyConstraints2D.FreezePosition;

		yield return new WaitForSeconds(ai.atakCzas);

		// The target may be destroyed during the wait.
		if (other)
			if (pocisk)
				StworzPocisk(other);
			else
				((Dane) other.GetComponent(typeof(Dane))).Zaatakowano(ai.obrazenia, false);

		// A full attack lasts twice atakCzas before the unit may move or attack again.
		yield return new WaitForSeconds(ai.atakCzas);

		fizyka.constraints = RigidbodyConstraints2D.None;
		ai.nastepnyAtak = false;
	}

	public void StworzPocisk (Transform other) {
		GameObject temp = (GameObject) Instantiate(pocisk, transform.GetChild(0).position, Quaternion.identity);
		if (temp.GetComponent(typeof(Pocisk)))
			((Pocisk) temp.GetComponent(typeof(Pocisk))).Aplikuj(ai.obrazenia, other);
		else {
			((PociskZasieg) temp.GetComponent(typeof(PociskZasieg))).Aplikuj(ai.obrazenia, other.position);
			temp.transform.rotation = transform.GetChild(0).rotation;
		}
		// Odd-layer units move the projectile to the next layer up.
		if (gameObject.layer % 2 == 1)
			temp.layer++;
	}

}
