/*
 * Skill-upgrade panel: Start shows each of four spell slots the Panel's level rules allow, and a
 * repeated click on the same slot upgrades it and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ZdolnosciDrzewo : MonoBehaviour {

	public string[] opis;
	public Image[] obraz;
	public Text[] tekst;
	private Image[] zaklecia = new Image[4];
	public Transform znacznik;
	private Panel panel;
	private int spr;

	public void Start () {
		panel = (Panel) GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Panel));

		Transform zamek = transform.parent.Find("Inter").Find("Zaklecia");

		int id = panel.idBohater;

		for (int a = 0; a < 4; a++) 
		if (a < 3 && panel.zaklecie[a] < 5 || a == 3 && panel.zaklecie[a] < 3) 
		if (a < 3 && panel.zaklecie[a] * 2 < panel.poziom || (a < 3 && panel.zaklecie[a] == 0 || a == 3 && (panel.zaklecie[a] + 1) * 5 < panel.poziom))
		{
			obraz[a].enabled = true;
			zaklecia[a] = (Image) zamek.GetChild(a).GetComponent(typeof(Image));
			obraz[a].sprite = zaklecia[a].sprite;
			tekst[a].enabled = true;
			// Descriptions are stored four per hero, so hero 1's slot 2 reads index 6.
			tekst[a].text = opis[a + id * 4].Replace(".", "\n");
		}

		spr = -1;
	}
	public void Akcja (int i) {
		// A second click on the same row upgrades; the marker still moves afterwards.
		if (spr == i)
			Odswiez();
		Vector3 pozycja = znacznik.position;
		pozycja.y = tekst[i].transform.position.y;
		znacznik.position = pozycja;
		spr = i;
	}
	public void Odswiez () {
		// The first rank of any slot except 2 reveals that spell's icon in the Zaklecia bar.
		if (spr != 2 && panel.zaklecie[spr] == 0)
			zaklecia[spr].enabled = true;
		panel.zaklecie[spr]++;
		panel.Wyjdz(gameObject);
	}
}
