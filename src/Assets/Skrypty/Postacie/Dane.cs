/*
 * Holds a unit's health and armor and applies incoming damage. When health runs out, a unit worth
 * zero points asks the camera's Panel to revive it. Any other unit with a model leaves a corpse
 * carrying that model and is removed.
 */
using UnityEngine;

[System.Serializable]
public class Dane : MonoBehaviour
{
    public float zdrowie;
    public float pancerz;
    public int punkty;
    [HideInInspector]
    public float maksymalneZdrowie;
    [HideInInspector]
    public bool koniec;

    public virtual void Start()
    {
        maksymalneZdrowie = zdrowie;
        // Each armor upgrade level adds 10, from the table chosen by layer parity.
        pancerz += (gameObject.layer % 2 == 0 ? Panel.ulepszenia[1] : SI.ulepszenia[1]) * 10;
    }

    public virtual void Zaatakowano(float dmg, bool ignor)
    {
        if (ignor)
            zdrowie -= dmg;
        else
            zdrowie -= dmg * (1 - pancerz / (pancerz + 100));

        // koniec keeps Zniszcz from running twice.
        if (!koniec && zdrowie <= 0)
            Zniszcz();
    }

    public virtual void Zniszcz()
    {
        koniec = true;
        Transform model = transform.Find("Model");
        if (model)
        {
            if (punkty == 0)
            {
                ((Panel)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Panel))).RozpocznijCoroutine("Wskrzes");
                return;
            }
            GameObject zwloki = (GameObject)Instantiate(Panel.trup, transform.position + transform.right * -.15f, transform.rotation);
            // Moving the model onto the corpse lets the death animation keep playing after the
            // unit is destroyed.
            model.parent = zwloki.transform;
            zwloki.name = model.name;
            AI ai = (AI)GetComponent(typeof(AI));
            ai.model.Play("Szkielet|death");
            Destroy(ai.punkt.gameObject);
            if (tag.Substring(0, 4) == "Wrog")
                ((Panel)GameObject.FindGameObjectWithTag("MainCamera").GetComponent(typeof(Panel))).Punkty(punkty, transform.position);



        }

        Destroy(gameObject);
    }
}
