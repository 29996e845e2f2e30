/*
 * Runs three abilities for the hero. Czar(0) arms Deszcz, which waits for a tap, walks the AI
 * component to that point and casts zamiec there three times, damaging panel.maska units. Czar(1)
 * spawns a zywiolak unit, and Czar(2) marks nearby panel.maskaGracz units with teleportacja
 * effects, then raises their obrazenia, zdrowie and scale. Czas runs each cooldown, and an enabled
 * cooldown Text doubles as the "still recharging" flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class ZakleciaJayna : MonoBehaviour
{
    public GameObject teleportacja, zamiec, zywiolak;
    /// <summary>
    /// Base cooldown in seconds for each ability index, shortened in Czas.
    /// </summary>
    public float[] czas;
    /// <summary>
    /// Set by Czar(0) and cleared by ZakonczDeszcz; while true, Update waits for a target tap and
    /// Czar refuses every ability.
    /// </summary>
    private bool deszcz;
    private Panel panel;
    private Text[] tekst;
    /// <summary>
    /// True while a Deszcz coroutine runs, so further taps start no second cast.
    /// </summary>
    private bool spr;
    private GameObject lodowaBurza;
    private GameObject[] teleport = new GameObject[0];

    public IEnumerator Start()
    {
        panel = (Panel)GameObject.FindGameObjectWithTag("MainCamera").GetComponent("Panel");

        // tekst stays null until this wait ends, so Czar must not be called earlier.
        yield return new WaitForEndOfFrame();

        Transform teksty = panel.canvas.Find("Inter").Find("Czas");
        tekst = new Text[3];
        // The first three children of Inter/Czas become the labels for ability indexes 0, 1 and 2,
        // in that order.
        for(var i = 0; i < 3; i++) tekst[i] = (Text)teksty.GetChild(i).GetComponent("Text");
    }

    public void Update()
    {
        if (deszcz && !spr && Input.touchCount == 1) if (Input.GetTouch(0).phase == TouchPhase.Ended && !panel.blokada) StartCoroutine(Deszcz(Input.GetTouch(0).position));
        if (Application.isEditor && deszcz && !spr && Input.GetMouseButtonDown(0) && !panel.blokada) StartCoroutine(Deszcz(Input.mousePosition));
    }

    public void Czar(int i)
    {
        // Out-of-range indexes are clamped, so 5 casts ability 2.
        i = Mathf.Clamp(i, 0, 2);
        if (deszcz || tekst[i].enabled) return;

        // Ability 0 only arms targeting here and its cooldown starts from ZakonczDeszcz, while 1
        // and 2 start cooling down at once.
        if (i == 0) deszcz = true;
        if (i == 1) Zywiolak(i);
        if (i == 2) StartCoroutine(Teleportacja());
        if (i >= 1) StartCoroutine(Czas(i));
    }

    public IEnumerator Deszcz(Vector2 pozycja)
    {
        spr = true;
        pozycja = ((WyznaczanieDystansu)GameObject.FindGameObjectWithTag("MainCamera").GetComponent("WyznaczanieDystansu")).GetWorldPositionOnPlane(pozycja);
        AI ai = (AI)GetComponent("AI");
        ai.punkt.position = pozycja;
        // Later checks cancel the cast if punkt moves or cel is pointed elsewhere, such as by a
        // new move order.
        ai.cel = ai.punkt;
        if (!ai.model["Szkielet|walk"].enabled) ai.model.Play("Szkielet|walk");
        ((Bohater)transform.GetChild(0).GetComponent("Bohater")).enabled = false;
        ((CircleCollider2D)transform.GetChild(0).GetComponent("CircleCollider2D")).enabled = true;
        StopCoroutine("Oblicz");

        yield return new WaitForSeconds(0.1f);

        // Walks until within 5 units, polling every 0.3 s.
        while (Vector2.Distance(transform.position, ai.cel.position) > 5)
        {
            if (ai.punkt.position != (Vector3)pozycja || ai.cel != ai.punkt)
            {
                ZakonczDeszcz();
                yield break;
            }
            yield return new WaitForSeconds(0.3f);
        }

        Vector3 aktualnaPozycja = transform.position;
        // punkt is pinned to where the hero stopped, so a move order during the waves is
        // detectable below.
        ai.punkt.position = aktualnaPozycja;

        // Level 3 with ap 100 gives 60 + 70 + 35 = 165 per wave.
        var dmg = (60 + (panel.zaklecie[0] - 1) * 35) + (0.35f * panel.ap);
        lodowaBurza = (GameObject)Instantiate(zamiec, pozycja, Quaternion.Euler(-90, 0, 0));
        var animacja = lodowaBurza.GetComponent<Animation>()["Szkielet|spell"].length;

        for(var i = 0; i < 3; i++)
        {
            ai.model.Play("Szkielet|spell1");
            ai.Obrot(pozycja);
            yield return new WaitForSeconds(animacja);

            if (aktualnaPozycja != ai.punkt.position || ai.cel != ai.punkt)
            {
                Destroy(lodowaBurza);
                ZakonczDeszcz();
                yield break;
            }

            // A zero-length circle cast of radius 1 acts as an overlap test at the target point.
            RaycastHit2D[] jednostki = Physics2D.CircleCastAll(pozycja, 1, Vector2.zero, 100, panel.maska);
            foreach(RaycastHit2D jednostka in jednostki)
            {
                ((Dane)jednostka.transform.GetComponent("Dane")).Zaatakowano(dmg, true);
            }
        }
        ZakonczDeszcz();
    }

    public void OnDestroy()
    {
        // Ends an unfinished Deszcz and removes teleport effects still attached to targets.
        if (lodowaBurza) ZakonczDeszcz();
        foreach(GameObject tel in teleport) Destroy(tel);
    }

    public void ZakonczDeszcz()
    {
        Destroy(lodowaBurza);
        deszcz = false;
        spr = false;
        ((Bohater)transform.GetChild(0).GetComponent("Bohater")).enabled = true;
        StartCoroutine(Czas(0));
    }

    public IEnumerator Teleportacja()
    {
        AI ai = (AI)GetComponent("AI");
        ai.punkt.position = transform.position;
        ai.cel = ai.punkt;
        ((Bohater)transform.GetChild(0).GetComponent("Bohater")).stop = true;
        ((CircleCollider2D)transform.GetChild(0).GetComponent("CircleCollider2D")).enabled = false;
        StopCoroutine("Oblicz");

        // Every panel.maskaGracz collider within radius 2 of the hero is collected, the hero
        // included if it matches.
        RaycastHit2D[] jednostki = Physics2D.CircleCastAll(transform.position, 2, Vector2.zero, 100, panel.maskaGracz);
        Transform[] komponent = new Transform[jednostki.Length];
        for (var i = 0; i < komponent.Length; i++) komponent[i] = jednostki[i].transform;

        var a = 0;

        teleport = new GameObject[jednostki.Length];
        foreach (Transform cel in komponent)
        {
            if (cel == gameObject) continue;
            teleport[a] = (GameObject)Instantiate(teleportacja, cel.position, Quaternion.Euler(-90, 0, 0));
            teleport[a].transform.parent = cel;
            a++;
        }

        ai.model.Play("Szkielet|spell1");
        yield return new WaitForSeconds(teleport[0].GetComponent<Animation>()["Szkielet|start"].length);

        a = -1;

        // Level 2 with ap 50 gives 20 + 10 + 10 = 40 added to obrazenia, and 200 to zdrowie.
        var wartosc = (20 + (panel.zaklecie[3] - 1) * 10) + (0.2f * panel.ap);

        foreach (Transform cel in komponent)
        {
            a++;
            // Targets destroyed during the wait are skipped.
            if (!cel) continue;

            Destroy(teleport[a]);
            if (cel == transform || !cel.GetComponent("AI")) continue;

            ((AI)cel.GetComponent("AI")).obrazenia += wartosc;
            ((Dane)cel.GetComponent("Dane")).zdrowie += wartosc * 5;
            // Growth stacks, so each cast adds another 0.2 on every axis.
            cel.localScale = cel.localScale + new Vector3(0.2f, 0.2f, 0.2f);
        }

        // Reset so OnDestroy does not touch effects already destroyed.
        teleport = new GameObject[0];
        ((Bohater)transform.GetChild(0).GetComponent("Bohater")).stop = false;
        ((Bohater)transform.GetChild(0).GetComponent("Bohater")).Stan();
    }

    public void Zywiolak(int i)
    {
        ((AI)GetComponent("AI")).model.Play("Szkielet|spell2");
        var gobo = (GameObject)Instantiate(zywiolak, transform.GetChild(0).GetChild(0).position, transform.rotation);
        var reduk = panel.zaklecie[i] * 0.1f;
        gobo.transform.localScale = gobo.transform.localScale + new Vector3(reduk, reduk, reduk);
        // reduk is reused as base power: level 3 gives 70, adding 490 plus 20% of panel.hp to
        // zdrowie and 70 plus 40% of ap to obrazenia.
        reduk = 30 + (panel.zaklecie[i] - 1) * 20;
        ((Dane)gobo.GetComponent("Dane")).zdrowie += (reduk * 7) + (0.2f * panel.hp);
        ((AI)gobo.GetComponent("AI")).obrazenia += reduk + (0.4f * panel.ap);
    }

    public IEnumerator Czas(int id)
    {
        // Each level of panel.zaklecie[2] cuts 10%; with czas 10 at level 2 the countdown starts
        // at 8.
        var odnowienie = 1 - (panel.zaklecie[2] * 0.1f);
        tekst[id].enabled = true;
        for (float i = czas[id] * odnowienie; i > 0; i -= 0.1f)
        {
            tekst[id].text = Mathf.Round(i*10)/10 + "";
            yield return new WaitForSeconds(0.1f);
        }
        // Disabling the label is what lets Czar cast this index again.
        tekst[id].enabled = false;
    }

    public void WylaczCzas()
    {
        // A hidden label lets Czar cast that ability again at once.
        foreach (Text txt in tekst) txt.enabled = false;
    }

    public IEnumerator Blokada()
    {
        // For these 0.1 s Update ignores taps and clicks.
        panel.blokada = true;

        yield return new WaitForSeconds(0.1f);

        panel.blokada = false;
    }
}
