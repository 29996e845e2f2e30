/*
 * Drives a unit. Start finds the animated model, places a waypoint object at the opposing base and
 * adds damage upgrades, and Update turns toward and steps to the current target. When the target
 * disappears, the unit falls back to its waypoint, moved to the unit's own height.
 */
using UnityEngine;

[System.Serializable]
public class AI : MonoBehaviour
{
    public float obrazenia;
    public float predkoscAtaku;
    public float predkoscRuchu;
    [HideInInspector]
    public float atakCzas;
    [HideInInspector]
    public bool nastepnyAtak;
    [HideInInspector]
    public Transform cel;
    [HideInInspector]
    public Animation model;
    [HideInInspector]
    public Transform punkt;

    public virtual void Start()
    {
        model = transform.Find("Model").GetComponent<Animation>();
        this.punkt = new GameObject().transform;
        if (this.tag == "Player" || this.tag == "PlayerFly")
        {
            if (Panel.wrogBaza)
                this.punkt.position = Panel.wrogBaza.position;
        }
        else
            this.punkt.position = Panel.graczBaza.position;

        // Layer parity picks whose upgrade table applies; each level adds 10 damage.
        if (this.gameObject.layer % 2 == 0)
            obrazenia += Panel.ulepszenia[0] * 10;
        else
            obrazenia += SI.ulepszenia[0] * 10;

        // Bohater.Oblicz waits atakCzas before striking and again after, so one attack takes
        // predkoscAtaku, e.g. 2 gives 1 s each.
        atakCzas = predkoscAtaku / 2;
    }

    public virtual void Update()
    {

        if (cel)
        {
            Obrot(cel.position);
            if (!nastepnyAtak)
                GetComponent<Rigidbody2D>().position = Vector2.MoveTowards(transform.position, cel.position, predkoscRuchu);
        }

        else if (!cel)
        {
            Vector3 punkt = this.punkt.position;
            punkt.y = transform.position.y;
            this.punkt.position = punkt;
            this.cel = this.punkt;
            if (!model["Szkielet|walk"].enabled)
                this.model.Play("Szkielet|walk");
        }

    }

    public virtual void Obrot(Vector3 punkt)
    {

        // Turns about z so the local x axis faces the point, e.g. one straight above gives 90°.
        if (Vector2.Distance(punkt, transform.position) <= 0.2f)
            return;

        Vector3 directionPos = punkt - transform.position;
        float angle = Mathf.Atan2(directionPos.y, directionPos.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);


    }
}
