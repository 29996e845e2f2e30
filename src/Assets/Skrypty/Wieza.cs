/*
 * Makes a tower fire at the nearest enemy. Trigger events keep a list of transforms in range.
 * Every half second a coroutine drops destroyed entries, picks the closest enemy, discards it if
 * it lies beyond zasieg, and otherwise plays a sound and fires a projectile.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Wieza : MonoBehaviour {
	public float obrazenia;
	public GameObject pocisk;
	private Transform najblizszyCel;
	private List<Transform> wrogowie;
	private float zasieg;
	public Wieza () {
		wrogowie = new List<Transform>();
	}

	public void Start () {
		StartCoroutine(Oblicz());
		// Sets the range to the collider radius times the root's x scale, plus a margin of 1. For
		// example, radius 3 at scale 2 gives 7.
		zasieg = ((CircleCollider2D)GetComponent(typeof(CircleCollider2D))).radius * transform.root.localScale.x + 1;
	}

	public void OnTriggerEnter2D (Collider2D other) {
		wrogowie.Add(other.transform);
	}

	public void OnTriggerExit2D (Collider2D other) {
		wrogowie.Remove(other.transform);
	}

	public IEnumerator Oblicz () {
		while (true) {
			if (wrogowie.Count > 0) {
				Spr();
				// Only enemies closer than 100 units can be chosen.
				float odleglosc = 100;
				foreach (Transform other in wrogowie) {
					float dystans = Vector3.Distance(other.position, transform.position);
					if (dystans < odleglosc) {
						odleglosc = dystans;
						najblizszyCel = other;
					}
				}
				if (odleglosc > zasieg) {
					wrogowie.Remove(najblizszyCel);
					// Continue skips the wait, so the next-nearest enemy is checked at once.
					continue;
				}
				// Volume falls with the camera's horizontal offset. For example, glosnosc 20 with
				// the camera 10 units to the right gives 0.5.
				GetComponent<AudioSource>().volume = 1 - (Panel.kamera.position.x - transform.position.x) / Panel.glosnosc;
				GetComponent<AudioSource>().Play();
				StworzPocisk(najblizszyCel);
			}
			yield return new WaitForSeconds(0.5f);
		}
	}

	public void StworzPocisk (Transform other) {
		GameObject obiekt = (GameObject)Instantiate(pocisk, transform.position - new Vector3(0, 0, 1.8f), Quaternion.identity);
		((Pocisk)obiekt.GetComponent(typeof(Pocisk))).Aplikuj(obrazenia, other);
		if (gameObject.layer % 2 == 1) {
			obiekt.layer = obiekt.layer + 1;
		}
	}

	public void Spr () {
		int j = 0;
		Transform[] tabTransf = new Transform[wrogowie.Count];
		// Collects the destroyed entries first, because removing them inside the foreach would
		// break the enumeration.
		foreach (Transform wrog in wrogowie) {
			if (!wrog) {
				tabTransf[j] = wrog;
				++j;
			}
		}
		for (int i = 0; i < j; ++i) {
			wrogowie.Remove(tabTransf[i]);
		}
	}

}
