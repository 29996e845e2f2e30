/*
 * Periodically attaches an effect prefab to the parent AI's current target while that AI has
 * nastepnyAtak set, then pauses ten seconds before trying again.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class RzucanieEfektow : MonoBehaviour
{
	public GameObject efekt;
	AI ai;
	public void Start ()
{
	 	ai = (AI)transform.GetComponentInParent(typeof(AI));
		StartCoroutine(Spr());
}
public IEnumerator Spr ()
{
	yield return new WaitForSeconds(1);
	while (true)
	{
		if (ai.nastepnyAtak && RzucEfekt(ai.cel))
		{
			yield return new WaitForSeconds(10);
		}
		yield return new WaitForSeconds(0.5f);
	}
}
public bool RzucEfekt ( Transform cel  )
{
	// Returns false without spawning when the target is missing or lacks AI, so Spr keeps polling
	// every half second.
	if(!cel || !cel.GetComponent(typeof(AI)))return false;
	GameObject e =(GameObject)Instantiate(efekt,Vector2.zero,Quaternion.Euler(-90,0,0));
	e.transform.parent =cel;
	e.transform.localPosition = new Vector3(0,0,1.2f);
	return true;
}
}
