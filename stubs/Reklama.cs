// Stand-in for the ad service (not the real thing): no ad network here, it only prints that an ad would be shown.
using System;
using UnityEngine;

public class Reklama : MonoBehaviour
{
	public void Spam() { Console.WriteLine("Ad: an interstitial would be shown (Spam)"); }
	public void Reklam() { Console.WriteLine("Ad: a video ad would be shown (Reklam)"); }
}
