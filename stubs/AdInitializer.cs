// Stand-in for the ad and in-app purchase services: no ad is shown, and a purchase is always
// answered unpaid, so no coins are credited.
using UnityEngine;

public static class AdInitializer
{
	public static void ShowStartButtonPressAdd ()
	{
		Debug.Log ("Ad service stand-in: no ad shown");
	}

	public static void PurchaseCoinsOne ()
	{
		Debug.Log ("Purchase service stand-in: not paid, no coins credited");
	}
}
