/*
 * When this object is destroyed with zdrowie at or below 0, ends the match: time stops,
 * panel.blokada blocks input, the first canvas child is hidden, krainaCzarow and the Napis text
 * are shown, and the text reports victory or defeat.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ZakonczenieRozgrywki : MonoBehaviour
{
    // Atakowana jednostka jest usuwana
    public void OnDestroy()
    {
        // Destruction with health left does nothing.
        if(((Dane)GetComponent("Dane")).zdrowie <= 0)
        {
            if(GameObject.FindGameObjectWithTag("MainCamera"))
            {
                Panel panel = (Panel)GameObject.FindGameObjectWithTag("MainCamera").GetComponent("Panel");

                if (panel)
                {
                    Text tekst = (Text)panel.canvas.Find("Napis").GetComponent("Text");
                    tekst.gameObject.SetActive(true);
                    Color c = tekst.color;
                    c.a = 255;
                    tekst.color = c;
                    tekst.fontSize = 200;
                    panel.blokada = true;
                    Time.timeScale = 0;
                    panel.canvas.GetChild(0).gameObject.SetActive(false);
                    panel.krainaCzarow.SetActive(true);

                    // Only an object named WrogBaza counts as a win; any other object with this
                    // component shows defeat.
                    if (name == "WrogBaza")
                    {
                        tekst.text = "Victory";
                        tekst.color = new Color32(40, 110, 225, 255);
                        // Progress is kept per profile under the profile number followed by
                        // Poziom, e.g. 2Poziom, and rises by one on each win.
                        PlayerPrefs.SetInt(PlayerPrefs.GetInt("Profil") + "Poziom", PlayerPrefs.GetInt(PlayerPrefs.GetInt("Profil") + "Poziom") + 1);
                        GameObject.FindGameObjectWithTag("Reklama").SendMessage("Reklam");
                    }
                    else
                    {
                        tekst.text = "Deafeat";
                        tekst.color = new Color32(250, 60, 10, 255);
                        // After a loss the Reklama object is messaged only once that stored level
                        // exceeds 5.
                        if (PlayerPrefs.GetInt(PlayerPrefs.GetInt("Profil") + "Poziom") > 5) GameObject.FindGameObjectWithTag("Reklama").SendMessage("Reklam");
                    }
                }
            }
        }
    }
}
