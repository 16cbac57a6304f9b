/*
 * NPC shopkeeper that greets the player, eats their gear and reacts to gunfire. Update, skipped
 * once sold or right after a pickup, greets once within 2 units and lets the reload button call
 * Sell while the player holds anything. Each eaten item raises spiritType, and Poof then destroys
 * the merchant and spawns that many CarryFairy items. Being shot four times poofs it with
 * spiritType 666, which spawns none. SellAltar calls ShowCost, OnSell and OnCantAfford, and a
 * coroutine keeps its facing updated.
 */
using UnityEngine;
using System.Collections;

public class SpiritMerchant : MonoBehaviour {
	DressingSpawner dress;
	public SCON scon;
	SoundEffectsBank sfx;
	EnemyBrain enemy;
	PhysicsObject phys;
	bool running;
	float onmetimer;
	
	bool noted;
	float timeSinceShot;
	int timesshot;
	bool greeted;
	int lookdir;
	bool sold;
	/// <summary>
	/// Count of eaten items, or 666 to mark a shot-out merchant that gives no fairies.
	/// </summary>
	int spiritType;
	/// <summary>
	/// -1 means no price announced yet, so any non-negative cost differs from it.
	/// </summary>
	int shownCost = -1;

	void Start()
	{
		dress = FindObjectOfType<DressingSpawner>();
		phys = GetComponent<PhysicsObject>();
		enemy = GetComponent<EnemyBrain>();
		sfx = gameObject.AddComponent<SoundEffectsBank>();
		scon = GetComponentInChildren<SCON>();
		scon.AddAnimation("hurt", 114, 4, true);
		scon.AddAnimation("running", 96, 6, true);
		scon.AddAnimation("idle", 72, 6, true);
		enemy.life.OnHurt += GetShot;

		StartCoroutine("FacePlayer");
	}

	void Update () 
	{
		if(sold)return;
		if(GameControls.player.JUSTPICKEDSOMETHING)return;
		if(timeSinceShot > 0f)
		{
			timeSinceShot -= Time.deltaTime;
		}
		// This offset is replaced below on frames when the merchant is not stunned.
		scon.SetSpritePositions(new Vector2(0f, 0.56f * scon.Scale.y));

		//check if player is near.
		float dist = enemy.DistanceToPlayer();
		if(!greeted && dist < 2f)
		{
			GreetPlayer();
		}
		if(dist < 2f && !GameControls.player.HASNOTHING)
		{
			GameControls.ShowInputPromptReload(transform.position);
			if(PlayerControls.ReloadOnDown(false))
			{
				Sell();
			}
		}
		if (enemy.life.STUNNED)
		{
			scon.LoadAnimation("hurt", true);
		}
		else
		{
			scon.LoadAnimation("idle", true);
			phys.VELOCITY = Vector2.Lerp(phys.VELOCITY, new Vector2(0f, phys.VELOCITY.y), 6f * Time.deltaTime);
			running = false;
			if(scon.ANIMNAME == "hurt")
			{
				scon.LoadAnimation("idle", true);
			}
			// For example, the 0.85 squash from FacePlayer gives an offset of 0.56 - 0.15 = 0.41.
			float scap = scon.Scale.y - 1f;
			float sc = scap * 1f;
			scon.SetSpritePositions(new Vector2(0f, 0.56f + sc));
		}
	}
	void GetShot()
	{
		// Hits within 0.15 s of a counted hit are ignored.
		if(timeSinceShot > 0f)
		{
			return;
		}
		timeSinceShot = 0.15f;
		sfx.MerchantShot();
		// timesshot is capped at 9; shots past the ninth show xface and the rest uface. The fourth
		// counted shot poofs the merchant with no reward.
		timesshot++;
		if(timesshot > 9)
		{
			timesshot = 9;
			ParticleBank.SPAWN.SpeechBubble(scon, SpeechSubjectBubble.SpeechBubbleType.xface);
		}
		else
		{
			ParticleBank.SPAWN.SpeechBubble(scon, SpeechSubjectBubble.SpeechBubbleType.uface);
		}
		if(timesshot > 3)
		{
			spiritType = 666;
			Poof();
		}
	}
	void GreetPlayer()
	{
		sfx.MerchantGreeting();
		// Above 10 runes: love; above 4 up to 10: maybelove; 4 or fewer: question.
		if(StateSaver.inst.runecount > 10)
		{
			ParticleBank.SPAWN.SpeechBubble(scon, SpeechSubjectBubble.SpeechBubbleType.love);
		}
		else if(StateSaver.inst.runecount > 4)
		{
			ParticleBank.SPAWN.SpeechBubble(scon, SpeechSubjectBubble.SpeechBubbleType.maybelove);
		}
		else
		{
			ParticleBank.SPAWN.SpeechBubble(scon, SpeechSubjectBubble.SpeechBubbleType.question);
		}
		greeted = true;
	}
	IEnumerator FacePlayer()
	{
		while(true)
		{
			Vector2 p = GameControls.player.POSITION;
			Vector2 mp = transform.position;
			// Faces the player by default, but horizontal speed above 0.2 overrides this with the
			// direction of motion. On a change the scale is set to a 1.1 by 0.85 squash and eases
			// back to the target.
			int ld = 1;
			if(p.x < mp.x)ld = -1;
			if(Mathf.Abs(phys.VELOCITY.x) > 0.2f)
			{
				ld = Mathf.RoundToInt(Mathf.Sign(phys.VELOCITY.x));
			}
			if(ld != lookdir)
			{
				lookdir = ld;
				scon.SetScaleTarget(lookdir, 1f, -1f);
				scon.SetScale(lookdir * 1.1f, 0.85f, -1);
			}
			yield return new WaitForSeconds(Random.Range(0.3f, 0.7f));
		}
	}
	public void Sell()
	{
		if(sold)return;
		// Trace: the first Sell eats one item (spiritType 1), the second makes 2, and the third
		// sees 2, sets sold and eats a third; later calls return.
		if(spiritType == 2)
		{
			sold = true;
		}
		Player p = GameControls.player;
		Vector2 splo = p.POSITION;
		// Three bursts rise from the player's position in steps of 0.33 units.
		for(int i = 0; i < 3; i++)
		{
			DPrtcls.Spawn(DPrtcls.Type.flare, splo, p.scon);
			DPrtcls.Spawn(DPrtcls.Type.smallexplosion, splo, p.scon);
			DPrtcls.Spawn(DPrtcls.Type.blood, splo, p.scon, Random.insideUnitCircle);
			splo += Vector2.up * 0.33f;
		}
		// One item per call: backpack first, then head, then gun.
		if(p.HASBACKPACK)
		{
			GameObject g = p.backpack.gameObject;
			EatupEffect(p.backpack.item);

			p.LoseBackpack();
			Destroy(g);
		}
		else if(p.HASHEAD)
		{
			GameObject g = p.head.gameObject;
			EatupEffect(p.head.item);

			p.LoseHead();
			Destroy(g);
		}
		else if(p.HASGUN)
		{
			GameObject g = p.gun.gameObject;
			EatupEffect(p.gun.item);

			p.LoseGun();
			Destroy(g);
		}
		
		// Each Sell schedules its own Poof 1.5 s later.
		Invoke("Poof", 1.5f);
	}
	void EatupEffect(CarryItem item)
	{
		ParticleBank.SPAWN.SpeechBubble(item.scon, SpeechSubjectBubble.SpeechBubbleType.dface);
		ParticleBank.SPAWN.BigSkull(item.scon, 0.75f);
		spiritType += 1;
	}

