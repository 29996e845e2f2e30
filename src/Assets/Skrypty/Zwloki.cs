using UnityEngine;
using System.Collections;

[System.Serializable]
public class Zwloki : MonoBehaviour {
	
	public IEnumerator Start () {
		yield return new WaitForSeconds(1);
		if (transform.childCount > 0) {
			Transform dziecko = transform.GetChild(0);
			for (int a = 0; a < 25; a++) {
				float temp;
				Vector3 temp2 = dziecko.transform.position,
				temp3;
				temp2.z = temp = dziecko.transform.position.z + 0.025f;
				dziecko.transform.position = temp3 = temp2;
				yield return new WaitForSeconds(0.1f);
			}
			Destroy(dziecko.gameObject);
		}

		yield return new WaitForSeconds(10);
		for (int a = 0; a < 15; a++) {
			float temp;
			Vector3 temp2 = transform.position,
			temp3;
			temp2.z = temp = transform.position.z + 0.025f;
			transform.position = temp3 = temp2;
			yield return new WaitForSeconds(0.1f);
		}
		Destroy(gameObject);
	}
}
