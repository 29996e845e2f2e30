/*
 * Area projectile: flies forward while turning its yaw through 60 degrees, then stops, enables its
 * circle collider, plays an explosion and damages whatever enters until destroyed after czas
 * seconds. Aplikuj must set cel before Start measures distance.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class PociskZasieg : MonoBehaviour
{
	public float czas;
	public float predkosc;
	public GameObject wybuch;
	[HideInInspector]
	public Vector3 cel;
	[HideInInspector]
	public float obrazenia;
	bool spr;
	public IEnumerator Start ()
{
	Vector3 obrot = transform.rotation.eulerAngles;
	// Turn per physics step shrinks with distance: 8.54 units gives 1 degree, so 60 steps; farther
	// targets turn slower and fly longer.
	float zmiana = 8.54f / Vector2.Distance(transform.position, cel);
	// Layer parity chooses turn direction, matching the per-side layer offset used when spawning
	// enemies.
	if (gameObject.layer % 2 == 0)
	{
		for (float i = obrot.y; i > obrot.y - 60; i -= zmiana)
	{
		transform.rotation = Quaternion.Euler(obrot.x, i, obrot.z);
		yield return new WaitForFixedUpdate();
	}
	}
	else
	{
		for (float i = obrot.y; i < obrot.y + 60; i += zmiana)
		{
			transform.rotation = Quaternion.Euler(obrot.x, i, obrot.z);
			yield return new WaitForFixedUpdate();
		}
	}
	spr = true;
	((CircleCollider2D)GetComponent(typeof(CircleCollider2D))).enabled = true;
	if(wybuch)Wybuch();
	yield return new WaitForSeconds(czas);
	Destroy(gameObject);
}
public void FixedUpdate ()
{
	if(!spr)
	transform.position = transform.position + transform.forward * predkosc;
}
public void OnTriggerEnter2D ( Collider2D other  )
{
	// Damage falls by 3 per unit from center: 10 damage at 2 units deals 4; nothing at 3.34 or
	// beyond.
	float ob = obrazenia-Vector2.Distance(other.transform.position,transform.position)*3;
	if(ob>0)((Dane)other.GetComponent(typeof(Dane))).Zaatakowano(ob,false);
}
public void Wybuch ()
{
	GameObject e = (GameObject)Instantiate(wybuch,transform.position,Quaternion.identity);
	e.transform.localScale =new Vector3(0.75f,0.75f,0.75f);
	// Same x-based falloff as Pocisk, but scaled by Panel.glosnosc instead of 15.
	e.GetComponent<AudioSource>().volume=1-(Panel.kamera.position.x-transform.position.x)/Panel.glosnosc;
	e.GetComponent<AudioSource>().Play();
}
	public void Aplikuj ( float obr , Vector3 ce  )
{
	obrazenia=obr;
	cel=ce;
}
}