	void Poof()
	{
		// Destroy takes effect at the end of the frame, so transform and scon are still read
		// below.
		sfx.MerchantBuy();
		Destroy(gameObject);
		Vector2 splo = transform.position;
		// Four bursts rise 0.6 apart, leaving splo 2.4 units above the merchant, where the fairies
		// spawn.
		for(int i = 0; i < 4; i++)
		{
			DPrtcls.Spawn(DPrtcls.Type.flare, splo + Random.insideUnitCircle * 0.25f, scon);
			DPrtcls.Spawn(DPrtcls.Type.smallexplosion, splo + Random.insideUnitCircle * 0.25f, scon);
			DPrtcls.Spawn(DPrtcls.Type.blood, splo + Random.insideUnitCircle * 0.25f, scon, Random.insideUnitCircle);
			splo += Vector2.up * 0.6f;
			ParticleBank.SPAWN.BigSkull(scon, 0.75f);
		}
		if(spiritType != 666)
		{
			for(int i = 0; i < spiritType; i++)
			{
				PlayerItemSpawner.SpawnFairy(splo, "CarryFairy");
			}
		}
	}
	/// <summary>
	/// Called every frame the player stands at an altar; the price is told once, again only when it
	/// changes or after a sale.
	/// </summary>
	public void ShowCost(int cost)
	{
		if(cost == shownCost)return;
		shownCost = cost;
		sfx.MerchantTellPrice();
	}
	public void OnSell()
	{
		shownCost = -1;
		// Resetting shownCost makes the next altar visit announce its price again, even when the
		// cost is the same.
		sfx.MerchantGetRune();
		ParticleBank.SPAWN.SpeechBubble(scon, SpeechSubjectBubble.SpeechBubbleType.happy);
	}
	public void OnCantAfford()
	{
		sfx.MerchantCantAfford();
		ParticleBank.SPAWN.SpeechBubble(scon, SpeechSubjectBubble.SpeechBubbleType.sad);
	}
}
