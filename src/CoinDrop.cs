/*
 * Rune coin pickup built on Loot: picks a random idle start frame, shrinks to half size, and adds
 * one rune on pickup.
 */
using UnityEngine;

public class CoinDrop : MonoBehaviour {
	Loot loot;
	SCON scon;
	// Use this for initialization
	void Start () 
	{
		loot = GetComponent<Loot>();
		scon = GetComponentInChildren<SCON>();
		// Random.Range with ints excludes the max, so the offset is 0 to 5.
		scon.AddAnimation("idle", 64 + Random.Range(0, 6), 6, true);
		loot.OnPickup += GivePlayerRune;

		float cv = 0.5f;
		scon.SetScale(cv, cv, -1);
		scon.SetScaleTarget(cv, cv, -1f);

	}
	void GivePlayerRune()
	{
		StateSaver.AddRune();
		loot.sfx.HeartPickup();
	}
}
