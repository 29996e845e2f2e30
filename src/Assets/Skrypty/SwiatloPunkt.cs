using UnityEngine;
using System.Collections;

[System.Serializable]
public class SwiatloPunkt : MonoBehaviour {
	public float czas;
	public int wielkosc;
	public IEnumerator Start () {
		float a = (((float)(transform.localScale.x))) * ((float)(2));
		Light b = ((Light)(((Component)((Transform)(transform.GetChild(0))))).GetComponent<Light>());
		int c = 0;
		while (c < wielkosc) {
			b.range = b.range + a;
			b.intensity = b.intensity + a / ((float)(20));
			yield return new WaitForSeconds(czas);
			++c;
		}
	}

}
