/*
 * Homing projectile: Aplikuj must supply damage and target before Start, otherwise Namierzanie
 * destroys it at once. It moves toward the target each physics step, deals damage when it touches
 * that target, and destroys itself, playing an effect, on hit or when the target disappears.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Pocisk : MonoBehaviour
{
	public GameObject efekt;
	[HideInInspector]
	public Transform cel;
	[HideInInspector]
	public float obrazenia;
	public bool ignor;
	public float predkosc;
	public void Start ()
	{
		StartCoroutine(Namierzanie());
	}
	public void OnTriggerEnter2D ( Collider2D other  )
{
	if( cel != null &&( other.transform==cel.transform))
	{
		((Dane)other.GetComponent(typeof(Dane))).Zaatakowano(obrazenia,ignor);
		Zniszcz();
	}
}
	public IEnumerator Namierzanie ()
{
	
	Transform dziecko = transform.GetChild(0);
	if(cel!=null)
	{
		
		dziecko.transform.LookAt(cel.position);
		while(cel!=null)
		{
			// Moves predkosc units per physics step toward a point 0.4 below the target's z.
			transform.position=Vector3.MoveTowards(transform.position,cel.position-new Vector3(0,0,0.4f),predkosc);
			yield return new WaitForFixedUpdate();
		}
	}
	Zniszcz();
		
}
public void Zniszcz ()
{
	if(efekt)
	{
		Transform e=((GameObject)Instantiate(efekt,transform.position,Quaternion.identity)).transform;
		e.localScale =new Vector3(0.2f,0.2f,0.2f);
		// Volume drops with the camera's x offset: 7.5 units away gives 0.5.
		e.GetComponent<AudioSource>().volume=1-(Panel.kamera.position.x-transform.position.x)/15;
		e.GetComponent<AudioSource>().Play();
	}
	Destroy(gameObject);
}
	public void Aplikuj ( float obr , Transform ce  )
{
	obrazenia=obr;
	cel=ce;
}
}
