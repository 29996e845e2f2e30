/*
 * On odd layers, swaps the renderer's main texture, then removes this component.
 */
using UnityEngine;

[System.Serializable]
public class ZmianaTekstury : MonoBehaviour {
	public Texture tekstura;

	public void Start () {
		if (gameObject.layer % 2 == 1)
			transform.GetComponent<Renderer> ().material.mainTexture = tekstura;
		Destroy(this);
	}
}
