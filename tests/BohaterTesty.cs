using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BohaterTesty
{
	/// <summary>
	/// An enemy is a copy of the first player unit prefab, tagged Wrog, with the root and
	/// first-child layers raised by one.
	/// </summary>
	static Transform Wrog(Vector3 pozycja)
	{
		GameObject w = (GameObject)Object.Instantiate(Gra.Panel.jednostki[0], pozycja, Quaternion.identity);
		w.layer++;
		w.tag = "Wrog";
		w.transform.GetChild(0).gameObject.layer++;
		return w.transform;
	}

	static string Klik(Vector3 swiat)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(swiat);
		return "click " + p.x + " " + p.y;
	}

	static T Tekst<T>(string nazwa) where T : Component { return GameObject.Find(nazwa).GetComponent<T>(); }

	[Fact]
	public void BohaterIdzieCelujeIKameraSiePrzesuwa()
	{
		Gra.Bitwa();
		Transform bohater = Gra.Bohater;
		Gra.Rob(Klik(new Vector3(-4, 1, 0)), "wait 3");
		Assert.InRange(Vector2.Distance(bohater.position, new Vector2(-4, 1)), 0, 0.6f);
		Transform wrog = Wrog(new Vector3(-9, 1, 0));
		Gra.Rob("wait 0.3", Klik(wrog.position));
		// Clicking an enemy makes it the hero's target instead of a move point.
		Assert.Equal(wrog, bohater.GetChild(0).GetComponent<Bohater>().cel);
		Gra.Rob("axis 1 0.5");
		Assert.Equal(12.5f, Gra.Panel.transform.position.x, 2);
		Gra.Rob("drag 100");
		// Dragging 100 pixels moves the panel back by 2.5 units.
		Assert.Equal(10f, Gra.Panel.transform.position.x, 2);
		Gra.Rob("click 40 50");
		Assert.Equal(bohater.position.x, Gra.Panel.transform.position.x, 2);
		Vector3 cel = bohater.position + new Vector3(2, 0, 0), p = Camera.main.WorldToScreenPoint(cel);
		Gra.Rob("wait 1", "tap " + p.x + " " + p.y, "wait 2");
		Assert.InRange(Vector2.Distance(bohater.position, cel), 0, 0.6f);
	}

	[Fact]
	public void BohaterWalczyRegenerujeSieIPasekSledziZdrowie()
	{
		Gra.Bitwa();
		Dane dane = Gra.Bohater.GetComponent<Dane>();
		dane.zdrowie = 200;
		Gra.Rob("wait 1");
		// Regeneration adds about 10 health in one second.
		Assert.InRange(dane.zdrowie, 209, 211);
		RectTransform pasek = GameObject.Find("Canvas/Inter/PasekZdrowia").transform.GetChild(0).GetComponent<Image>().rectTransform;
		// At health 210 the bar is 210 / 400 * 250 = 131.25 wide.
		Assert.Equal(dane.zdrowie / 400 * 250, pasek.sizeDelta.x, 0);
		Transform daleki = Wrog(new Vector3(1.9f, 0, 0)), bliski = Wrog(new Vector3(0.8f, 0, 0));
		// Zero movement speed keeps both enemies at their set distances.
		daleki.GetComponent<AI>().predkoscRuchu = bliski.GetComponent<AI>().predkoscRuchu = 0;
		Gra.Rob("wait 1");
		// 30 damage scaled by 1 - 5/105 is about 28.57, leaving the near enemy at 91.43 of 120;
		// the one at 1.9 is out of reach.
		Assert.Equal(120 - 30 * (1 - 5 / 105f), bliski.GetComponent<Dane>().zdrowie, 1);
		Assert.Equal(120, daleki.GetComponent<Dane>().zdrowie);
	}

	[Fact]
	public void ZabityWrogDajeExpAAwansPodnosiStatystyki()
	{
		Gra.Bitwa();
		Transform bohater = Gra.Bohater;
		Dane wrog = Wrog(new Vector3(5, 3, 0)).GetComponent<Dane>();
		Gra.Rob("wait 0.1");
		wrog.Zaatakowano(1000, true);
		Gra.Rob("wait 0.1");
		Assert.Equal(10, Gra.Panel.exp);
		Assert.Equal("+10EXP", Tekst<Text>("CanvasSkalowanie/ExpInfo(Clone)").text);
		wrog = Wrog(new Vector3(5, 3, 0)).GetComponent<Dane>();
		wrog.punkty = 150;
		Gra.Rob("wait 0.1");
		wrog.Zaatakowano(1000, true);
		Gra.Rob("wait 0.1");
		Assert.Equal(2, Gra.Panel.poziom);
		Assert.Equal(60, Gra.Panel.pd);
		Assert.Equal(440, bohater.GetComponent<Dane>().maksymalneZdrowie);
		Assert.Equal(35, bohater.GetComponent<AI>().obrazenia);
		Assert.NotNull(GameObject.Find("Canvas/ZdolnosciDrzewo(Clone)"));
		Assert.Equal(0, Time.timeScale);
		// The skill tree pauses time and has no Zdolnosc0 button at level 2.
		Assert.Equal("no button Zdolnosc0\n", Gra.Rob("press Zdolnosc0"));
		Gra.Rob("press Zdolnosc1", "press Zdolnosc1", "key escape", "press Menu");
		// Banked exp is 10 + 150 = 160.
		Assert.Equal(160, PlayerPrefs.GetInt("00Exp"));
		Gra.Rob("wait 0.1", "press Profile", "press Profil1", "type Nazwa Ola", "press Utworz", "press Ulepszenia", "press CenaMOC");
		// The newly created second profile shows MOC bonus 0 after the press.
		Assert.Equal("0", Tekst<Text>("Canvas/Ulepszenia/BonusMOC").text);
	}

	[Fact]
	public void BohaterWracaPoOdliczaniuZeStatystykami()
	{
		Gra.Bitwa();
		Gra.Panel.poziom = 2;
		Gra.Bohater.GetChild(0).GetComponent<Bohater>().Statystyki();
		System.Func<float[]> staty = () => new[] { Gra.Bohater.GetComponent<Dane>().maksymalneZdrowie, Gra.Bohater.GetComponent<Dane>().pancerz, Gra.Bohater.GetComponent<AI>().obrazenia };
		float[] przed = staty();
		Gra.Bohater.GetComponent<Dane>().Zaatakowano(10000, true);
		Gra.Rob("wait 1");
		// While the hero is dead time runs at double speed, and the counter reads 38 after one
		// wait.
		Assert.Equal(2, Time.timeScale);
		Assert.Equal("38", Gra.Panel.licznikText.text);
		Assert.False(GameObject.Find("Canvas/Inter/Zaklecia"));
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Player"), g => g.name == "Arcio(Clone)");
		Gra.Rob("wait 19.5");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Gra.Panel.licznikText.enabled);
		Assert.Equal(przed, staty());
		Assert.InRange(Gra.Bohater.position.x, -20.5f, -19);
	}

	static void Zaklecia(params int[] poziomy)
	{
		// Overwrites the first poziomy.Length spell levels; more values than zaklecie holds makes
		// CopyTo throw.
		poziomy.CopyTo(Gra.Panel.zaklecie, 0);
		Gra.Rob("wait 0.3");
	}

	[Fact]
	public void ZakleciaArcio()
	{
		Gra.Bitwa();
		Zaklecia(1, 1, 1, 1);
		Transform bohater = Gra.Bohater;
		Dane dane = bohater.GetComponent<Dane>();
		dane.zdrowie = 100;
		Gra.Rob("click 1200 50", "wait 0.3", Klik(bohater.position));
		Assert.InRange(dane.zdrowie, 190, 195);
		Assert.NotNull(GameObject.Find("Leczenie(Clone)"));
		Assert.True(Tekst<Text>("Canvas/Inter/Czas/Czas0").enabled);
		Gra.Panel.armor = 10;
		Gra.Rob("wait 0.3", "click 1100 50");
		Assert.Equal(95, dane.pancerz);
		Assert.Equal(99, bohater.GetComponent<AI>().obrazenia);
		Assert.True(Tekst<Image>("Canvas/Inter/Zaklecia/E").enabled);
		Assert.Equal("12", Tekst<Text>("Canvas/Inter/Czas/Czas1").text);
		Gra.Rob("wait 5");
		Assert.Equal(15, dane.pancerz);
		Assert.Null(GameObject.Find("BoskaTarcza(Clone)"));
		Gra.Rob("click 950 50");
		Assert.Equal(2, GameObject.FindObjectsOfType<Autodestrukcja>().Length);
		Gra.Rob("wait 1");
		Dane[] rycerze = Gra.Jednostki("Player").Where(d => d.name == "RycerzSwiatla(Clone)").ToArray();
		Assert.Equal(2, rycerze.Length);
		Assert.Equal(450, rycerze[0].maksymalneZdrowie);
		Gra.Rob("wait 7");
		// The 12 s cooldown of the second spell has run out: 0.3 + 5 + 1 + 7 = 13.3 s.
		Assert.False(Tekst<Text>("Canvas/Inter/Czas/Czas1").enabled);
	}

	[Fact]
	public void ZakleciaJayny()
	{
		Gra.Bitwa(0, 1);
		Zaklecia(1, 1, 2, 1);
		Transform bohater = Gra.Bohater;
		Dane trafiony = Wrog(new Vector3(3, 0, 0)).GetComponent<Dane>(), obok = Wrog(new Vector3(3, 2.5f, 0)).GetComponent<Dane>();
		trafiony.GetComponent<AI>().predkoscRuchu = obok.GetComponent<AI>().predkoscRuchu = 0;
		Gra.Rob("click 1200 50", "wait 0.3", Klik(trafiony.transform.position), "wait 1");
		Assert.NotNull(GameObject.Find("Zamiec(Clone)"));
		Assert.Equal(60, trafiony.zdrowie);
		Assert.Equal(120, obok.zdrowie);
		Gra.Rob("wait 1.5", "click 1100 50");
		Assert.Equal("8", Tekst<Text>("Canvas/Inter/Czas/Czas1").text);
		Dane zywiolak = GameObject.Find("Zywiolak(Clone)").GetComponent<Dane>();
		Assert.Equal(410, zywiolak.zdrowie);
		Assert.Equal(50, zywiolak.GetComponent<AI>().obrazenia);
		GameObject sojusznik = (GameObject)Object.Instantiate(Gra.Panel.jednostki[0], bohater.position + new Vector3(0, 1, 0), Quaternion.identity);
		GameObject.Find("GraczBaza").transform.position = bohater.position - new Vector3(0, 1, 0);
		Gra.Rob("wait 0.3", "click 950 50", "wait 1.1");
		Assert.Equal(32, sojusznik.GetComponent<AI>().obrazenia);
		Assert.Equal(30, bohater.GetComponent<AI>().obrazenia);
		Assert.False(bohater.GetChild(0).GetComponent<Bohater>().stop);
		Assert.Null(GameObject.Find("Teleportacja(Clone)"));
		Assert.Equal(1.2f, sojusznik.transform.localScale.x, 2);
	}

	[Fact]
	public void PasekZaklecRzucaWedlugMiejsca()
	{
		Gra.Bitwa();
		// With the third spell at level 0 the later buttons move: shield and summon sit at 1140
		// and 930 instead of 1100 and 950.
		Zaklecia(1, 1, 0, 1);
		Gra.Rob("click 1200 50", "wait 0.3", "click 1180 50", "wait 0.3");
		Assert.NotNull(GameObject.Find("Leczenie(Clone)"));
		Gra.Rob("click 1140 50");
		Assert.NotNull(GameObject.Find("BoskaTarcza(Clone)"));
		Gra.Rob("wait 0.3", "click 930 50");
		Assert.Equal(2, GameObject.FindObjectsOfType<Autodestrukcja>().Length);
		Zaklecia(1, 1, 1, 0);
		// Waiting 15 s outlasts earlier cooldowns, so nothing being cast comes from the fourth
		// spell's level 0.
		Gra.Rob("wait 15", "click 930 50");
		Assert.Empty(GameObject.FindObjectsOfType<Autodestrukcja>());
	}
}
