/*
 * Drives the main menu: it shows one panel of okno at a time, turns the camera around the
 * displayed hero model, and keeps profiles, option toggles, the chosen hero and per-profile stats
 * in PlayerPrefs. Stat and experience keys are built from the stored Profil and Postac ints, so
 * the upgrade buttons and labels act on whichever profile and hero were last saved. Start fills
 * mnoznik, caches the punkty and bonus labels from okno[5], and spawns the first hero, which later
 * upgrade and panel calls rely on.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Menu : MonoBehaviour {

	public GameObject[] bohaterowie;
	public GameObject[] okno;
	public int[] cena;
	public float[] mnoznik;
	/// <summary>
	/// Seven labels showing each stat's bonus, taken from children 7 to 13 of okno[5].
	/// </summary>
	private Text[] bonus = new Text[7];
	private Text punkty;
	private Transform bohater;
	private int id;
	private Transform kamera;
	private Vector3 pozycja;
	private int profil;
	private Text stary;
	/// <summary>
	/// Index of the next hero Bohater will spawn; it advances after each spawn and wraps to 0.
	/// </summary>
	private int q;
	public void Start() {
		Time.timeScale = 1;
		Camera.main.aspect = 16f / 9f;
		kamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		mnoznik[0] = 12;
		mnoznik[1] = 5;
		mnoznik[2] = 7;
		mnoznik[3] = 5;
		mnoznik[4] = 5;
		mnoznik[5] = 30;
		mnoznik[6] = 10;
		// Opcje holds one '0' or '1' character per setting, and padding it to two characters keeps
		// the Substring calls in range.
		if (PlayerPrefs.GetString("Opcje").Length < 2) {
			PlayerPrefs.SetString("Opcje", "00");
		}
		AktualizacjaUstawienia();
		// An empty name in slot 0 means no profile exists yet, so the name panel opens; profil is
		// still 0, so NowyProfil saves into slot 0.
		if (PlayerPrefs.GetString("Nazwa0").Length == 0) {
			NoweOkno(2);
		}
		else {
			OdswiezTekst();
		}
		punkty = okno[5].transform.GetChild(14).GetComponent(typeof(Text)) as Text;
		// Children 0 to 6 of okno[5] show prices, 7 to 13 the bonuses, and 14 the EXP text, which
		// must be cached before AktualizacjaUlepszenia runs.
		for(var a = 0; a < 7; a++) {
			(okno[5].transform.GetChild(a).GetComponent(typeof(Text)) as Text).text = cena[a] + "";
			bonus[a] = okno[5].transform.GetChild(a + 7).GetComponent(typeof(Text)) as Text;
			AktualizacjaUlepszenia(a);
		}
		q = PlayerPrefs.GetInt("Postac");
		pozycja = new Vector3(-1, -0.6f, -8);
		Bohater();
	}
	public void Fb() {
		Application.OpenURL("https://www.facebook.com/example-studio/?ref=hl");
	}
	public void Update() {
		kamera.RotateAround(pozycja, Vector3.up, 15 * Time.deltaTime);
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if(id != 0) {
				NoweOkno(0);
			}
		}
	}
	public void Graj(Text tekst) {
		tekst.rectTransform.position = Vector2.zero;
		Transform rodzic = tekst.transform.parent;
		// The text is moved to the root and centered so "Loading" stays visible after its panel is
		// hidden and the EventSystem is destroyed, which stops further UI input while level 1
		// loads.
		tekst.transform.SetParent(transform.root);
		tekst.transform.localPosition = Vector2.zero;
		tekst.text = "Loading";
		Destroy(rodzic.parent.Find("EventSystem").gameObject);
		rodzic.gameObject.SetActive(false);
		Application.LoadLevel(1);
	}
	public void NoweOkno(int i) {
		okno[id].SetActive(false);
		okno[i].SetActive(true);
		id = i;
		// Only panels 0 and 5 show the hero model; every other panel hides it.
		if(i == 0 || i == 5) {
			bohater.gameObject.SetActive(true);
			bohater.GetComponent<Animation>().Play("Szkielet|stand");
		}
		else if(bohater && bohater.gameObject.activeSelf) {
			bohater.gameObject.SetActive(false);
		}
	}
	public void Bohater() {
		// Saves the index being spawned now and then advances q, so repeated calls cycle the
		// heroes: with three heroes q goes 0, 1, 2, 0.
		PlayerPrefs.SetInt("Postac", q);
		if (bohater) {
			Destroy(bohater.gameObject);
		}
		// Labels are refreshed because the stat keys include the hero index that just changed.
		for (int a = 0; a < 7; a++) {
			AktualizacjaUlepszenia(a);
		}
		bohater = ((GameObject)Instantiate(bohaterowie[q], pozycja, bohaterowie[q].transform.rotation)).transform;
		bohater.GetComponent<Animation>().Play("Szkielet|stand");
		if(q < bohaterowie.Length - 1) {
			q++;
		}
		else {
			q = 0;
		}
	}
	public void Opcje(int id) {
		string opcje = PlayerPrefs.GetString("Opcje");
		// Flips the character at position id, e.g. "00" with id 1 becomes "01".
		string n = opcje.Substring(id, 1);
		if(n == "0") {
			n = "1";
		}
		else {
			n = "0";
		}
		opcje = opcje.Remove(id, 1);
		opcje = opcje.Insert(id, n);
		PlayerPrefs.SetString("Opcje", opcje);
		AktualizacjaUstawienia();
	}
	public void AktualizacjaUstawienia() {
		string opcje = PlayerPrefs.GetString("Opcje");
		// Only the first half of okno[3]'s children are labels; '1' shows OFF and '0' shows ON.
		for(int i = 0; i < okno[3].transform.childCount / 2; i++) {
			int n = int.Parse(opcje.Substring(i, 1));
			string tekst;
			if(n == 1) {
				tekst = "OFF";
			}
			else {
				tekst = "ON";
			}
			(okno[3].transform.GetChild(i).GetComponent(typeof(Text)) as Text).text = tekst;
		}
	}
	public void Profil(int i) {
		// A slot still labelled NEW has no name, so it is remembered for NowyProfil to fill.
		if((okno[1].transform.GetChild(i).GetComponent(typeof(Text)) as Text).text == "NEW") {
			NoweOkno(2);
			profil = i;
		}
		else {
			PlayerPrefs.SetInt("Profil", i);
			NoweOkno(0);
		}
	}
	public void NowyProfil(Text nazwa) {
		// Names shorter than three characters are ignored and the panel stays open.
		if(nazwa.text.Length > 2) {
			PlayerPrefs.SetString("Nazwa" + profil, nazwa.text);
			PlayerPrefs.SetInt("Profil", profil);
			NoweOkno(0);
			OdswiezTekst();
		}
	}
	public void OdswiezTekst() {
		for(int i = 0; i < 3; i++) {
			if(PlayerPrefs.GetString("Nazwa" + i).Length != 0) {
				(okno[1].transform.GetChild(i).GetComponent(typeof(Text)) as Text).text = PlayerPrefs.GetString("Nazwa" + i);
			}
		}
	}
	public void Ulepszenie(int i) {
		// The key starts with the Profil and Postac digits, e.g. profile 1, hero 2, stat 3 gives
		// "12Stat3".
		float s = PlayerPrefs.GetInt(("" + PlayerPrefs.GetInt("Profil") + PlayerPrefs.GetInt("Postac")) + "Stat" + i);
		// Stats 1, 3 and 4 are percentages capped at 50; stat 1 with multiplier 5 stops at level
		// 10.
		if((i == 1 || i == 3 || i == 4) && 50 <= s * mnoznik[i]) {
			return;
		}
		// Nothing is written unless experience covers the price.
		int e = PlayerPrefs.GetInt(("" + PlayerPrefs.GetInt("Profil") + PlayerPrefs.GetInt("Postac")) + "Exp") - cena[i];
		if(e < 0) {
			return;
		}
		s += 1;
		PlayerPrefs.SetInt(("" + PlayerPrefs.GetInt("Profil") + PlayerPrefs.GetInt("Postac")) + "Stat" + i, (int)s);
		PlayerPrefs.SetInt(("" + PlayerPrefs.GetInt("Profil") + PlayerPrefs.GetInt("Postac")) + "Exp", e);
		AktualizacjaUlepszenia(i);
	}
	public void AktualizacjaUlepszenia(int i) {
		string bon = (PlayerPrefs.GetInt(("" + PlayerPrefs.GetInt("Profil") + PlayerPrefs.GetInt("Postac")) + "Stat" + i) * 1f * mnoznik[i]) + "";
		if(i == 1 || i == 3 || i == 4) {
			if(50 <= int.Parse(bon)) {
				bon = "MAX";
			}
			else {
				bon = bon + "%";
			}
		}
		bonus[i].text = bon;
		punkty.text = "EXP: " + PlayerPrefs.GetInt(("" + PlayerPrefs.GetInt("Profil") + PlayerPrefs.GetInt("Postac")) + "Exp");
	}
	public void Wyjscie() {
		Application.Quit();
	}
	public void Enter(Text tekst) {
		tekst.color = new Color32(76, 188, 225, 255);
		// Keeps one highlighted label at a time by resetting the previously hovered one to white.
		if (stary && stary != tekst) {
			Exit(stary);
		}
		stary = tekst;
	}
	public void Exit(Text tekst) {
		tekst.color = new Color32(255, 255, 255, 255);
	}
}
