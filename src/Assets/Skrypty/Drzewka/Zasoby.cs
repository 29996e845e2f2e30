/*
 * Holds prefab, sprite and texture arrays for other scripts to read, plus seven multipliers.
 */
using UnityEngine;

[System.Serializable]
public class Zasoby : MonoBehaviour {

	public GameObject[] bohaterowie;
	public Sprite[] ikonyBohater;
	public Sprite[] ikonyZaklec;
	public GameObject[] mapy;
	public GameObject[] wieze;
	public Texture[] wiezeTekstura;
	public float[] mnoznik = new float[7];
	public GameObject trup;

	public void Start () {
		// Start overwrites all seven multipliers, replacing any values set in the Inspector.
		mnoznik[0] = 12;
		mnoznik[1] = 5;
		mnoznik[2] = 7;
		mnoznik[3] = 4;
		mnoznik[4] = 3;
		mnoznik[5] = 30;
		mnoznik[6] = 10;
	}

}
