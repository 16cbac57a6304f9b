/*
 * Heart pickup built on Loot and set up in Awake: it targets the player's head and heals it by 1
 * on arrival. With no head, targetitem is set to null, so Loot.Trigger won't launch it.
 */
using UnityEngine;

public class HeartDrop : MonoBehaviour {
	Loot loot;
	public SCON scon;
	// Use this for initialization
	void Awake () 
	{
		loot = GetComponent<Loot>();
		scon = GetComponentInChildren<SCON>();
		scon.AddAnimation("idle", 150, 6, true);
		scon.SetScaleTarget(0.5f, 0.5f, -1f);
		scon.flicker.UpdateColors();
		loot.OnPickup += HealHead;
		loot.SetTargetItem += SetTarget;
	}
	void HealHead()
	{
		if(loot.player.HASHEAD)
		{
			loot.sfx.HeartPickup();
			loot.player.head.life.Heal(1);
		}
	}
	void SetTarget()
	{
		if(loot.player.HASHEAD)
		{
			loot.targetitem = loot.player.head.gameObject;
		}
		else
		{
			loot.targetitem = null;
		}
	}
}
