/*
 * Grows the child light in wielkosc steps spaced czas seconds apart.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SwiatloPunkt : MonoBehaviour {
	public float czas;
	public int wielkosc;
	public IEnumerator Start () {
		// For example, an x scale of 0.5 adds 1 to range and 0.05 to intensity per step.
		float przyrost = transform.localScale.x * 2;
		Light swiatlo = transform.GetChild(0).GetComponent<Light>();
		int i = 0;
		while (i < wielkosc) {
			swiatlo.range = swiatlo.range + przyrost;
			swiatlo.intensity = swiatlo.intensity + przyrost / 20;
			yield return new WaitForSeconds(czas);
			++i;
		}
	}

}
