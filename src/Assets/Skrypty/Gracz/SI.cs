/*
 * Runs the computer opponent's economy and army: income accrues per wave, gold buys units or
 * income, and each wave spawns every trained unit in columns near Panel.max. Start waits one frame
 * before reading Panel, then starts three coroutines sharing zloto, przychod, szkolenie and
 * liczba.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class SI : MonoBehaviour
{
	public Texture[] tekstura;
	[System.NonSerialized]
	public static int[] ulepszenia;
	[HideInInspector]
	public int zloto;
	float odleglosc =1.25f;
	int liczba;
	Panel panel;
	int poziom;
	Vector2 pozycja;
	int przychod;
	int[] szkolenie;
public IEnumerator Start ()
{
	ulepszenia =new int[2];
	panel=(Panel)GetComponent(typeof(Panel));
	poziom= PlayerPrefs.GetInt(PlayerPrefs.GetInt("Profil")+"Poziom");
	yield return new WaitForEndOfFrame();
	// Starting values scale with level: at poziom 3 gold is 250 and income equals panel.przychod
	// plus 3.
	szkolenie = new int[panel.szkolenie.Length];
	przychod=panel.przychod+poziom*3-6;
	zloto =250+(poziom-3)*20;
	StartCoroutine(TworzJednostki());
	StartCoroutine(Szkolenie());
	StartCoroutine(Ulepszenia());
}
public IEnumerator TworzJednostki ()
{
	int ilosc=panel.jednostki.Length;
	float czas=4.5f;
	yield return new WaitForSeconds(2);
	while (true)
	{
		int suma = 0;
		int j;
		pozycja =new Vector2(Panel.max,0);
		zloto=zloto+przychod;
		for (j=0;j<ilosc;j++)
		suma+=szkolenie[j];
		// Sets j to columns needed, five units each (suma 7 gives j 2), shifting the start left so
		// the formation ends near Panel.max.
		for (j=0;suma>0;j++)
		suma-=5;
		pozycja.x=pozycja.x-j*odleglosc;
		Formacja(4);
		Formacja(0);
		Formacja(5);
		Formacja(2);
		Formacja(1);
		Formacja(3);
		
		// The first wave waits 5 seconds, and each later gap grows by half a second.
		czas+=0.5f;
			yield return new WaitForSeconds(czas);
	}
}
public IEnumerator Szkolenie ()
{
	int rozmiar = Mathf.Clamp(poziom+1,1,szkolenie.Length);
	int id=-1;
	bool spr = false;
	while (true)
	{
		yield return new WaitForSeconds(1);
		if (id<0)
		{
			// Every sixth purchase (liczba%6 == 5) buys income instead; spr then forces a unit
			// next, since liczba stays unchanged.
			if(spr||liczba%6!=5)
			{
				while (true)
				{
					id=Sprawdz(rozmiar);
					yield return new WaitForSeconds(0.05f);
					if (id>=0)
					{
					break;
					}
				}
			}
		else
		{
			id=szkolenie.Length;
		}
		}
		// An unaffordable choice is kept in id and retried each second until gold suffices.
		if (panel.koszt[id]>zloto)
		{
			continue;
		}
		if (spr)
		spr=false;
		zloto=zloto-panel.koszt[id];
		if (id<szkolenie.Length)
		{
			szkolenie[id]=szkolenie[id]+1;
			liczba=liczba+1;
		}
		else
		if (id==panel.szkolenie.Length)
		{
			przychod=przychod+panel.kopalnia;
			spr=true;
		}
		id=-1;
	}
}
public int Sprawdz ( int rozmiar  )
{
	if (rozmiar == 1)return 0;
	int id = Random.Range(0, rozmiar);
	// Rejects choices whose count outweighs total purchases: with liczba 2, id 1 at count 1 scores
	// 1.9 and is accepted.
	return (szkolenie[id]*1.4f+id*1f/2)>liczba? -1:id;
}
public void Formacja ( int liczba  )
{
	for (int i=0;i<szkolenie[liczba];i++)
	{
	GameObject w = (GameObject)Instantiate(panel.jednostki[liczba],pozycja,Quaternion.identity);
	w.layer =w.layer+1;
	if(w.tag.Length==6)w.tag ="Wrog";
	else w.tag="WrogFly";
	w.transform.GetChild(0).gameObject.layer=w.transform.GetChild(0).gameObject.layer+1;
	w.transform.GetChild(1).GetChild(0).GetComponent<Renderer>().material.mainTexture=tekstura[liczba];
		// Y cycles 0, 1.25, -1.25, 2.5, -2.5, then resets to 0 and moves one column right.
		if(pozycja.y<=-2)
		{
			pozycja.y=0;
			pozycja.x=pozycja.x+odleglosc;
		}
		else if (pozycja.y>0)
		pozycja.y=pozycja.y*-1;
		else
		pozycja.y =(pozycja.y-odleglosc)*-1;
	}
}
public IEnumerator Ulepszenia ()
{
	int typ =1;
	// Alternates types 1 and 0, each wait lengthening by 200 seconds per level, until type 0
	// reaches 3.
	while (ulepszenia[0]<3)
	{
		yield return new WaitForSeconds(150+200*ulepszenia[typ]);
		ulepszenia[typ]=ulepszenia[typ]+1;
		typ++;
		if(typ>1)typ=0;
	}
}
}
