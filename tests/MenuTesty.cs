/*
 * Exercises the game from the menu through battle by replaying text commands through Gra.Rob and
 * checking scene objects, PlayerPrefs and Panel or SI state. Tests share PlayerPrefs and static
 * arrays, so each one starts by rebuilding the game through Program.Uruchom, Gra.Start or
 * Gra.Bitwa. Fala measures income ticks, Konsola captures printed output and Tekst reads UI
 * labels.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTesty
{
	static Text Tekst(string nazwa) { return GameObject.Find(nazwa).GetComponent<Text>(); }

	/// <summary>
	/// Waits in 0.02 s steps, for at most 1000 steps, until the player's Panel.zloto changes, and
	/// returns how much the watched counter grew over that last step. The trigger is always the
	/// player's gold, even when the counter is the SI's. Passing a constant counter just waits for
	/// the next player tick.
	/// </summary>
	static int Fala(Func<int> zloto)
	{
		int z = Gra.Panel.zloto, przed = zloto();
		for (int i = 0; i < 1000 && Gra.Panel.zloto == z; i++)
		{
			przed = zloto();
			Gra.Rob("wait 0.02");
		}
		return zloto() - przed;
	}

	static string Konsola(params string[] komendy)
	{
		TextWriter stary = Console.Out;
		var wyjscie = new StringWriter();
		Console.SetOut(wyjscie);
		// The finally restores the previous writer even if a command throws, so later output is
		// not captured here.
		try { Gra.Rob(komendy); }
		finally { Console.SetOut(stary); }
		return wyjscie.ToString();
	}

	[Fact]
	public void ProfilNowyZapisanyIPokazany()
	{
		Program.Uruchom();
		// The two-letter name "Al" is rejected: nothing is saved and the NowyProfil window stays
		// open.
		Gra.Rob("type Nazwa Al", "press Utworz");
		Assert.Equal("", PlayerPrefs.GetString("Nazwa0"));
		Assert.NotNull(GameObject.Find("Canvas/NowyProfil"));
		Gra.Rob("type Nazwa Ala", "press Utworz", "press Profile");
		Assert.Equal("Ala", PlayerPrefs.GetString("Nazwa0"));
		Assert.Equal("Ala", Tekst("Profil0").text);
		Assert.Equal("NEW", Tekst("Profil1").text);
		Gra.Rob("press Profil1", "type Nazwa Ola", "press Utworz");
		Assert.Equal("Ola", PlayerPrefs.GetString("Nazwa1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Profil"));
		Gra.Rob("press Profile", "press Profil0");
		Assert.Equal(0, PlayerPrefs.GetInt("Profil"));
		Assert.NotNull(GameObject.Find("Canvas/Glowne"));
	}

	[Fact]
	public void OpcjeWylaczajaCienieIMuzykeWBitwie()
	{
		Gra.Start();
		Gra.Rob("press Opcje", "press Cienie");
		Assert.Equal("OFF", Tekst("Cienie").text);
		Gra.Rob("press Cienie");
		Assert.Equal("ON", Tekst("Cienie").text);
		Gra.Rob("press Cienie", "press Muzyka");
		Assert.Equal("OFF", Tekst("Muzyka").text);
		// Both options are off at this point, and they are stored together in one string.
		Assert.Equal("11", PlayerPrefs.GetString("Opcje"));
		Gra.Rob("key escape", "press Graj", "wait 0.02");
		Assert.Equal(LightShadows.None, GameObject.Find("Directional light").GetComponent<Light>().shadows);
		Assert.False(Camera.main.GetComponent<AudioSource>());
	}

	[Fact]
	public void BohaterWybranyWMenuWalczyWBitwie()
	{
		Gra.Start();
		Assert.NotNull(GameObject.Find("ArcioModel(Clone)"));
		Gra.Rob("press Bohater");
		Assert.NotNull(GameObject.Find("JaynaModel(Clone)"));
		Assert.Null(GameObject.Find("ArcioModel(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("Postac"));
		Gra.Rob("press Graj");
		Assert.NotNull(GameObject.Find("Jayna(Clone)"));
		Assert.Null(GameObject.Find("Arcio(Clone)"));
	}

	[Fact]
	public void UlepszeniaKupioneZaExpDzialajaWBitwie()
	{
		Gra.Start();
		// 9000 EXP is enough for every purchase below. Setting it to 99 later leaves too little
		// for PANCERZ, so EXP stays at 99.
		PlayerPrefs.SetInt("00Exp", 9000);
		Gra.Rob("press Ulepszenia", "press CenaMOC", "press CenaATAK", "press CenaATAK", "press CenaZDROWIE", "press CenaRUCH");
		Assert.Equal("5%", Tekst("BonusRUCH").text);
		// RUCH gets 12 presses in total and PREMIA and SZYBKOSC get 11, yet each stat stops at 10
		// and shows MAX, so the extra presses are ignored at the cap.
		for (int i = 0; i < 11; i++) Gra.Rob("press CenaPREMIA", "press CenaSZYBKOSC", "press CenaRUCH");
		Assert.Equal("EXP: 4100", Tekst("Exp").text);
		PlayerPrefs.SetInt("00Exp", 99);
		Gra.Rob("press CenaPANCERZ");
		Assert.Equal(99, PlayerPrefs.GetInt("00Exp"));
		// Expected labels are listed in the same order as the stat names, and stat index i matches
		// position i below.
		Assert.Equal(new[] { "12", "MAX", "14", "MAX", "MAX", "30", "0" }, new[] { "MOC", "PREMIA", "ATAK", "SZYBKOSC", "RUCH", "ZDROWIE", "PANCERZ" }.Select(s => Tekst("Bonus" + s).text));
		Assert.Equal(new[] { 1, 10, 2, 10, 10, 1, 0 }, Enumerable.Range(0, 7).Select(i => PlayerPrefs.GetInt("00Stat" + i)));
		Gra.Rob("key escape", "press Graj", "wait 0.2");
		Panel p = Gra.Panel;
		Assert.Equal(new[] { 14f, 12f, 30f, 6f, 0.3f, 0.6f }, new[] { p.ad, p.ap, p.hp, p.bonus, p.pr, p.pa }, (a, b) => Math.Abs(a - b) < 1e-4);
		AI ai = Gra.Bohater.GetComponent<AI>();
		Assert.Equal(50, ai.obrazenia, 3);
		Assert.Equal(0.72, ai.predkoscAtaku, 3);
		Assert.Equal(0.078, ai.predkoscRuchu, 3);
		Assert.Equal(430, Gra.Bohater.GetComponent<Dane>().maksymalneZdrowie, 3);
	}

	[Fact]
	public void OknaMenuEscapeKoloryFacebookIWyjscie()
	{
		Gra.Start();
		Gra.Rob("press Autorzy");
		Assert.NotNull(GameObject.Find("Canvas/Autorzy"));
		Assert.Null(GameObject.Find("Canvas/Glowne"));
		// While the Autorzy window is open the hero model is hidden. Escape brings back both the
		// main window and the model.
		Assert.Null(GameObject.Find("ArcioModel(Clone)"));
		Gra.Rob("key escape");
		Assert.NotNull(GameObject.Find("Canvas/Glowne"));
		Assert.Null(GameObject.Find("Canvas/Autorzy"));
		Assert.NotNull(GameObject.Find("ArcioModel(Clone)"));
		Color niebieski = new Color32(76, 188, 225, 255);
		Gra.Rob("hover Graj");
		Assert.Equal(niebieski, Tekst("Graj").color);
		Gra.Rob("hover Opcje");
		Assert.Equal(Color.white, Tekst("Graj").color);
		Assert.Equal(niebieski, Tekst("Canvas/Glowne/Opcje").color);
		// The Facebook button is checked by its OpenURL console line, which Konsola captures.
		Assert.Contains("OpenURL: https://www.facebook.com/", Konsola("press Facebook"));
		Assert.False(Application.quitRequested);
		Gra.Rob("press Wyjscie");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void GrajLadujeBitwe()
	{
		Gra.Start();
		Assert.Null(Gra.Panel);
		Gra.Rob("press Graj");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(Gra.Panel);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<Menu>());
	}

	[Fact]
	public void PrzychodCoFaleIJednostkiWSzyku()
	{
		Gra.Start();
		Gra.Rob("press Graj");
		float t0 = Time.time;
		Func<int> zloto = () => Gra.Panel.zloto;
		// The first tick, about 2 s into the battle, pays 35 gold.
		Assert.Equal(35, Fala(zloto));
		Assert.Equal(2, Time.time - t0, 1);
		Gra.Rob("wait 0.3", "press Zdolnosc0", "press Zdolnosc0", "click 50 700");
		// Jednostka1 is not available as a button at stage 0, so the command reports it instead of
		// acting.
		Assert.Equal("no button Jednostka1\n", Gra.Rob("press Jednostka1"));
		Gra.Rob("press Jednostka0", "press Przycisk", "press Przycisk", "press Przycisk", "press Kopalnia", "press Przycisk", "key escape");
		Assert.Equal(new[] { 3, 0, 0, 0, 0, 0 }, Gra.Panel.szkolenie);
		// After the Kopalnia purchase the next tick pays 55, which matches the przychod asserted
		// in the shop test.
		Assert.Equal(55, Fala(zloto));
		Assert.Equal(7, Time.time - t0, 1);
		var miecznicy = Gra.Jednostki("Player").Where(d => d.name == "Miecznik(Clone)").Select(d => d.transform.position).ToArray();
		Assert.Equal(3, miecznicy.Length);
		// The three swordsmen stand in one column 1.25 past -Panel.max, spread 1.25 apart in y
		// around 0.
		Assert.All(miecznicy, p => Assert.Equal(-Panel.max + 1.25f, p.x, 3));
		Assert.Equal(new[] { -1.25f, 0, 1.25f }, miecznicy.Select(p => p.y).OrderBy(y => y));
		Assert.Equal(55, Fala(zloto));
		Assert.Equal(12.5, Time.time - t0, 1);
	}

	[Fact]
	public void SklepSzkoliKopalniaBadaniaICenaNaCzerwono()
	{
		// Battle gold here is 285: buying the 150-gold unit leaves 135, and the 100-gold mine then
		// leaves 35.
		Gra.Bitwa(5);
		Gra.Rob("click 50 700", "press Jednostka5");
		Assert.NotNull(GameObject.Find("Sklep(Clone)"));
		// While the shop is open the game is paused. Escape restores timeScale 1.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { "DMG:\t15", "HP:\t150", "COST:\t150" }, new[] { "ObrazeniaText", "ZdrowieText", "ZlotoText" }.Select(n => Tekst(n).text));
		Gra.Rob("press Przycisk");
		Assert.Equal(135, Gra.Panel.zloto);
		Assert.Equal("1", Tekst("Napis5").text);
		// The price turns red once gold (135) is below the cost (150), and then the buy button is
		// no longer offered.
		Assert.Equal(Color.red, Tekst("ZlotoText").color);
		Assert.Equal("no button Przycisk\n", Gra.Rob("press Przycisk"));
		Gra.Rob("press Kopalnia", "press Przycisk");
		Assert.Equal(55, Gra.Panel.przychod);
		Assert.Equal(35, Gra.Panel.zloto);
		Assert.Equal("no button Przycisk\n", Gra.Rob("press Jednostka0", "press Przycisk"));
		Gra.Panel.zloto = 600;
		// With 600 gold, three Atak levels use up all of it. After the third level the Atak button
		// is gone.
		Gra.Rob("press Atak", "press Przycisk", "press Przycisk", "press Przycisk");
		Assert.Equal(3, Panel.ulepszenia[0]);
		Assert.Equal(0, Gra.Panel.zloto);
		Assert.Equal("no button Atak\n", Gra.Rob("press Atak"));
		Gra.Rob("key escape");
		Assert.Null(GameObject.Find("Sklep(Clone)"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void SIZarabiaSzkoliBudujeKopalnieIBada()
	{
		Gra.Start(5);
		Gra.Rob("press Graj", "wait 0.02");
		SI si = Camera.main.GetComponent<SI>();
		// At stage 5 the SI has 290 gold just after the battle starts. Raising it to 10000 keeps
		// spending from limiting the checks that follow.
		Assert.Equal(290, si.zloto);
		si.zloto = 10000;
		Func<int> zloto = () => si.zloto;
		// SI income is read at each player income tick: 44 twice, then 64.
		Assert.Equal(44, Fala(zloto));
		Gra.Rob("wait 0.3", "press Zdolnosc0", "press Zdolnosc0");
		Assert.Equal(44, Fala(zloto));
		Assert.Equal(64, Fala(zloto));
		Dane[] wrogowie = Gra.Jednostki("Wrog").Concat(Gra.Jednostki("WrogFly")).ToArray();
		Assert.Contains(wrogowie, d => d.tag == "WrogFly");
		// Walking enemies sit one layer above Sceny.Gracz and flying ones one layer above
		// Sceny.Latajace.
		Assert.All(wrogowie, d => Assert.Equal(d.tag == "Wrog" ? Sceny.Gracz + 1 : Sceny.Latajace + 1, d.gameObject.layer));
		Assert.All(wrogowie, d => Assert.Equal("Wrog" + d.name.Replace("(Clone)", ""), d.transform.Find("Model").GetChild(0).GetComponent<Renderer>().material.mainTexture.name));
		Gra.Start();
		Gra.Rob("press Graj", "wait 0.02");
		// Deep negative gold keeps the SI from buying anything, so after 145 s no research is
		// bought, and after 5 s more its second research reaches level 1.
		Camera.main.GetComponent<SI>().zloto = -100000;
		Gra.Rob("wait 2.3", "press Zdolnosc0", "press Zdolnosc0", "wait 145");
		Assert.Equal(new[] { 0, 0 }, SI.ulepszenia);
		Gra.Rob("wait 5");
		Assert.Equal(new[] { 0, 1 }, SI.ulepszenia);
		// With the player's second research set to 2 and SI gold restored, the enemies present
		// after the next tick have pancerz 15.
		Panel.ulepszenia[1] = 2;
		Camera.main.GetComponent<SI>().zloto = 10000;
		Fala(() => 0);
		wrogowie = Gra.Jednostki("Wrog");
		Assert.NotEmpty(wrogowie);
		Assert.All(wrogowie, d => Assert.Equal(15, d.pancerz));
	}

	[Fact]
	public void KoniecBitwyZwyciestwoPorazkaIRestart()
	{
		Gra.Bitwa();
		Panel stary = Gra.Panel;
		// 1e6 damage destroys the enemy base at once. The victory screen prints a line containing
		// "Reklam", saves stage 1 and pauses the game.
		GameObject.Find("WrogBaza").GetComponent<Dane>().Zaatakowano(1e6f, true);
		Assert.Contains("Reklam", Konsola("wait 0.02"));
		Assert.Equal("Victory", Tekst("Napis").text);
		Assert.Equal(1, PlayerPrefs.GetInt("0Poziom"));
		Assert.Equal(0, Time.timeScale);
		Gra.Rob("press Napis");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotEqual(stary, Gra.Panel);
		// Pressing Napis loads a fresh battle for the next stage, whose opening text shows the
		// profile name and the stage.
		Assert.Equal("Ala\nStage: 1", Tekst("Napis").text);
		GameObject.Find("GraczBaza").GetComponent<Dane>().Zaatakowano(1e6f, true);
		Gra.Rob("wait 0.02");
		Assert.Equal("Deafeat", Tekst("Napis").text);
		// A defeat does not change the saved stage.
		Assert.Equal(1, PlayerPrefs.GetInt("0Poziom"));
	}

	[Fact]
	public void PauzaWznowRestartIMenu()
	{
		Gra.Bitwa();
		Panel stary = Gra.Panel;
		Gra.Rob("key escape");
		Assert.NotNull(GameObject.Find("MenuPodreczne(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Gra.Rob("press Wznow");
		Assert.Null(GameObject.Find("MenuPodreczne(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Gra.Rob("key escape", "press Restart");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotEqual(stary, Gra.Panel);
		Gra.Rob("key escape", "press Menu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Canvas").GetComponent<Menu>());
	}

	[Fact]
	public void BadaniaMajaIdOsiemPlusDwaPoziomyIKonczaSieNaTrzecim()
	{
		Gra.Bitwa();
		// Setting costs 8 to 13 equal to their index exposes which cost entry each research level
		// uses: Atak reads 8, 10, 12 and Obrona reads 9, 11, 13.
		for (int i = 8; i < 14; i++) Gra.Panel.koszt[i] = i;
		// Substring(6) strips the "COST:\t" prefix from the price label.
		Func<string, string> cena = n => { Gra.Rob("press " + n); return Tekst("ZlotoText").text.Substring(6); };
		Gra.Rob("click 50 700");
		Assert.Equal("8", cena("Atak"));
		Assert.Equal("9", cena("Obrona"));
		Gra.Rob("press Przycisk");
		Assert.Equal("11", cena("Obrona"));
		Assert.Equal("8", cena("Atak"));
		Gra.Rob("press Przycisk");
		Assert.Equal("10", cena("Atak"));
		Gra.Rob("press Przycisk");
		Assert.Equal("12", cena("Atak"));
		Gra.Rob("press Obrona", "press Przycisk", "press Przycisk");
		Assert.Equal("no button Obrona\n", Gra.Rob("press Obrona"));
		// Obrona is already at its third and last level, so this press buys nothing, and the gold
		// total below leaves out Atak's 12.
		Gra.Rob("press Przycisk");
		Assert.Equal(new[] { 2, 3 }, Panel.ulepszenia);
		Assert.Equal(285 - 8 - 10 - 9 - 11 - 13, Gra.Panel.zloto);
	}

	[Fact]
	public void SprawdzWybieraJednostkeSI()
	{
		Gra.Start();
		Gra.Rob("press Graj", "wait 0.1");
		SI si = Camera.main.GetComponent<SI>();
		// Fifty calls collect the distinct results Sprawdz gives for one argument, sorted.
		Func<int, int[]> wybory = r => Enumerable.Range(0, 50).Select(_ => si.Sprawdz(r)).Distinct().OrderBy(x => x).ToArray();
		Assert.Equal(new[] { 0 }, wybory(1));
		Assert.Equal(new[] { -1, 0 }, wybory(2));
		Gra.Rob("wait 1.2");
		Assert.Equal(new[] { 0 }, wybory(1));
		// After 1.2 s more, argument 2 gives -1 or 1 instead of -1 or 0.
		Assert.Equal(new[] { -1, 1 }, wybory(2));
	}
}
