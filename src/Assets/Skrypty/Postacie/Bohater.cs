/*
 * Gives a hero on a parent AI unit health regeneration with an on-screen bar, automatic attacks on
 * enemies entering its trigger, and move orders. Trigger entries collect candidates and start one
 * Oblicz at a time. Oblicz freezes the body, winds up, strikes and recovers, and Stan then resets
 * it. Droga sets the destination, and Spr holds blokada until the hero is close, cancelling
 * pending attacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Bohater : MonoBehaviour
{
    public GameObject pocisk;
    public float[] statyPoziom;
    [HideInInspector]
    public AI ai;
    [HideInInspector]
    public Transform cel;
    [HideInInspector]
    public bool stop;
    private bool blokada;
    private Rigidbody2D fizyka;
    private bool spr;
    private List<Transform> wrogowie;
    private float zasieg;

    public Bohater()
    {
        wrogowie = new List<Transform>();
    }

    public virtual IEnumerator Start()
    {
        ai = GetComponentInParent<AI>();
        fizyka = GetComponentInParent<Rigidbody2D>();
        // Gives the parent AI's Start time to create punkt and find model.
        yield return new WaitForEndOfFrame();
        ai.punkt.position = transform.position;
        ai.model.Play("Szkielet|stand");

        yield return new WaitForSeconds(.1f);
        StartCoroutine("Zdrowie");
    }

    public virtual IEnumerator Zdrowie()
    {
        Dane dane = GetComponentInParent<Dane>();
        RectTransform Pasek = GameObject.Find("Canvas").transform.Find("Inter").Find("PasekZdrowia").GetChild(0).GetComponent<Image>().rectTransform;
        // The maximum is captured once, so Statystyki restarts this coroutine after raising it.
        float maxHP = dane.maksymalneZdrowie;

        Paski(dane, Pasek.parent, new Vector3(-400, -332));
        while (true)
        {
            // Regenerates a 400th of the maximum every 0.1 s, so an empty bar refills in about 40
            // s.
            dane.zdrowie += maxHP / 400;
            if (maxHP < dane.zdrowie)
                dane.zdrowie = maxHP;
            float width = (dane.zdrowie / maxHP) * 250f;
            Vector2 rozmiar = Pasek.sizeDelta;
            rozmiar.x = width;
            Pasek.sizeDelta = rozmiar;
            Vector3 polozenie = Pasek.localPosition;
            // Shifts the center by half the lost width, e.g. half health gives width 125 and x
            // −462.5.
            polozenie.x = -400 - (250 - width) / 2;
            Pasek.localPosition = polozenie;
            yield return new WaitForSeconds(.1f);

        }
    }

    public virtual void Paski(Dane dane, Transform pasekZdrowia, Vector3 pozycja)
    {
        // Keeps only the fill (child 0) and the mark template (child 1).
        int num = pasekZdrowia.childCount - 1;
        while (num > 1)
        {
            Transform child = pasekZdrowia.GetChild(num);
            GameObject.Destroy(child.gameObject);
            num--;
        }
        pozycja.x = pozycja.x - 125;
        GameObject pasek = pasekZdrowia.GetChild(1).gameObject;
        pasek.name = "Przerwa";
        pasek.GetComponent<Image>().enabled = true;
        // Rounds the maximum up to a multiple of 100, e.g. 350 becomes 400, so hp counts 100-point
        // segments.
        num = 0;
        while (num < dane.maksymalneZdrowie)
        {
            num += 100;
        }
        float hp = num * .01f;
        float width = 250f / hp;
        // Marks get thinner as segments multiply: 4 segments give 5, 16 give 2.
        float height = Mathf.Clamp(Mathf.Round(6f - hp * .25f), 2f, 5f);
        Vector2 rozmiar = pasek.GetComponent<Image>().rectTransform.sizeDelta;
        rozmiar.x = height;
        pasek.GetComponent<Image>().rectTransform.sizeDelta = rozmiar;
        num = 1;
        // Places hp − 1 marks from the left end at −525, e.g. 4 segments of 62.5 give three marks.
        while (num < hp)
        {
            Transform przerwa = ((GameObject)GameObject.Instantiate(pasek, Vector2.zero, Quaternion.identity)).transform;
            przerwa.SetParent(pasekZdrowia);
            przerwa.localPosition = pozycja + (Vector3)new Vector2(width * num, 0f);
            przerwa.localScale = Vector3.one;
            num++;
        }
        Destroy(pasek);
    }

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        // Enemies are only collected when no explicit target was given.
        if (!cel)
            wrogowie.Add(other.transform);

        if (!spr)
        {
            spr = true;
            if (!stop)
                StartCoroutine("Oblicz");
            else
                StartCoroutine(Odczekaj());
        }
    }

    public virtual IEnumerator Odczekaj()
    {
        while (stop)
            yield return new WaitForEndOfFrame();

        StartCoroutine("Oblicz");
    }

    public virtual IEnumerator Oblicz()
    {
        ai.nastepnyAtak = true;
        Transform najblizszyCel;
        if (!cel)
        {
            yield return new WaitForEndOfFrame();

            int odleglosc = 100;
            najblizszyCel = null;
            // Chooses the nearest collected enemy within 100 units; destroyed entries are skipped.
            foreach (Transform other in wrogowie)
            {
                if (!other)
                    continue;

                float dystans = Vector3.Distance(other.position, transform.position);

                if (dystans < odleglosc)
                {
                    odleglosc = (int)dystans;
                    najblizszyCel = other;
                }

            }



        }
        else
            najblizszyCel = this.cel;

        ai.model.Play("Szkielet|attack1");
        // The body is frozen and the trigger switched off so no new candidates or sequences start
        // mid-attack.
        fizyka.constraints = RigidbodyConstraints2D.FreezePosition;
        GetComponent<CircleCollider2D>().enabled = false;
        float czas = ai.atakCzas;
        while (czas > 0)
        {
            // A move order that sets blokada cancels the windup before any damage.
            if (blokada)
            {
                Stan();
                ai.model.Play("Szkielet|walk");
                yield break;
            }
            yield return new WaitForSeconds(.1f);
            czas -= .1f;
        }


        if (najblizszyCel)
        {
            ai.Obrot(najblizszyCel.position);
            // Volume falls the further the hero is left of the camera, scaled by Panel.glosnosc.
            GetComponent<AudioSource>().volume = 1 - (Panel.kamera.position.x - transform.position.x) / Panel.glosnosc;
            GetComponent<AudioSource>().Play();

            // A projectile prefab delivers the damage itself; otherwise armor-reduced damage
            // applies at once.
            if (pocisk) StworzPocisk(najblizszyCel);
            else najblizszyCel.GetComponent<Dane>().Zaatakowano(ai.obrazenia, false);

        }

        czas = ai.atakCzas;
        while (czas > 0)
        {
            if (blokada)
            {
                ai.model.Play("Szkielet|walk");
                break;
            }

            yield return new WaitForSeconds(.1f);
            czas -= .1f;
        }
        Stan();



    }



    /// <summary>
    /// Unfreezes, re-enables the trigger unless a move is under way, and forgets collected enemies
    /// so the next trigger starts afresh.
    /// </summary>
    public virtual void Stan()
    {

        if (!ai.model["Szkielet|walk"].enabled)
            ai.model.Play("Szkielet|stand");

        fizyka.constraints = RigidbodyConstraints2D.None;
        if (!blokada)
            GetComponent<CircleCollider2D>().enabled = true;

        wrogowie.Clear();
        spr = false;
        ai.nastepnyAtak = false;


    }

    public virtual void StworzPocisk(Transform other)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(this.pocisk, transform.GetChild(0).position, Quaternion.identity);
        obj.GetComponent<Pocisk>().Aplikuj(ai.obrazenia, other);
    }

    /// <summary>
    /// An explicit target is approached to within 3 units, a plain point to within 0.5.
    /// </summary>
    public virtual void Droga(Vector3 pozycja)
    {
        if (cel)
        {
            ai.cel = cel;
            ai.punkt.position = cel.position;
            zasieg = 3;
        }
        else
        {
            ai.punkt.position = pozycja;
            ai.cel = ai.punkt;
            zasieg = .5f;
        }

        if (!blokada) StartCoroutine(Spr());
        if (!ai.nastepnyAtak && !ai.model["Szkielet|walk"].enabled)
            ai.model.Play("Szkielet|walk");
    }

    public virtual IEnumerator Spr()
    {
        // Polls every 0.4 s until within zasieg; meanwhile blokada cancels attacks.
        if (Vector2.Distance(transform.position, ai.cel.position) > zasieg)
        {
            blokada = true;
            GetComponent<CircleCollider2D>().enabled = false;
            yield return new WaitForSeconds(.4f);

            while (Vector2.Distance(transform.position, ai.cel.position) > zasieg)
                yield return new WaitForSeconds(.4f);

            blokada = false;
            GetComponent<CircleCollider2D>().enabled = true;

        }
        ai.model.Play("Szkielet|stand");

    }

    /// <summary>
    /// statyPoziom holds health, armor and damage at indices 0, 1 and 2; health rises now and at
    /// maximum.
    /// </summary>
    public virtual void Statystyki()
    {
        Dane dane = GetComponentInParent<Dane>();
        dane.zdrowie += statyPoziom[0];
        dane.maksymalneZdrowie += statyPoziom[0];
        dane.pancerz += statyPoziom[1];
        ai.obrazenia += statyPoziom[2];

        StopCoroutine("Zdrowie");
        StartCoroutine("Zdrowie");
    }
}
