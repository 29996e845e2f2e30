/*
 * After a second, moves the first child 0.625 along z over 25 ticks of 0.1 s and destroys it; ten
 * seconds later moves the whole object 0.375 along z and destroys it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Zwloki : MonoBehaviour {
	
	public IEnumerator Start () {
		yield return new WaitForSeconds(1);
		if (transform.childCount > 0) {
			Transform dziecko = transform.GetChild(0);
			for (int a = 0; a < 25; a++) {
				Vector3 pozycja = dziecko.position;
				pozycja.z += 0.025f;
				dziecko.position = pozycja;
				yield return new WaitForSeconds(0.1f);
			}
			Destroy(dziecko.gameObject);
		}

		yield return new WaitForSeconds(10);
		for (int a = 0; a < 15; a++) {
			Vector3 pozycja = transform.position;
			pozycja.z += 0.025f;
			transform.position = pozycja;
			yield return new WaitForSeconds(0.1f);
		}
		Destroy(gameObject);
	}
}
