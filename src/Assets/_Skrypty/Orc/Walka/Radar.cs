/*
 * Collects every collider entering its trigger and, every 0.75 seconds, prunes destroyed ones,
 * picks the nearest and assigns it as the parent AI's target. It also restarts the walk animation
 * when the AI isn't set to attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class Radar : MonoBehaviour
{
	[HideInInspector]
	public AI ai;
	Transform najblizszyCel;
	List<Transform> wrogowie = new List<Transform>();
public void Start ()
{
	Destroy(gameObject);
	ai = (AI)transform.GetComponentInParent(typeof(AI));
	StartCoroutine(Oblicz());
}
public void OnTriggerEnter2D ( Collider2D other  )
{
	wrogowie.Add(other.transform);
}
public IEnumerator Oblicz ()
{
	while (true)
	{
		if (wrogowie.Count > 0)
		{
		Spr();
		int odleglosc = 100;
		{
			IEnumerator<Transform> iterator = wrogowie.GetEnumerator();
			while (iterator.MoveNext())
			{
				Transform i = (Transform)iterator.Current;
				float dystans = Vector3.Distance(i.position, transform.position);
				// Best distance is stored truncated, so a best of 3.7 is kept as 3 and a later 3.2
				// still wins.
				if (dystans < odleglosc)
				{
					odleglosc = (int)(dystans);
					najblizszyCel = i;
				}
			}
		}
		if ((!ai.nastepnyAtak && !ai.model["Szkielet|walk"].enabled))
		{
		ai.model.Play("Szkielet|walk");
		}
		// najblizszyCel persists between passes, so after it is pruned it can stay assigned until
		// replaced.
		if ((najblizszyCel!=null))
		{
			ai.cel = najblizszyCel;
		}
		}
		yield return new WaitForSeconds(0.75f);
	}
}
public void Spr ()
{
	int j = 0;
	Transform[] tabTransf = new Transform[wrogowie.Count];
	{
		IEnumerator<Transform> iterator = wrogowie.GetEnumerator();
		while (iterator.MoveNext())
		{
			Transform wrog = (Transform)iterator.Current;
			// Unity's overloaded null check also catches destroyed objects; they are gathered
			// first because the list cannot change while enumerated.
			if (((wrog)==null))
			{
			tabTransf[j] = wrog;
			j++;
			}
		}
	}
	for (int i = 0; i < j; i++)
	{
		wrogowie.Remove(tabTransf[i]);
	}
}
}
