/*
 * Drives a melee unit: Start chooses the opposing tag and starts Oblicz, which every 0.5 s points
 * the AI component's cel at the nearest unit with that tag. Staying in a trigger starts Atak
 * instead. The AI's nastepnyAtak flag gates both, so during a swing the unit neither retargets nor
 * starts another attack.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZasiegBliski : MonoBehaviour
{
    private AI ai;
    private Rigidbody2D fizyka;
    private string id;

    public void Start()
    {
        ai = (AI)GetComponentInParent(typeof(AI));
        fizyka = (Rigidbody2D)transform.GetComponentInParent(typeof(Rigidbody2D));

        // Units under a Player root hunt Wrog-tagged objects; all others hunt Player.
        if (transform.root.tag == "Player") id = "Wrog";
        else id = "Player";


        StartCoroutine(Oblicz());
    }

    // Podczas kontaktu z celem
    public void OnTriggerStay2D(Collider2D other)
    {
        if (!ai.nastepnyAtak) StartCoroutine(Atak(other.transform));
    }

    public IEnumerator Oblicz()
    {
        while (true)
        {
            if (!ai.nastepnyAtak)
            {
                // Only targets nearer than 20 count; stored distances are truncated, so after 7.9
                // is kept as 7, a later 7.5 does not replace it.
                int odleglosc = 20;
                Transform najblizszyCel = null;
                GameObject[] cele = GameObject.FindGameObjectsWithTag(id);
                for (int i = 0, q = cele.Length; i < q; i++)
                {
                    var dystans = Vector3.Distance(cele[i].transform.position, transform.position);
                    if(dystans < odleglosc)
                    {
                        odleglosc = (int)dystans;
                        najblizszyCel = cele[i].transform;
                    }
                }

                if(najblizszyCel)
                {
                    ai.cel = najblizszyCel;

                    if (!ai.model["Szkielet|walk"].enabled)
                        ai.model.Play("Szkielet|walk");
                }
            }

            yield return new WaitForSeconds(0.5f);
        }
    }

    public IEnumerator Atak(Transform other)
    {
        if (ai.cel != other) ai.cel = other;

        ai.Obrot(other.position);
        ai.model.Play("Szkielet|attack1");

        // Volume falls linearly with horizontal distance from Panel.kamera, e.g. 0.5 at half of
        // Panel.glosnosc.
        GetComponent<AudioSource>().volume = 1 - (Mathf.Abs(Panel.kamera.position.x - transform.position.x) / Panel.glosnosc);
        GetComponent<AudioSource>().Play();

        ai.nastepnyAtak = true;
        // The unit stays frozen for two atakCzas periods, with damage landing between them.
        fizyka.constraints = RigidbodyConstraints2D.FreezePosition;

        yield return new WaitForSeconds(ai.atakCzas);

        // The target may be destroyed during the wait.
        if (other) ((Dane)other.GetComponent("Dane")).Zaatakowano(ai.obrazenia, false);

        yield return new WaitForSeconds(ai.atakCzas);

        fizyka.constraints = RigidbodyConstraints2D.None;
        ai.nastepnyAtak = false;
    }
}
