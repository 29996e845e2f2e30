using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ZakleciaArcio : MonoBehaviour
{
    // Obiekty
    public GameObject rycerzSwiatla;
    public GameObject rycerzSwiatlaEfekt;
    public GameObject leczenie;
    public GameObject wzmocnieniePancerza;
    /// <summary>
    /// Indexed by spell id 0–2 in Czas, so it needs at least three entries, in seconds.
    /// </summary>
    public float[] czas;

    // Dane
    int cios;               // Okres działania pasywki
    /// <summary>
    /// While true, the next tap or Czar call heals instead of casting.
    /// </summary>
    bool lecz;              // Czar leczący
    Panel panel;            // Panel klasy
    Text[] tekst;           // Tekst czasowy zaklęć
    Transform boskaTarcza;  // Efekt wzmocnienia pancerza
    GameObject heal;        // Efekt leczenia

    // Start
    public virtual IEnumerator Start()
    {
        // Pobierz dane
        panel = (Panel)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Panel));
        // Texts are looked up only after the first frame ends, so tekst stays null until then and
        // Czar or WylaczCzas called earlier fails on it.
        yield return new WaitForEndOfFrame();

        // Pobierz teksty
        Transform teksty = panel.canvas.Find("Inter").Find("Czas");
        // Expects three children under Inter/Czas, one per spell index 0–2, matching the clamp in
        // Czar.
        tekst = new Text[3];
        for (int i = 0; i < 3; i++)
            tekst[i] = (Text)teksty.GetChild(i).GetComponent(typeof(Text));
    }

    // Main loop
    public virtual void Update()
    {
        // Dotyk
        if (lecz && Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Ended && !panel.blokada)
                Wybrana(Input.GetTouch(0).position);

        // Test na pececie
        if (Application.isEditor && lecz && Input.GetMouseButtonDown(0) && !panel.blokada)
            Wybrana(Input.mousePosition);
    }

    // Zaklęcie główne
    virtual public void Czar(int i)
    {
        // Ogranicz i
        i = Mathf.Clamp(i, 0, 2);

        // Zaklęcie działa
        if (tekst[i].enabled) return;

        // Zaklęcia pod postacią
        if (lecz) Ranna();
        else

        // Zaklęcia bez celu
        {
            // Włączenie leczenia
            if (i == 0) lecz = true;

            // Zaklęcie wzmocnienia
            if (i == 1)
                StartCoroutine(WzmocnieniePancerza(i));
            
            // Wskrzeszenie rycerzy
            if (i == 2)
                StartCoroutine(RycerzeSwiatla());

            // Aktywacja pasywki na na basic
            if (panel.zaklecie[2] > 0)
                if (cios > 0) cios = 3;
                else StartCoroutine(Pasywa());

            // Włączenie czasu zaklęć
            if (i >= 1) StartCoroutine(Czas(i));
        }
    }

    // Metody zaklęć ----------------------

    // Zaklęcie leczneia
    virtual public IEnumerator Lecz(Dane dane)
    {
        // Wyłącz leczenie
        lecz = false;

        // Efekt wizualny
        heal = (GameObject)Instantiate(leczenie, dane.transform.position, Quaternion.Euler(-90,0,0));

        // Obliczanie regeneracji
        dane.zdrowie += 90 + (panel.zaklecie[0] - 1) * 60 + 1.5f * panel.ap + 0.1f * panel.hp;
        // Healing never raises health above maksymalneZdrowie.
        if (dane.zdrowie > dane.maksymalneZdrowie) dane.zdrowie = dane.maksymalneZdrowie;

        // Włączenie czasu
        StartCoroutine(Czas(0));

        // Czekanie na zakończenie i zniszczenia efektu wizualnego
        yield return new WaitForSeconds(1.2f);
        // OnDestroy also destroys heal if the object dies within these 1.2 seconds.
        Destroy(heal);
    }

    // Zaklęcie celu
    virtual public void Wybrana(Vector2 miejsce)
    {
        // Sprawdzanie czy kliknięo w przycisk
        Vector3 castPoint = Camera.main.ScreenToViewportPoint(miejsce);
        // Returns when the viewport point lies inside x 0.8–0.9, y below 0.16, so a tap there,
        // e.g. (0.85, 0.1), picks no target, while (0.5, 0.1) does.
        if (!(castPoint.x >= 0.9f || castPoint.x <= 0.8f || castPoint.y >= 0.16f))
            return;

        // Punkt rzutu
        Vector3 touchPos = ((WyznaczanieDystansu)panel.gameObject.GetComponent(typeof(WyznaczanieDystansu))).GetWorldPositionOnPlane(miejsce);

        // Wypuszczenie rzutu
        RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero, 100, panel.maskaGracz);

        // Sprawdzenie czy trafiono kogoś wartościoego leczenia
        if (hit && hit.transform)
            StartCoroutine(Lecz((Dane)hit.transform.GetComponent(typeof(Dane))));
    }

    // Zaklęcie leczenia najbardziej rannego sprzymierzeńca
    virtual public void Ranna()
    {
        // Deklaracja pomocniczych
        float najwiekszyBrak = -1;
        // najwiekszyBrak starts at -1 so an ally at full health (brak 0) can still be picked; with
        // no one within radius 3, wybrany stays null and is passed to Lecz as is.
        Dane wybrany = null;

        // Wyszukaj najbardziej rannego w pobliżu
        foreach(RaycastHit2D hit in Physics2D.CircleCastAll(transform.position, 3, Vector2.zero, 100, panel.maskaGracz))
        {
            // Pobranie danych
            Dane dane = (Dane)hit.transform.GetComponent(typeof(Dane));
            float brak = dane.maksymalneZdrowie - dane.zdrowie;

            // Porównaj
            if (brak > najwiekszyBrak)
            {
                najwiekszyBrak = brak;
                wybrany = dane;
            }
        }

        // Rozpoczęcie leczenia
        StartCoroutine(Lecz(wybrany));
    }

    // Zaklęcie bossa
    virtual public IEnumerator RycerzeSwiatla()
    {
        // Numer zaklęcia ---
        int id = 3;

        // Efekty wizualnie ---
        for (int i = 0; i < 2; i++)
            Instantiate(rycerzSwiatlaEfekt, transform.GetChild(0).GetChild(i).position, Quaternion.Euler(-90,0,0));
        // Knights spawn 0.8 s after the effects at the same two child points, so child 0 needs at
        // least two children.
        yield return new WaitForSeconds(0.8f);

        // Wskrzeszanie rycerzy
        float rozmiar = (panel.zaklecie[id] - 1) * 0.2f;
        // Example: zaklecie[3] = 1, ad = 100 gives wartosc 35, so each knight gets +525 health,
        // +105 damage and no extra scale.
        float wartosc = 20 + (panel.zaklecie[id] - 1) * 10 + 0.15f * panel.ad;
        for (int i = 0; i < 2; i++)
        {
            // Nowy rycerz
            Transform rycerz = ((GameObject)Instantiate(
                rycerzSwiatla,
                transform.GetChild(0).GetChild(i).position,
                transform.rotation)
            ).transform;

            // Ustawienienie statystyk
            ((Dane)rycerz.GetComponent(typeof(Dane))).zdrowie += wartosc * 15;
            ((AI)rycerz.GetComponent(typeof(AI))).obrazenia += wartosc * 3;

            // Dostowowanie wyglądu
            rycerz.localScale += new Vector3(rozmiar, rozmiar, rozmiar);
        }
    }

    // Zakończenie przywołania bossa
    virtual public IEnumerator ZakonczTeleportacja()
    {
        // Czekanie
        yield return new WaitForSeconds(10);

        // Zakończenie
        ((AI)GetComponent(typeof(AI))).obrazenia -= 10;
        transform.localScale -= new Vector3(0.2f, 0.2f, 0.2f);
    }

    // Zaklęcie tarczy
    virtual public IEnumerator WzmocnieniePancerza(int i)
    {
        // Dodanie efektu
        boskaTarcza = ((GameObject)Instantiate(
            wzmocnieniePancerza,
            transform.position,
            Quaternion.Euler(-90,0,0))
        ).transform;

        // Dodanie do pancerza
        ((Dane)GetComponent(typeof(Dane))).pancerz += panel.zaklecie[i] * 70 + panel.armor;

        // Oczekiwanie
        float czas = Time.time;
        // The shield follows the caster every frame for 5 seconds; the armor removed at the end is
        // recomputed from zaklecie[1] and armor, matching the added amount only if those are
        // unchanged.
        while (czas + 5 > Time.time)
        {
            // Pozycja tarczy
            boskaTarcza.position = transform.position;

            // Oczekiwanie
            yield return new WaitForEndOfFrame();
        }

        // Zakończenie wzmocnienia
        ZakonczWzmocnienie();
    }

    // Zakończenie tarczy
    virtual public void ZakonczWzmocnienie()
    {
        // Wyłączenie wzmocnienia
        ((Dane)GetComponent(typeof(Dane))).pancerz -= panel.zaklecie[1] * 70 + panel.armor;

        // Usunięcie tarczy
        Destroy(boskaTarcza.gameObject);
    }

    // Global methods ---------------------

    // OnDestroy
    virtual public void OnDestroy()
    {
        // Dostosuj pancerz
        if (boskaTarcza) ZakonczWzmocnienie();

        // Anuluj animację leczenia
        if (heal) Destroy(heal);

        // Zakończ atak
        if (cios > 0) ZakonczPasywe();
    }

    // Ulepszenie ataków
    virtual public IEnumerator Pasywa()
    {
        // Włączenie efektu
        cios = 3;
        ((Image)panel.canvas.Find("Inter").Find("Zaklecia").Find("E").GetComponent(typeof(Image))).enabled = true;

        // Wzmocnienie
        AI ai = (AI)GetComponent(typeof(AI));
        // Example: zaklecie[2] = 1, ap = 50 gives 40 + 29 + 10 = 79. ZakonczPasywe subtracts this
        // from current values, so both match only while zaklecie[2] and ap stay unchanged.
        ai.obrazenia += 40 - (panel.zaklecie[2] - 30) + 0.2f * panel.ap;

        // Oczekiwanie
        while (cios > 0)
        {
            // Oczekiwanie
            yield return new WaitForSeconds(0.1f);

            // Cios ponownie
            if (!ai.nastepnyAtak) continue;

            // Redukuj licznik
            cios--;

            // Czekaj na animację ataku
            if (cios > 0)
                yield return new WaitForSeconds(ai.predkoscAtaku);
        }

        // Wyłączenie efektu
        ((Image)panel.canvas.Find("Inter").Find("Zaklecia").Find("E").GetComponent(typeof(Image))).enabled = false;

        // Zakończenie
        ZakonczPasywe();
    }

    // Wyłączenie ulepszenia ataków
    virtual public void ZakonczPasywe() => ((AI)GetComponent(typeof(AI))).obrazenia -= 40 - (panel.zaklecie[2] - 30) + 0.2f * panel.ap;

    // Zakończ odliczanie zaklęcia
    virtual public IEnumerator Czas(int id)
    {
        // Włącz czas
        tekst[id].enabled = true;

        // Odliczaj
        float czas = this.czas[id];
        while (czas > 0)
        {
            // Shows one decimal, e.g. 2.96 becomes 3.
            tekst[id].text = Mathf.Round(czas * 10) / 10 + "";
            yield return new WaitForSeconds(0.1f);
            // Counts down in 0.1 s steps, about 50 steps for 5 seconds.
            czas -= 0.1f;
        }

        // Wyłącz czasy
        tekst[id].enabled = false;
    }

    // Wyłączenie wszystkich tekstów
    virtual public void WylaczCzas()
    {
        for (int i = 0; i < tekst.Length; i++)
            tekst[i].enabled = false;
    }

    // Blokada zaklęć
    virtual public IEnumerator Blokada()
    {
        // For 0.1 s Update ignores taps, so the tap that hit a button does not also pick a heal
        // target.
        panel.blokada = true;
        yield return new WaitForSeconds(0.1f);
        panel.blokada = false;
    }
}
