/*
 * Destroys its own GameObject once czas seconds have passed after Start.
 */
using UnityEngine;

[System.Serializable]
public class Autodestrukcja : MonoBehaviour
{
    public float czas;

    public virtual System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(czas);
        GameObject.Destroy(gameObject);
    }
}
