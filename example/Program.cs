/*
 * Runs the game from a text script: each input line is a command that simulates player input on
 * the engine, and "show" prints a text snapshot of the screen. Main first calls Uruchom, which
 * resets the engine, registers Sceny.Menu and Sceny.Bitwa as levels 0 and 1, and runs one frame so
 * that LoadLevel(0) takes effect. Lines come from the file named by the first argument, or from
 * standard input, until the input ends or the game asks to quit.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// The trigger entered by the last hover command; it gets pointerExit before the next one is
	/// entered.
	/// </summary>
	static EventTrigger wskazany;

	public static void Main(string[] args)
	{
		Uruchom();
		TextReader wejscie = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string linia;
		while (!Application.quitRequested && (linia = wejscie.ReadLine()) != null)
			Console.Write(Wykonaj(linia));
	}

	public static void Uruchom()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Sceny.UstawWarstwy();
		Engine.levels[0] = Sceny.Menu;
		Engine.levels[1] = Sceny.Bitwa;
		wskazany = null;
		Application.LoadLevel(0);
		// LoadLevel only records the index, so this frame is what performs the load.
		Engine.Frame();
	}

	static float Liczba(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static string Wykonaj(string linia)
	{
		string[] s = linia.Trim().Split(' ');
		switch (s[0])
		{
			case "wait": Engine.Run(Liczba(s[1])); return "";
			case "press":
				// A button counts only if it is enabled and its Graphic, if it has one, is enabled
				// too.
				Button przycisk = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == s[1] && b.enabled && (!b.GetComponent<Graphic>() || b.GetComponent<Graphic>().enabled));
				if (!przycisk) return "no button " + s[1] + "\n";
				przycisk.onClick.Invoke();
				break;
			case "type":
				Text tekst = UnityEngine.Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == s[1]);
				if (!tekst) return "no text " + s[1] + "\n";
				tekst.text = string.Join(" ", s.Skip(2));
				break;
			case "hover":
				EventTrigger wskaznik = UnityEngine.Object.FindObjectsOfType<EventTrigger>().FirstOrDefault(t => t.name == s[1]);
				if (wskazany) wskazany.pointerExit.Invoke();
				// The match is stored even when it is null, so hovering over an unknown name only
				// exits the previous trigger.
				if (wskazany = wskaznik) wskaznik.pointerEnter.Invoke();
				break;
			case "click":
				Input.mousePosition = new Vector3(Liczba(s[1]), Liczba(s[2]));
				Input.PressMouseButton(0);
				break;
			case "tap":
				Dotyk(TouchPhase.Began, new Vector2(Liczba(s[1]), Liczba(s[2])), Vector2.zero);
				// A frame runs between Began and Ended because every frame ends by clearing the
				// touches.
				Engine.Frame();
				Dotyk(TouchPhase.Ended, new Vector2(Liczba(s[1]), Liczba(s[2])), Vector2.zero);
				break;
			case "drag":
				// With the 1280 by 720 screen, "drag 100" goes from (640, 360) to (740, 360)
				// across three frames.
				Vector2 srodek = new Vector2(Screen.width / 2, Screen.height / 2), przesuniecie = new Vector2(Liczba(s[1]), 0);
				Dotyk(TouchPhase.Began, srodek, Vector2.zero);
				Engine.Frame();
				Dotyk(TouchPhase.Moved, srodek + przesuniecie, przesuniecie);
				Engine.Frame();
				Dotyk(TouchPhase.Ended, srodek + przesuniecie, Vector2.zero);
				break;
			case "key":
				if (s[1] == "escape") Input.PressKey(KeyCode.Escape);
				break;
			case "axis":
				Input.SetAxis("Horizontal", Liczba(s[1]));
				Engine.Run(Liczba(s[2]));
				Input.SetAxis("Horizontal", 0);
				return "";
			case "show": Engine.Frame(); return Ekran();
			case "": return "";
			default: return "unknown command " + s[0] + "\n";
		}
		// Commands that break out of the switch run one more frame, so their input is seen before
		// Input.Clear drops it.
		Engine.Frame();
		return "";
	}

	static void Dotyk(TouchPhase faza, Vector2 pozycja, Vector2 zmiana)
	{
		Input.AddTouch(new Touch { phase = faza, position = pozycja, deltaPosition = zmiana, deltaTime = Engine.frameLength });
	}

	static string Sciezka(Transform t) { return t.parent ? Sciezka(t.parent) + "/" + t.name : t.name; }

	public static string Ekran()
	{
		var ekran = new StringBuilder();
		ekran.AppendLine("level " + Application.loadedLevel + ", time scale " + Time.timeScale);
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
			if (t.enabled && t.text.Length > 0) ekran.AppendLine(Sciezka(t.transform) + ": " + t.text.Replace("\n", " | "));
		Camera kamera = Camera.main;
		foreach (Dane d in UnityEngine.Object.FindObjectsOfType<Dane>())
		{
			Vector3 p = d.transform.position;
			ekran.Append(d.name + " " + d.tag + " x " + p.x.ToString("0.0") + " y " + p.y.ToString("0.0") + " hp " + d.zdrowie.ToString("0"));
			Vector3 piksel = kamera ? kamera.WorldToScreenPoint(p) : Vector3.zero;
			// Pixel coordinates are added only for points that are in front of the camera and
			// inside the screen.
			if (piksel.z > 0 && piksel.x >= 0 && piksel.x < Screen.width && piksel.y >= 0 && piksel.y < Screen.height)
				ekran.Append(" at " + piksel.x.ToString("0") + " " + piksel.y.ToString("0"));
			ekran.AppendLine();
		}
		return ekran.ToString();
	}
}
