using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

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
		zasieg = ((CircleCollider2D)GetComponent(typeof(CircleCollider2D))).radius * transform.root.localScale.x + ((float)(1));
	}

	public void OnTriggerEnter2D (Collider2D other) {
		wrogowie.Add(((Transform)(other.transform)));
	}

	public void OnTriggerExit2D (Collider2D other) {
		wrogowie.Remove(((Transform)(other.transform)));
	}

	public IEnumerator Oblicz () {
		while (true) {
			if (wrogowie.Count > 0) {
				Spr();
				float a = ((float)(100));
				System.Collections.IEnumerator b = UnityRuntimeServices.GetEnumerator(wrogowie);
				while (b.MoveNext()) {
					object x = ((object)(b.Current));
					x = RuntimeServices.Coerce(x, typeof(Transform));
					Transform other = (((Transform)(x)));
					float c = Vector3.Distance(other.position, transform.position);
					UnityRuntimeServices.Update(b, ((object)(other)));
					if (!(c >= a)) {
						a = c;
						najblizszyCel = other;
						UnityRuntimeServices.Update(b, ((object)(other)));
					}
				}
				if (!(a <= zasieg)) {
					wrogowie.Remove(najblizszyCel);
					continue;
				}
				GetComponent<AudioSource>().volume = 1 - (Panel.kamera.position.x - transform.position.x) / Panel.glosnosc;
				GetComponent<AudioSource>().Play();
				StworzPocisk(najblizszyCel);
			}
			yield return new WaitForSeconds(((float)(0.5f)));
		}
	}

	public void StworzPocisk (Transform other) {
		GameObject a = ((GameObject)(((GameObject)(Instantiate(((Object)(pocisk)), transform.position - new Vector3(((float)(0)), ((float)(0)), ((float)(1.800000f))), Quaternion.identity)))));
		((Pocisk)a.GetComponent(typeof(Pocisk))).Aplikuj(obrazenia, other);
		if (gameObject.layer % 2 == 1) {
			a.layer = a.layer + 1;
		}
	}

	public void Spr () {
		int a = 0;
		Transform[] b = new Transform[wrogowie.Count];
		System.Collections.IEnumerator x = UnityRuntimeServices.GetEnumerator(wrogowie);
		while (x.MoveNext()) {
			object z = ((object)(x.Current));
			z = RuntimeServices.Coerce(z, typeof(Transform));
			Transform c = (((Transform)(z)));
			if (!(((bool)(((UnityEngine.Object)(c))))) == true) {
				b[a] = c;
				UnityRuntimeServices.Update(x, ((object)(c)));
				++a;
			}
		}
		for (int y = 0; y < a; ++y) {
			wrogowie.Remove(b[y]);
		}
	}

}
