using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BitwaTesty
{
	static GameObject Nowy(GameObject wzor, Vector3 gdzie, Quaternion obrot) { return (GameObject)Object.Instantiate(wzor, gdzie, obrot); }

	/// <summary>
	/// An enemy gets its layer and its first child's layer raised by one and the tag "Wrog",
	/// matching the odd-layer enemy side used by AI, Dane and Wieza.
	/// </summary>
	static Dane Postaw(int i, float x, float y, bool wrog = false, float z = 0)
	{
		GameObject g = Nowy(Gra.Panel.jednostki[i], new Vector3(x, y, z), Quaternion.identity);
		if (wrog)
		{
			g.layer++;
			g.tag = "Wrog";
			g.transform.GetChild(0).gameObject.layer++;
		}
		return g.GetComponent<Dane>();
	}

	static GameObject Pocisk(int jednostka) { return Gra.Panel.jednostki[jednostka].transform.GetChild(0).GetComponent<ZasiegSredni>().pocisk; }

	static Image Obraz(string nazwa) { return Gra.Panel.canvas.Find(nazwa).GetComponent<Image>(); }

	/// <summary>
	/// Returns the distinct base health values of all towers after the stage starts, in ascending
	/// order.
	/// </summary>
	static float[] Wieze(int etap)
	{
		Gra.Start(etap);
		Gra.Rob("press Graj", "wait 0.5");
		return Object.FindObjectsOfType<Wieza>().Select(w => w.transform.root.GetComponent<Dane>().zdrowie).Distinct().OrderBy(z => z).ToArray();
	}

	[Fact]
	public void BitwaStawiaWiezeBohateraIDrzewko()
	{
		Assert.Equal(new[] { 500f, 900 }, Wieze(0));
		// Both values are 1.2 times those of stage 0.
		Assert.Equal(new[] { 600f, 1080 }, Wieze(2));
		Transform[] wieze = Object.FindObjectsOfType<Wieza>().Select(w => w.transform.root).OrderBy(t => t.position.x).ToArray();
		Assert.Equal(new[] { -20f, -10, 10, 20 }, wieze.Select(t => t.position.x));
		// Scale is multiplied by 100 and rounded: the outer towers are 1.15 and the inner ones 1.
		Assert.Equal(new[] { 115f, 100, 100, 115 }, wieze.Select(t => Mathf.Round(t.localScale.x * 100)));
		Assert.Equal(new[] { "Player", "Player", "Wrog", "Wrog" }, wieze.Select(t => t.tag));
		Assert.All(wieze, t => Assert.Equal("Wieza(Clone)", t.name));
		Assert.True(GameObject.Find("Arcio(Clone)"));
		Assert.Equal("IkonaArcio", Obraz("Inter/Ikona").sprite.name);
		Assert.Equal("Zaklecie3", Obraz("Inter/Zaklecia/Zaklecie3").sprite.name);
		Assert.Equal("Ala\nStage: 2", GameObject.Find("Canvas/Napis").GetComponent<Text>().text);
		Assert.False(GameObject.Find("ZdolnosciDrzewo(Clone)"));
		Gra.Rob("wait 2");
		Assert.True(GameObject.Find("ZdolnosciDrzewo(Clone)"));
		// The game stays paused while the tree is open.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void DrzewkoUczyZakleciaPoDrugimWyborze()
	{
		Gra.Start();
		// A spell is set only after a second press on the same ability.
		Gra.Rob("press Graj", "wait 3", "press Zdolnosc1", "press Zdolnosc0");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("no button Zdolnosc3\n", Gra.Rob("press Zdolnosc3"));
		Gra.Rob("press Zdolnosc0");
		Assert.Equal(new[] { 1, 0, 0, 0 }, Gra.Panel.zaklecie);
		Assert.True(Obraz("Inter/Zaklecia/Zaklecie0").enabled);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.Find("ZdolnosciDrzewo(Clone)"));
		// At poziom 6 the tree offers Zdolnosc3.
		Gra.Panel.poziom = 6;
		Gra.Panel.NowyObiekt(Gra.Panel.zdolnosciDrzewo);
		Gra.Rob("wait 0.02");
		Assert.True(Obraz("ZdolnosciDrzewo(Clone)/Zdolnosc3").enabled);
		Gra.Rob("press Zdolnosc2", "press Zdolnosc2");
		Assert.Equal(new[] { 1, 0, 1, 0 }, Gra.Panel.zaklecie);
		Assert.False(Obraz("Inter/Zaklecia/Zaklecie2").enabled);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void JednostkiIdaWalczaISpowalniaja()
	{
		Gra.Bitwa(1);
		Gra.Panel.zloto = 1000;
		Gra.Rob("click 50 700", "press Jednostka0", "press Przycisk", "press Jednostka1", "press Przycisk", "key escape");
		Dane gryf = Postaw(5, -6, 8), miecznik = Postaw(0, -5.2f, 8, true);
		Dane gryf2 = Postaw(5, -6, -8), cel = Postaw(0, 5.9f, 8, true);
		Postaw(1, -3, -8, true);
		Postaw(3, 5, 8);
		AI ai = cel.GetComponent<AI>();
		Gra.Rob("wait 1.5");
		// The first gryf keeps its full 150.
		Assert.Equal(150, gryf.zdrowie);
		Assert.True(miecznik.zdrowie < 120);
		Assert.True(gryf2.zdrowie < 150);
		Assert.True(cel.zdrowie < 120);
		Gra.Rob("wait 2");
		// The slowdown halves speed from 0.04 to 0.02 and lifts after about 1.5 s.
		Assert.Equal(0.02f, ai.predkoscRuchu, 4);
		Assert.True(cel.transform.Find("Spowolnienie(Clone)"));
		Gra.Rob("wait 1.5");
		Assert.Equal(0.04f, ai.predkoscRuchu, 4);
		Assert.False(cel.transform.Find("Spowolnienie(Clone)"));
		Transform[] kupione = GameObject.FindGameObjectsWithTag("Player").Where(g => g.name == "Miecznik(Clone)" || g.name == "Lucznik(Clone)").Select(g => g.transform).ToArray();
		float[] x = kupione.Select(t => t.position.x).ToArray();
		Gra.Rob("wait 0.5");
		Assert.Equal(2, kupione.Length);
		// Bought units appear left of x = -15 and move right by more than 0.5 in 0.5 s.
		Assert.All(x, v => Assert.True(v < -15));
		Assert.True(kupione[0].position.x > x[0] + 0.5f && kupione[1].position.x > x[1] + 0.5f);
	}

	[Fact]
	public void WiezaStrzelaDoNajblizszegoAPociskiRaniaCele()
	{
		Gra.Bitwa();
		Dane blizszy = Postaw(0, -7.5f, 0.6f, true), dalszy = Postaw(0, -5.5f, 0.6f, true);
		Pocisk strzala = null;
		// Polls for the first projectile for up to 40 × 0.02 s = 0.8 s.
		for (int i = 0; i < 40 && !strzala; i++)
		{
			Gra.Rob("wait 0.02");
			strzala = Object.FindObjectsOfType<Pocisk>().FirstOrDefault();
		}
		Assert.Equal(blizszy.transform, strzala.cel);
		Assert.Equal("Strzala(Clone)", strzala.name);
		Gra.Rob("wait 0.3");
		Assert.True(blizszy.zdrowie < 120);
		Assert.Equal(120, dalszy.zdrowie);

		Dane cel = Postaw(4, 6, -8, true), obok = Postaw(4, 5.4f, -8, true);
		Nowy(Pocisk(1), new Vector3(3, -8), Quaternion.identity).GetComponent<Pocisk>().Aplikuj(50, cel.transform);
		Gra.Rob("wait 0.3");
		// Armour 5 keeps 100/105 of the hit: 50 · 100/105 ≈ 47.62, so 250 drops to about 202.38.
		// The neighbour is untouched.
		Assert.Equal(250 - 50 * 100f / 105, cel.zdrowie, 3);
		Assert.Equal(250, obok.zdrowie);

		Dane a = Postaw(4, 6, 8, true), b = Postaw(4, 7.2f, 8, true);
		Nowy(Pocisk(2), new Vector3(5.5f, 8), Quaternion.Euler(0, 120, 0)).GetComponent<PociskZasieg>().Aplikuj(25, new Vector3(6, 8));
		Gra.Rob("wait 0.3");
		// Area damage hits the unit nearer the blast harder.
		Assert.True(250 - a.zdrowie > 250 - b.zdrowie);
		Assert.True(b.zdrowie < 250);
	}

	[Fact]
	public void PolegliZostawiajaTonaceZwlokiIExp()
	{
		Gra.Bitwa();
		Dane wrog = Postaw(0, 5, -8, true);
		Gra.Rob("wait 0.1");
		int exp = Gra.Panel.exp;
		wrog.Zaatakowano(1000, false);
		Gra.Rob("wait 0.02");
		Assert.False(wrog);
		Assert.Equal(exp + 10, Gra.Panel.exp);
		Transform trup = Object.FindObjectsOfType<Zwloki>().Single().transform, model = trup.GetChild(0);
		Assert.Equal(new[] { "Model", "Model" }, new[] { trup.name, model.name });
		float z = model.position.z;
		Gra.Rob("wait 2");
		// The model sinks along +z, is destroyed, and the corpse follows later.
		Assert.True(model.position.z > z + 0.2f);
		Gra.Rob("wait 2");
		Assert.False(model);
		z = trup.position.z;
		Gra.Rob("wait 10");
		Assert.True(trup && trup.position.z > z);
		Gra.Rob("wait 1.2");
		Assert.False(trup);
		GameObject wybuch = Nowy(Pocisk(2).GetComponent<PociskZasieg>().wybuch, Vector3.zero, Quaternion.identity);
		Gra.Rob("wait 0.9");
		Assert.True(wybuch);
		Gra.Rob("wait 0.2");
		Assert.False(wybuch);
	}

	[Fact]
	public void PancerzZmniejszaObrazeniaAIgnorGoPomija()
	{
		Gra.Bitwa();
		Dane baza = GameObject.Find("GraczBaza").GetComponent<Dane>();
		baza.Zaatakowano(65, false);
		// 65 reduced to 50 means armour 30 (65 · 100/130). ignor takes the full 65.
		Assert.Equal(1950, baza.zdrowie, 3);
		baza.Zaatakowano(65, true);
		Assert.Equal(1885, baza.zdrowie, 3);
	}

	[Fact]
	public void WiezaPomijaCelDalszyNizZasieg()
	{
		Gra.Bitwa();
		// Wieza measures with Vector3.Distance, so the 6.5 z offset puts a unit that is close in x
		// and y out of range.
		Dane wrog = Postaw(0, -6, 0.6f, true, 6.5f);
		Gra.Rob("wait 2");
		Assert.Equal(120, wrog.zdrowie);
		Assert.Empty(Object.FindObjectsOfType<Pocisk>());
	}
}
