using UnityEngine;
using UnityEngine.UI;
using Boo.Lang.Runtime;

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
		obrazeniaText = ((Text)(object)((Component)((Transform)(transform.Find("ObrazeniaText"))).GetComponent(typeof(Text))));
		zdrowieText = ((Text)(object)((Component)((Transform)(transform.Find("ZdrowieText"))).GetComponent(typeof(Text))));
		zlotoText = ((Text)(object)((Component)((Transform)(transform.Find("ZlotoText"))).GetComponent(typeof(Text))));
		napis = transform.Find("Napis");
		przycisk = ((GameObject)(((Component)((Transform)(transform.Find("Przycisk")))).gameObject));
		przycisk.SetActive(false);
		kwadrat.position = ((Vector3)(new Vector2(((float)(1000)), ((float)(1000)))));
		panel = ((Panel)(object)(GameObject.FindGameObjectWithTag("MainCamera")).GetComponent(typeof(Panel)));
		int a = 0;
		while (a < ((System.Array)(panel.szkolenie)).Length) {
			Napis(a);
			++a;
		}
		a = 5;
		while (a > PlayerPrefs.GetInt(RuntimeServices.op_Addition(PlayerPrefs.GetInt("Profil"), "Poziom"))) {
			Destroy(((GameObject)(((Component)((Transform)(((Transform)(transform.Find("Jednostki")).GetChild(a))))).gameObject)));
			Destroy(((GameObject)(((Component)((Transform)(((Transform)(transform.Find("Napis")).GetChild(a))))).gameObject)));
			--a;
		}
		Ulepszenia();
	}

	public void Akcja (Transform pozycja) {
		id = (((int)(((Vector3)(pozycja.localPosition)).z)));
		if (id > 7 && Panel.ulepszenia[id % 2] < 3) {
			if (id % 2 == 0) {
				id = 8;
			} else {
				id = 9;
			}
			id += Panel.ulepszenia[id % 2] * 2;
		}
		int b = panel.koszt[id];
		bool c = true;
		kwadrat.position = pozycja.position;
		if (id < ((System.Array)(panel.jednostki)).Length) {
			obrazeniaText.text = RuntimeServices.op_Addition("DMG:\t", ((AI)panel.jednostki[id].GetComponent(typeof(AI))).obrazenia);
			zdrowieText.text = RuntimeServices.op_Addition("HP:\t", ((Dane)panel.jednostki[id].GetComponent(typeof(Dane))).zdrowie);
		} else {
			obrazeniaText.text = string.Empty;
			zdrowieText.text = string.Empty;
		}
		zlotoText.text = RuntimeServices.op_Addition("COST:\t", b);
		if (panel.zloto < b) {
			((Graphic)zlotoText).color = ((Color)(new Color32(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(255)))));
			c = false;
		} else {
			((Graphic)zlotoText).color = ((Color)(new Color32(((byte)(255)), ((byte)(255)), ((byte)(255)), ((byte)(255)))));
		}
		if (przycisk.activeSelf != c) {
			przycisk.SetActive(c);
		}
	}

	public void Kup () {
		if (id < ((System.Array)(panel.jednostki)).Length) {
			panel.szkolenie[id] = (panel.szkolenie[id] + 1);
			Napis(id);
		} else if (id == ((System.Array)(panel.jednostki)).Length) {
			panel.przychod = (panel.przychod + panel.kopalnia);
		} else {
			if (Panel.ulepszenia[id % 2] == 3) {
				return;
			}
			Panel.ulepszenia[id % 2] = (Panel.ulepszenia[id % 2] + 1);
			Ulepszenia();
		}
		panel.zloto = panel.zloto - panel.koszt[id];
		panel.zlotoText.text = RuntimeServices.op_Addition(panel.zloto, string.Empty);
		KupAkcja();
	}

	public void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			panel.Wyjdz(((GameObject)(this.gameObject)));
		}
	}

	public void Napis (int i) {
		if (panel.szkolenie[i] != 0) {
			((Text)napis.GetChild(i).GetComponent(typeof(Text))).text = RuntimeServices.op_Addition(panel.szkolenie[i], string.Empty);
		} else {
			((Text)napis.GetChild(i).GetComponent(typeof(Text))).text = string.Empty;
		}
	}

	public void Ulepszenia () {
		Transform a = transform.Find("Badania").Find("Atak");
		if (Panel.ulepszenia[0] == 3) {
			if (((bool)(((UnityEngine.Object)(a))))) {
				Destroy(((GameObject)(((Component)(a)).gameObject)));
				kwadrat.position = ((Vector3)(new Vector2(((float)(1000)), ((float)(1000)))));
				przycisk.SetActive(false);
			}
		} else if (Panel.ulepszenia[0] != 0) {
			((Image)a.GetComponent(typeof(Image))).sprite = atak[Panel.ulepszenia[0] - 1];
		}
		a = transform.Find("Badania").Find("Obrona");
		if (Panel.ulepszenia[1] == 3) {
			if (((bool)(((UnityEngine.Object)(a))))) {
				Destroy(((GameObject)(((Component)(a)).gameObject)));
				kwadrat.position = ((Vector3)(new Vector2(((float)(1000)), ((float)(1000)))));
				przycisk.SetActive(false);
			}
		} else if (Panel.ulepszenia[1] != 0) {
			((Image)a.GetComponent(typeof(Image))).sprite = obrona[Panel.ulepszenia[1] - 1];
		}
	}

	public void KupAkcja () {
		if (id > 7 && Panel.ulepszenia[id % 2] < 3) {
			if (id % 2 == 0) {
				id = 8;
			} else {
				id = 9;
			}
			id += Panel.ulepszenia[id % 2] * 2;
		}
		int b = panel.koszt[id];
		bool c = true;
		if (id < ((System.Array)(panel.jednostki)).Length) {
			obrazeniaText.text = RuntimeServices.op_Addition("DMG:\t", ((AI)panel.jednostki[id].GetComponent(typeof(AI))).obrazenia);
			zdrowieText.text = RuntimeServices.op_Addition("HP:\t", ((Dane)panel.jednostki[id].GetComponent(typeof(Dane))).zdrowie);
		} else {
			obrazeniaText.text = string.Empty;
			zdrowieText.text = string.Empty;
		}
		zlotoText.text = RuntimeServices.op_Addition("COST:\t", b);
		if (panel.zloto < b) {
			((Graphic)zlotoText).color = ((Color)(new Color32(((byte)(255)), ((byte)(0)), ((byte)(0)), ((byte)(255)))));
			c = false;
		} else {
			((Graphic)zlotoText).color = ((Color)(new Color32(((byte)(255)), ((byte)(255)), ((byte)(255)), ((byte)(255)))));
		}
		if (przycisk.activeSelf != c) {
			przycisk.SetActive(c);
		}
	}
}
