/*
 * Runs a shop panel for buying unit training, an income boost and two three-step upgrade lines.
 * Start caches the named child texts and button, fills the count labels, removes unit slots above
 * the profile's level and refreshes the upgrade icons. A click on a slot goes to Akcja, which
 * resolves an item index into the shared id field, shows its stats and cost, and shows the buy
 * button only when gold covers the cost. Kup then applies the item selected by that id, subtracts
 * its cost and calls KupAkcja to recompute the id and the display.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Sklep : MonoBehaviour {
	public Transform kwadrat;
	public Sprite[] atak;
	public Sprite[] obrona;
	private int id;
	private Transform napis;
	private Panel panel;
	private GameObject przycisk;
	private Text zlotoText;
	private Text zdrowieText;
	private Text obrazeniaText;
	public void Start () {
		obrazeniaText = (Text)transform.Find("ObrazeniaText").GetComponent(typeof(Text));
		zdrowieText = (Text)transform.Find("ZdrowieText").GetComponent(typeof(Text));
		zlotoText = (Text)transform.Find("ZlotoText").GetComponent(typeof(Text));
		napis = transform.Find("Napis");
		przycisk = transform.Find("Przycisk").gameObject;
		przycisk.SetActive(false);
		// Parks the selection square far off screen so that nothing looks selected until Akcja
		// moves it.
		kwadrat.position = new Vector2(1000, 1000);
		panel = (Panel)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Panel));
		int a = 0;
		while (a < panel.szkolenie.Length) {
			Napis(a);
			++a;
		}
		// Removes unit slots from index 5 down to the level saved for the current profile. For
		// example, level 3 destroys children 5 and 4. Destroy is deferred to the end of the frame,
		// so the child indices stay valid during the loop.
		a = 5;
		while (a > PlayerPrefs.GetInt(PlayerPrefs.GetInt("Profil") + "Poziom")) {
			Destroy(transform.Find("Jednostki").GetChild(a).gameObject);
			Destroy(transform.Find("Napis").GetChild(a).gameObject);
			--a;
		}
		Ulepszenia();
	}

	public void Akcja (Transform pozycja) {
		// The slot's item index is stored in its local z coordinate.
		id = (int)pozycja.localPosition.z;
		// Indices above 7 on an unfinished upgrade line are mapped to that line's current step.
		// Even indices start at 8 and odd ones at 9, plus two per level. For example, z = 9 with
		// ulepszenia[1] = 1 gives 11.
		if (id > 7 && Panel.ulepszenia[id % 2] < 3) {
			if (id % 2 == 0) {
				id = 8;
			} else {
				id = 9;
			}
			id += Panel.ulepszenia[id % 2] * 2;
		}
		int cena = panel.koszt[id];
		bool stac = true;
		kwadrat.position = pozycja.position;
		// Only indices inside the unit array have damage and health to show.
		if (id < panel.jednostki.Length) {
			obrazeniaText.text = "DMG:\t" + ((AI)panel.jednostki[id].GetComponent(typeof(AI))).obrazenia;
			zdrowieText.text = "HP:\t" + ((Dane)panel.jednostki[id].GetComponent(typeof(Dane))).zdrowie;
		} else {
			obrazeniaText.text = string.Empty;
			zdrowieText.text = string.Empty;
		}
		zlotoText.text = "COST:\t" + cena;
		if (panel.zloto < cena) {
			zlotoText.color = new Color32(255, 0, 0, 255);
			stac = false;
		} else {
			zlotoText.color = new Color32(255, 255, 255, 255);
		}
		// Calls SetActive only when the visibility actually changes.
		if (przycisk.activeSelf != stac) {
			przycisk.SetActive(stac);
		}
	}

	/// <summary>
	/// Kup does not compare gold with the cost itself.
	/// </summary>
	public void Kup () {
		if (id < panel.jednostki.Length) {
			panel.szkolenie[id]++;
			Napis(id);
		} else if (id == panel.jednostki.Length) {
			panel.przychod += panel.kopalnia;
		} else {
			// A finished upgrade line returns before any gold is charged.
			if (Panel.ulepszenia[id % 2] == 3) {
				return;
			}
			Panel.ulepszenia[id % 2]++;
			Ulepszenia();
		}
		// The id has not been remapped since the upgrade, so the cost charged is the one for the
		// step just bought. KupAkcja then moves the id to the next step.
		panel.zloto = panel.zloto - panel.koszt[id];
		panel.zlotoText.text = panel.zloto + "";
		KupAkcja();
	}

	public void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			panel.Wyjdz(gameObject);
		}
	}

	public void Napis (int i) {
		// A zero count shows an empty label rather than 0.
		if (panel.szkolenie[i] != 0) {
			((Text)napis.GetChild(i).GetComponent(typeof(Text))).text = panel.szkolenie[i] + "";
		} else {
			((Text)napis.GetChild(i).GetComponent(typeof(Text))).text = string.Empty;
		}
	}

	public void Ulepszenia () {
		Transform badanie = transform.Find("Badania").Find("Atak");
		// At level 3 the icon is destroyed and the selection is cleared. The truth check skips
		// this once the icon is gone. Levels 1 and 2 show sprite level - 1, and level 0 keeps the
		// default image.
		if (Panel.ulepszenia[0] == 3) {
			if (badanie) {
				Destroy(badanie.gameObject);
				kwadrat.position = new Vector2(1000, 1000);
				przycisk.SetActive(false);
			}
		} else if (Panel.ulepszenia[0] != 0) {
			((Image)badanie.GetComponent(typeof(Image))).sprite = atak[Panel.ulepszenia[0] - 1];
		}
		badanie = transform.Find("Badania").Find("Obrona");
		if (Panel.ulepszenia[1] == 3) {
			if (badanie) {
				Destroy(badanie.gameObject);
				kwadrat.position = new Vector2(1000, 1000);
				przycisk.SetActive(false);
			}
		} else if (Panel.ulepszenia[1] != 0) {
			((Image)badanie.GetComponent(typeof(Image))).sprite = obrona[Panel.ulepszenia[1] - 1];
		}
	}

	/// <summary>
	/// Repeats Akcja's logic but leaves the selection square where it is.
	/// </summary>
	public void KupAkcja () {
		if (id > 7 && Panel.ulepszenia[id % 2] < 3) {
			if (id % 2 == 0) {
				id = 8;
			} else {
				id = 9;
			}
			id += Panel.ulepszenia[id % 2] * 2;
		}
		int cena = panel.koszt[id];
		bool stac = true;
		if (id < panel.jednostki.Length) {
			obrazeniaText.text = "DMG:\t" + ((AI)panel.jednostki[id].GetComponent(typeof(AI))).obrazenia;
			zdrowieText.text = "HP:\t" + ((Dane)panel.jednostki[id].GetComponent(typeof(Dane))).zdrowie;
		} else {
			obrazeniaText.text = string.Empty;
			zdrowieText.text = string.Empty;
		}
		zlotoText.text = "COST:\t" + cena;
		if (panel.zloto < cena) {
			zlotoText.color = new Color32(255, 0, 0, 255);
			stac = false;
		} else {
			zlotoText.color = new Color32(255, 255, 255, 255);
		}
		if (przycisk.activeSelf != stac) {
			przycisk.SetActive(stac);
		}
	}
}
