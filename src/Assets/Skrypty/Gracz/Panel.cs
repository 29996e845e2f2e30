/*
 * Runs one battle scene for the player. Start builds the map from saved profile data, spawns
 * mirrored player and enemy towers that grow stronger with distance and stage, spawns the chosen
 * hero and sets up the UI, then starts the intro caption and the endless unit-wave loop. Update
 * sends editor mouse input and touch input into camera panning, screen-zone buttons (shop, hero
 * focus, spells) and hero move or target orders, all skipped while blokada is set. NowyObiekt and
 * Wyjdz pause and resume the game around an overlay. Punkty levels the hero, and Wskrzes respawns
 * it and reapplies the saved upgrades through Ulepsz.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Panel : MonoBehaviour
{
	/// <summary>
	/// Must hold at least six prefabs, because TworzJednostki calls Formacja with indices 0 to 5
	/// and szkolenie is sized from this array.
	/// </summary>
	public GameObject[] jednostki;
	public  int[]  koszt;
	public LayerMask maska;
	public LayerMask maskaGracz;
	public Text licznikText;
	public Text zlotoText;
	public GameObject menuPodreczne;
	public GameObject sklepik;
	public GameObject zdolnosciDrzewo;
	public GameObject expInfo;
	public GameObject krainaCzarow;
	[System.NonSerialized]
	public static float glosnosc = 15f;
	/// <summary>
	/// Camera pan limit on both sides and the x of unit and respawn spawns; Start sets it to
	/// granica minus 5.
	/// </summary>
	[System.NonSerialized]
	public static float max = 15f;
	/// <summary>
	/// While true, Update ignores all input; NowyObiekt sets it until Wyjdz, and Blokada sets it
	/// for 0.2 seconds.
	/// </summary>
	[HideInInspector]
	public bool blokada;
	[HideInInspector]
	public Transform canvas;
	[HideInInspector]
	public Transform canvasSkalowanie;
	[HideInInspector]
	public int idBohater;
	[HideInInspector]
	public int kopalnia = 20;
	[HideInInspector]
	public int przychod = 40;
	/// <summary>
	/// Time scale that Wyjdz restores; Wskrzes raises it to 2 during the respawn countdown.
	/// </summary>
	[HideInInspector]
	public int uplywCzasu = 1;
	[System.NonSerialized]
	public static int[] ulepszenia = new int[2];
	[HideInInspector]
	public int[] szkolenie;
	[HideInInspector]
	public int exp;
	[HideInInspector]
	public int zloto;
	[HideInInspector]
	public float ad;
	[HideInInspector]
	public float ap;
	[HideInInspector]
	public float armor;
	[HideInInspector]
	public float hp;
	[HideInInspector]
	public float pr;
	[HideInInspector]
	public float bonus;
	[HideInInspector]
	public float pa;
	/// <summary>
	/// Experience inside the current level, kept apart from the session total exp; poziom counts
	/// levels up to 18.
	/// </summary>
	[HideInInspector]
	public int pd;
	[HideInInspector]
	public int poziom;
	/// <summary>
	/// Learned level of each of the four spells; a spell button only fires when its entry is above
	/// zero.
	/// </summary>
	[HideInInspector]
	public int[] zaklecie = new int[4];
	Transform bohater;
	GameObject bohaterowie;
	float odleglosc = 1.25f;
	/// <summary>
	/// Frame countdown that drops each touch-free frame; a tap only becomes a move order once it
	/// reaches zero, so releases after drags or button presses are ignored.
	/// </summary>
	int okres;
	Vector2 pozycja;
	[System.NonSerialized]
	public static GameObject trup;
	[System.NonSerialized]
	public static Transform kamera;
	[System.NonSerialized]
	public static Transform graczBaza;
	[System.NonSerialized]
	public static Transform wrogBaza;
	
	public virtual IEnumerator Start()
	{
		// Statics outlive scene reloads, so the upgrade array is reset here.
		ulepszenia = new int[2];
		Time.timeScale = 1f;
		Camera.main.aspect = 16f / 9f;
		kopalnia = 20;
		przychod = 35;
		zloto = 250;
		zlotoText.text = zloto + "";
		kamera = transform;
		szkolenie = new int[jednostki.Length];
		canvas = GameObject.Find("Canvas").transform;
		canvasSkalowanie = GameObject.Find("CanvasSkalowanie").transform;
		int profil = PlayerPrefs.GetInt("Profil");
		Zasoby zasoby = (Zasoby)GetComponent(typeof(Zasoby));
		// Stage wraps over the available maps, e.g. stage 7 with 3 maps picks map 1.
		GameObject wzor = zasoby.mapy[PlayerPrefs.GetInt(profil + "Poziom") % zasoby.mapy.Length];
		GameObject mapa = (GameObject)Instantiate(wzor, wzor.transform.position, Quaternion.identity);
		// A map placed at x = -50 gives granica 50, max 45, towers at ±10, ±20, ±30, ±40 and bases
		// at ±48.
		float granica = mapa.transform.position.x * -1f;
		max = granica - 5f;
		List<Transform> wieze = new List<Transform>();
		// The sign flips after each player tower, so pairs alternate: at 10 the player tower sits
		// at y 0.625 and the enemy at -0.625, at 20 the other way round.
		float przesuniecie = 0.625f;
		for (int i = 10; i < granica; i += 10)
		{
			mapa = (GameObject)Instantiate(zasoby.wieze[0], new Vector2(i * -1f, przesuniecie), Quaternion.Euler(0f, 180f, -60f));
			wieze.Add(mapa.transform);
			przesuniecie *= -1f;
			mapa = (GameObject)Instantiate(zasoby.wieze[0], new Vector2(i, przesuniecie), Quaternion.Euler(0f, 180f, -60f));
			// The enemy copy moves itself and its child to the next layer, takes the enemy tag and
			// uses the enemy texture.
			mapa.layer++;
			mapa.tag = "Wrog";
			mapa.transform.GetChild(0).gameObject.layer++;
			mapa.GetComponent<Renderer>().material.mainTexture = zasoby.wiezeTekstura[0];
			wieze.Add(mapa.transform);
		}
		float mnoznikSily = 1f;
		float skala = 1f;
		int indeks = 0;
		float etap = PlayerPrefs.GetInt(profil + "Poziom");
		foreach (Transform item in wieze)
		{
			// The list holds player and enemy towers in pairs, so every pair after the first is
			// 1.8 times stronger and 0.15 larger, e.g. the third pair gets 3.24 and 1.3.
			if (indeks != 0 && indeks % 2 == 0)
			{
				mnoznikSily *= 1.8f;
				skala += 0.15f;
			}
			item.localScale *= skala;
			Dane dane = (Dane)item.GetComponent(typeof(Dane));
			dane.zdrowie = (dane.zdrowie + etap * 50f) * mnoznikSily;
			dane.pancerz = (dane.pancerz + etap * 10f) * mnoznikSily;
			dane.punkty = (int)((dane.punkty + etap * 5f) * mnoznikSily);
			((Wieza)item.GetChild(0).GetComponent(typeof(Wieza))).obrazenia = (((Wieza)item.GetChild(0).GetComponent(typeof(Wieza))).obrazenia + etap * 5f) * mnoznikSily;
			indeks++;
		}
		idBohater = PlayerPrefs.GetInt("Postac");
		bohaterowie = zasoby.bohaterowie[idBohater];
		bohater = ((GameObject)Instantiate(bohaterowie, new Vector2(0f, 0f), Quaternion.identity)).transform;
		Transform inter = canvas.Find("Inter");
		Transform czary = inter.Find("Zaklecia");
		// Each hero owns four consecutive spell icons, starting at idBohater * 4.
		for (int j = 0; j < 4; j++)
		{
			((Image)czary.GetChild(j).GetComponent(typeof(Image))).sprite = zasoby.ikonyZaklec[idBohater * 4 + j];
		}
		((Image)inter.Find("Ikona").GetComponent(typeof(Image))).sprite = zasoby.ikonyBohater[idBohater];
		trup = zasoby.trup;
		// The first option character turns shadows off and the second mutes music; the string
		// needs at least two characters.
		if (PlayerPrefs.GetString("Opcje").Substring(0, 1) == "1")
		{
			GameObject.Find("Directional light").GetComponent<Light>().shadows = LightShadows.None;
		}
		if (PlayerPrefs.GetString("Opcje").Substring(1, 1) == "1")
		{
			Destroy(GetComponent<AudioSource>());
		}
		else
		{
			GetComponent<AudioSource>().Play();
		}
		StartCoroutine(Napis(canvas.Find("Napis").GetComponent<Text>(), profil));
		StartCoroutine(TworzJednostki());
		// The upgrades read zasoby.mnoznik, so they have to run before Zasoby is destroyed on the
		// next line.
		yield return new WaitForSeconds(0.1f);
		PoczatkoweUlepszenia(zasoby.mnoznik, profil);
		Destroy(zasoby);
		graczBaza = GameObject.Find("GraczBaza").transform;
		float xGracz = (granica - 2f) * -1f;
		Vector3 position = graczBaza.position;
		position.x = xGracz;
		graczBaza.position = position;
		wrogBaza = GameObject.Find("WrogBaza").transform;
		float xWrog = granica - 2f;
		Vector3 position2 = wrogBaza.position;
		position2.x = xWrog;
		wrogBaza.position = position2;
		poziom = 1;
	}

	public virtual void Update()
	{
		// Mouse control is handled only in the editor; touch runs on every device.
		if (!blokada)
		{
			if (Application.isEditor)
			{
				Myszka();
			}
			if (Input.touchCount > 0)
			{
				Dotyk();
			}
			else
			{
				okres--;
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				NowyObiekt(menuPodreczne);
			}
		}
	}

	/// <summary>
	/// Shows the profile name and stage, fades alpha by 0.05 twenty times over one second, then
	/// hides it and opens the skill tree.
	/// </summary>
	public virtual IEnumerator Napis(Text napis, int profil)
	{
		napis.text = PlayerPrefs.GetString("Nazwa" + profil) + "\nStage: " + PlayerPrefs.GetInt(profil + "Poziom");
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < 20; i++)
		{
			napis.color = new Color(napis.color.r, napis.color.g, napis.color.b, napis.color.a - 0.05f);
			yield return new WaitForSeconds(0.05f);
		}
		napis.gameObject.SetActive(false);
		NowyObiekt(zdolnosciDrzewo);
	}

	public virtual void ZakonczRozgrywke()
	{
		GameObject.FindGameObjectWithTag("Reklama").SendMessage("Spam");
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Locks input, freezes time and hides the first canvas child and the scaled canvas; the opened
	/// overlay has to call Wyjdz to undo all of this.
	/// </summary>
	public virtual void NowyObiekt(GameObject nowy)
	{
		blokada = true;
		Time.timeScale = 0f;
		canvas.GetChild(0).gameObject.SetActive(false);
		canvasSkalowanie.gameObject.SetActive(false);
		GameObject obiekt = (GameObject)Instantiate(nowy, canvas.position, Quaternion.identity);
		obiekt.transform.SetParent(canvas);
		obiekt.transform.localScale = Vector3.one;
		krainaCzarow.SetActive(true);
	}

	/// <summary>
	/// okres = 5 keeps the touch that closed the overlay from being read as a move order.
	/// </summary>
	public virtual void Wyjdz(GameObject obiekt)
	{
		blokada = false;
		okres = 5;
		Time.timeScale = uplywCzasu;
		canvas.GetChild(0).gameObject.SetActive(true);
		canvasSkalowanie.gameObject.SetActive(true);
		Destroy(obiekt);
		krainaCzarow.SetActive(false);
	}

	/// <summary>
	/// Waits two seconds, then each wave adds income and spawns every trained group. The gap
	/// between waves starts at 5 seconds and grows by 0.5 each time.
	/// </summary>
	public virtual IEnumerator TworzJednostki()
	{
		int ilosc = jednostki.Length;
		float odstep = 4.5f;
		yield return new WaitForEndOfFrame();
		yield return new WaitForSeconds(2f);
		while (true)
		{
			pozycja = new Vector2(-max, 0f);
			zloto += przychod;
			zlotoText.text = zloto + "";
			int licznik = 0;
			for (int i = 0; i < ilosc; i++)
			{
				licznik += szkolenie[i];
			}
			// j is the number of five-unit columns rounded up, e.g. 12 units give 3 columns, so
			// the front starts at -max + 3.75 and columns are then laid backwards.
			int j = 0;
			for (; licznik > 0; j++)
			{
				licznik -= 5;
			}
			pozycja.x += j * odleglosc;
			// Group 4 spawns in the front columns and group 3 at the back.
			Formacja(4);
			Formacja(0);
			Formacja(5);
			Formacja(2);
			Formacja(1);
			Formacja(3);
			yield return new WaitForSeconds(odstep += 0.5f);
		}
	}

	/// <summary>
	/// Each column has five slots, y 0, 1.25, -1.25, 2.5, -2.5; after -2.5 the y resets to 0 and x
	/// steps back by odleglosc.
	/// </summary>
	public virtual void Formacja(int liczba)
	{
		for (int i = 0; i < szkolenie[liczba]; i++)
		{
			Instantiate(jednostki[liczba], pozycja, Quaternion.identity);
			if (pozycja.y <= -2f)
			{
				pozycja.y = 0f;
				pozycja.x -= odleglosc;
			}
			else if (pozycja.y > 0f)
			{
				pozycja.y *= -1f;
			}
			else
			{
				pozycja.y = (pozycja.y - odleglosc) * -1f;
			}
		}
	}

	/// <summary>
	/// Only counts while the hero exists. Level n ends once pd exceeds n*40+60, e.g. more than 100
	/// at level 1, and any surplus carries over. Each level-up refreshes hero stats and opens the
	/// skill tree.
	/// </summary>
	public virtual void Punkty(int punkty, Vector3 pozycja)
	{
		if (bohater)
		{
			exp += punkty;
			StartCoroutine(ExpInfo(punkty, pozycja));
			if (poziom < 18)
			{
				pd += punkty;
				if (pd > poziom * 40 + 60)
				{
					pd -= poziom * 40 + 60;
					poziom++;
					StartCoroutine(ExpInfo(0, bohater.position));
					((Bohater)bohater.GetChild(0).GetComponent(typeof(Bohater))).Statystyki();
					NowyObiekt(zdolnosciDrzewo);
				}
			}
		}
	}

	/// <summary>
	/// Adds this session's experience to all nine stored hero experience totals of the profile.
	/// </summary>
	public virtual void OnDestroy()
	{
		int profil = PlayerPrefs.GetInt("Profil");
		for (int i = 0; i < 9; i++)
		{
			PlayerPrefs.SetInt(profil + "" + i + "Exp", PlayerPrefs.GetInt(profil + "" + i + "Exp") + exp);
		}
	}

	/// <summary>
	/// Spawns the label 4 below and 5 toward the camera and raises it 0.05 per step for 40 steps;
	/// zero points shows the level-up text.
	/// </summary>
	public virtual IEnumerator ExpInfo(int punkty, Vector3 pozycja)
	{
		Transform obiekt = ((GameObject)Instantiate(expInfo, pozycja - new Vector3(0f, 4f, 5f), Quaternion.identity)).transform;
		obiekt.SetParent(canvasSkalowanie);
		if (punkty != 0)
		{
			((Text)obiekt.GetComponent(typeof(Text))).text = "+" + punkty + "EXP";
		}
		else
		{
			((Text)obiekt.GetComponent(typeof(Text))).text = "Level Up!";
		}
		for (int i = 0; i < 40; i++)
		{
			Vector3 position = obiekt.position;
			position.y = obiekt.position.y + 0.05f;
			obiekt.position = position;
			yield return new WaitForSeconds(0.025f);
		}
		Destroy(obiekt.gameObject);
	}

	/// <summary>
	/// A touch that begins is checked against viewport zones: the top-left corner opens the shop,
	/// and the bottom strip is hero focus on its left edge and spell buttons on its right.
	/// </summary>
	public virtual void Dotyk()
	{
		Touch touch = Input.GetTouch(0);
		if (touch.phase == TouchPhase.Began)
		{
			Vector3 ekran = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			int indeks = 0;
			if (ekran.y > 0.9f)
			{
				if (ekran.x < 0.12f)
				{
					NowyObiekt(sklepik);
					okres = 10;
				}
			}
			else if (ekran.y < 0.16f)
			{
				if (ekran.x < 0.07f)
				{
					WskazBohatera();
					StartCoroutine(Blokada());
					okres = 10;
				}
				else
				{
					// Thresholds 0.9, 0.8 and 0.7 map to spells 0, 1 and 3; the first threshold
					// passed whose spell is learned is cast. Rounding is used because repeated 0.1
					// steps leave prog slightly off 0.7.
					for (float prog = 0.9f; prog > 0.6f; prog -= 0.1f)
					{
						if (Mathf.Round(prog * 10f) == 7f)
						{
							indeks++;
						}
						if (ekran.x > prog && zaklecie[indeks] > 0)
						{
							bohater.SendMessage("Czar", indeks);
							StartCoroutine(Blokada());
							okres = 10;
							break;
						}
						indeks++;
					}
				}
			}
		}
		else
		{
			if (touch.phase == TouchPhase.Moved)
			{
				if (touch.deltaPosition.magnitude > 0.5f)
				{
					// Scales the drag by frame time over touch time, falling back to 0.1 when that
					// ratio is zero, NaN or infinite.
					float wspolczynnik = Time.deltaTime / touch.deltaTime;
					if (wspolczynnik == 0f || float.IsNaN(wspolczynnik) || float.IsInfinity(wspolczynnik))
					{
						wspolczynnik = 0.1f;
					}
					Vector2 przesuniecie = touch.deltaPosition * wspolczynnik;
					Vector3 ruch = new Vector3(-przesuniecie.x * 0.025f, 0f, 0f);
					transform.Translate(ruch);
					transform.position = new Vector3(Mathf.Clamp(transform.position.x, -max, max), -6f, -8f);
					okres = 2;
					return;
				}
			}
			// A zero-length 2D ray at the tapped world point picks a target on maska; a miss
			// clears the target, and the hero walks to the point unless it is stopped.
			if (touch.phase == TouchPhase.Ended && okres <= 0 && bohater)
			{
				Vector3 punkt = ((WyznaczanieDystansu)GetComponent(typeof(WyznaczanieDystansu))).GetWorldPositionOnPlane(touch.position);
				RaycastHit2D trafienie = Physics2D.Raycast(punkt, Vector2.zero, 100f, maska);
				Bohater bohater = (Bohater)this.bohater.GetChild(0).GetComponent(typeof(Bohater));
				if (!bohater.stop)
				{
					if (trafienie && trafienie.transform != null)
					{
						bohater.cel = trafienie.transform;
					}
					else if (bohater.cel)
					{
						bohater.cel = null;
					}
					bohater.Droga(punkt);
				}
				okres = 5;
			}
		}
	}

	/// <summary>
	/// Horizontal axis pans the camera within ±max. Clicks use the same screen zones as Dotyk;
	/// hero-focus and spell clicks return early, and any other click becomes a move or target
	/// order.
	/// </summary>
	public virtual void Myszka()
	{
		float x = Mathf.Clamp(transform.position.x + Input.GetAxis("Horizontal") * 0.5f, -max, max);
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
		if (Input.GetMouseButtonDown(0) && bohater)
		{
			Vector3 ekran = Camera.main.ScreenToViewportPoint(Input.mousePosition);
			int indeks = 0;
			if (ekran.y > 0.9f)
			{
				if (ekran.x < 0.12f)
				{
					NowyObiekt(sklepik);
					StartCoroutine(Blokada());
				}
			}
			else if (ekran.y < 0.16f)
			{
				if (ekran.x < 0.07f)
				{
					WskazBohatera();
					StartCoroutine(Blokada());
					return;
				}
				else
				{
					for (float prog = 0.9f; prog > 0.6f; prog -= 0.1f)
					{
						if (Mathf.Round(prog * 10f) == 7f)
						{
							indeks++;
						}
						if (ekran.x > prog && zaklecie[indeks] > 0)
						{
							this.bohater.SendMessage("Czar", indeks);
							StartCoroutine(Blokada());
							return;
						}
						indeks++;
					}
				}
			}
			Vector3 punkt = ((WyznaczanieDystansu)GetComponent(typeof(WyznaczanieDystansu))).GetWorldPositionOnPlane(Input.mousePosition);
			RaycastHit2D trafienie = Physics2D.Raycast(punkt, Vector2.zero, 100f, maska);
			Bohater bohater = (Bohater)this.bohater.GetChild(0).GetComponent(typeof(Bohater));
			if (!bohater.stop)
			{
				if (trafienie && trafienie.transform != null)
				{
					bohater.cel = trafienie.transform;
				}
				else if (bohater.cel)
				{
					bohater.cel = null;
				}
				bohater.Droga(punkt);
			}
		}
	}

	/// <summary>
	/// Starts a coroutine of this component by method name, e.g. "Wskrzes".
	/// </summary>
	public virtual void RozpocznijCoroutine(string nazwa)
	{
		StartCoroutine(nazwa);
	}

	/// <summary>
	/// Removes the hero and hides its UI, then counts 40 steps of one scaled second at double
	/// speed. It respawns the hero at -max and, after a frame, reapplies upgrades and repeats
	/// Statystyki once per level gained.
	/// </summary>
	public virtual IEnumerator Wskrzes()
	{
		bohater.SendMessage("WylaczCzas");
		Destroy(bohater.gameObject);
		canvas.Find("Inter").Find("Zaklecia").gameObject.SetActive(false);
		canvas.Find("Inter").Find("PasekZdrowia").gameObject.SetActive(false);
		uplywCzasu = 2;
		Time.timeScale = uplywCzasu;
		licznikText.enabled = true;
		for (int i = 40; i > 0; i--)
		{
			licznikText.text = i + "";
			yield return new WaitForSeconds(1f);
		}
		licznikText.enabled = false;
		uplywCzasu = 1;
		Time.timeScale = uplywCzasu;
		bohater = ((GameObject)Instantiate(bohaterowie, new Vector2(-max, 0f), Quaternion.identity)).transform;
		canvas.Find("Inter").Find("Zaklecia").gameObject.SetActive(true);
		canvas.Find("Inter").Find("PasekZdrowia").gameObject.SetActive(true);
		yield return new WaitForEndOfFrame();
		Ulepsz();
		for (int i = 1; i < poziom; i++)
		{
			((Bohater)bohater.GetChild(0).GetComponent(typeof(Bohater))).Statystyki();
		}
	}

	/// <summary>
	/// Centres the camera on the hero and starts a short lock unless input is already locked.
	/// </summary>
	public virtual void WskazBohatera()
	{
		if (!blokada)
		{
			StartCoroutine(Blokada());
		}
		float x = bohater.position.x;
		Vector3 position = transform.position;
		position.x = x;
		transform.position = position;
	}

	/// <summary>
	/// Stats 2, 0, 5 and 6 are flat bonuses. Stat 3 is a percent cut to the attack interval, e.g.
	/// 10 gives pa 0.9, stat 1 is bonus damage as a percent of ap, and stat 4 is a percent
	/// move-speed gain.
	/// </summary>
	public virtual void PoczatkoweUlepszenia(float[] mnoznik, int profil)
	{
		ad = PlayerPrefs.GetInt(profil + "" + idBohater + "Stat" + 2) * 1f * mnoznik[2];
		ap = PlayerPrefs.GetInt(profil + "" + idBohater + "Stat" + 0) * 1f * mnoznik[0];
		hp = PlayerPrefs.GetInt(profil + "" + idBohater + "Stat" + 5) * 1f * mnoznik[5];
		armor = PlayerPrefs.GetInt(profil + "" + idBohater + "Stat" + 6) * 1f * mnoznik[6];
		pa = (float)(1 - PlayerPrefs.GetInt(profil + "" + idBohater + "Stat" + 3) * 1f * mnoznik[3] / 100.0);
		bonus = ap * PlayerPrefs.GetInt(profil + "" + idBohater + "Stat" + 1) * 1f * mnoznik[1] / 100f;
		pr = PlayerPrefs.GetInt(profil + "" + idBohater + "Stat" + 4) * 1f * mnoznik[4] / 100f;
		Ulepsz();
	}

	/// <summary>
	/// Must run on every new hero instance, since each spawn starts from prefab stats.
	/// </summary>
	public virtual void Ulepsz()
	{
		Dane dane = (Dane)bohater.GetComponent(typeof(Dane));
		dane.zdrowie += hp;
		dane.maksymalneZdrowie += hp;
		dane.pancerz += armor;
		AI ai = (AI)bohater.GetComponent(typeof(AI));
		ai.obrazenia += ad + bonus;
		float predkoscAtaku = ai.predkoscAtaku;
		ai.predkoscAtaku *= pa;
		ai.atakCzas = ai.predkoscAtaku / 2f;
		// Old over new interval keeps the attack animation matched, e.g. 1 to 0.9 gives speed
		// about 1.11.
		ai.model["Szkielet|attack1"].speed = predkoscAtaku / ai.predkoscAtaku;
		ai.predkoscRuchu *= (1f + pr);
		ai.model["Szkielet|walk"].speed = ai.predkoscRuchu / 0.05f;
	}

	/// <summary>
	/// Short input lock so a button press is not also taken as a move order.
	/// </summary>
	public virtual IEnumerator Blokada()
	{
		blokada = true;
		yield return new WaitForSeconds(0.2f);
		blokada = false;
	}
}
