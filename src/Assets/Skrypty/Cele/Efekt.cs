/*
 * Temporarily scales the parent AI unit's walk and attack animation speeds, movement speed and
 * attack speed by wartosc for czas seconds, then restores them and removes itself.
 */
using UnityEngine;

[System.Serializable]
public class Efekt : MonoBehaviour
{
    public float czas;
    public float wartosc;

    public virtual System.Collections.IEnumerator Start()
    {
        AI ai = (AI)transform.parent.GetComponent(typeof(AI));
        if (ai)
        {
            ai.model["Szkielet|attack1"].speed = wartosc;
            ai.model["Szkielet|walk"].speed = wartosc;
            ai.predkoscRuchu *= wartosc;
            ai.predkoscAtaku *= wartosc;

            yield return new WaitForSeconds(czas);

            ai.model["Szkielet|attack1"].speed = 1;
            ai.model["Szkielet|walk"].speed = 1;
            // Multiplying by the reciprocal undoes the change, e.g. 0.5 then 2.
            ai.predkoscRuchu *= 1 / wartosc;
            ai.predkoscAtaku *= 1 / wartosc;

        }
        GameObject.Destroy(gameObject);
    }
}
