/*
 * Ammo pickup built on Loot: the drop flies to the player's gun and, on arrival, calls
 * ActuallyReload(true) on it and plays the ammo sound.
 */
using UnityEngine;

public class AmmoDrop : MonoBehaviour {
	Loot loot;
	SCON scon;
	// Use this for initialization
	void Start () 
	{
		loot = GetComponent<Loot>();
		scon = GetComponentInChildren<SCON>();
		scon.AddAnimation("idle", 144, 6, true);
		loot.OnPickup += GivePlayerAmmo;
		loot.SetTargetItem += GoToGun;

	}
	void GoToGun()
	{
		// With no gun, targetitem stays null, so Loot.Trigger does not launch the drop.
		if(GameControls.player.HASGUN)
		{
			loot.targetitem = GameControls.player.gun.gameObject;
		}
	}
	void GivePlayerAmmo()
	{
		Gun g = loot.targetitem.GetComponent<Gun>();
		g.ActuallyReload(true);
		loot.sfx.AmmoPickup();
	}
}
