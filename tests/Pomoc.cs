/*
 * Helpers that start the game, create the profile Ala and enter battle, run commands and find
 * units. Tests run one at a time because they share one scene and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Gra
{
	public static void Start(int etap = 0, int postac = 0)
	{
		Program.Uruchom();
		Rob("type Nazwa Ala", "press Utworz");
		PlayerPrefs.SetInt("0Poziom", etap);
		if (postac == 1) Rob("press Bohater");
	}

	public static void Bitwa(int etap = 0, int postac = 0)
	{
		Start(etap, postac);
		Rob("press Graj", "wait 3", "press Zdolnosc0", "press Zdolnosc0");
	}

	public static string Rob(params string[] komendy)
	{
		// Runs the commands in order and joins their printed results.
		return string.Concat(komendy.Select(Program.Wykonaj));
	}

	public static Panel Panel { get { return Camera.main.GetComponent<Panel>(); } }
	public static Transform Bohater { get { return GameObject.FindGameObjectsWithTag("Player").First(g => g.GetComponent<Dane>() && g.GetComponent<Dane>().punkty == 0 && g.name != "GraczBaza").transform; } }
	/// <summary>
	/// Keeps only objects with a Dane component and a Model child.
	/// </summary>
	public static Dane[] Jednostki(string tag) { return GameObject.FindGameObjectsWithTag(tag).Select(g => g.GetComponent<Dane>()).Where(d => d && d.transform.Find("Model")).ToArray(); }
}
