/*
 * A chest that gets popped when the player stomps it from above or hits it while it is invincible.
 * Popping plays the popping animation, spawns particles and removes the EnemyBrain component. At
 * frame 8 of that animation the chest drops a heart and starts fading. Update does nothing while
 * the chest is off screen. The state machine keeps running until the chest reaches the popped
 * state, which it never leaves.
 */
using UnityEngine;

public class Chest : MonoBehaviour
{
	ChestStates state;
	Cooldown jumpy,flare;
	SCON scon;
	PlatformerBrain plat;
	SoundEffectsBank sfx;
	Player player;
	LifeShit life;
	LightCreator lights;
	FlickerFader fade;

	void Start ()
	{
		life = GetComponent<LifeShit>();
		lights = GetComponent<LightCreator>();
		scon = GetComponentInChildren<SCON>();
		plat = GetComponent<PlatformerBrain>();
		sfx = gameObject.AddComponent<SoundEffectsBank>();
		fade = GetComponent<FlickerFader>();
		scon.SetupScon("chestsprites",-1000,1);
		scon.AddAnimation("eating",27,13);
		scon.AddAnimation("popping",8,14);
		scon.AddAnimation("popped",20,6);
		scon.AddAnimation("idle",0,6);
		player = GameControls.player;
		jumpy = new Cooldown(0.75f);
		flare = new Cooldown(0.5f);

		state = ChestStates.idle;
		life.invincible = true;

		// Because the chest is invincible, hits never kill it; each one raises this event, and Pop
		// ignores it unless the chest is idle.
		GetComponent<LifeShit>().OnHurtButInvincible += Pop;
	}

	void Update ()
	{
		// The chest's animation state stops advancing while its position is outside the camera
		// view, allowing a 4x4 margin.
		if(!CAM.ONSCREEN(plat.POSITION,Vector2.one*4)) return;

		if(state != ChestStates.popped) UpdateStates();
		// Vertical sprite offset follows scale: a y scale of 0.74 gives -0.08 + (0.74 - 0.64) =
		// 0.02.
		scon.SetSpritePositions(new Vector2(0,-0.08f+(scon.Scale.y-0.64f)),-1);
	}

	void UpdateStates ()
	{
		if(state == ChestStates.idle)
		{
			flare.Count();
			if(flare.DONE)
			{
				flare.Reset(-1);
				DPrtcls.Spawn(DPrtcls.Type.flare,transform.position,scon,Vector2.up);
			}

			// Stomp test: the chest is below the player, the player is falling and not grounded,
			// and GameControls.OnPlayer reports overlap with asp 0.6. The player is then bounced
			// and their jump counter reset.
			if(transform.position.y < player.POSITION.y && player.plat.VELOCITY.y < 0 && !player.plat.GROUNDED && GameControls.OnPlayer(transform.position,asp:0.6f))
			{
				Pop();
				player.plat.AirJump(1,true);
				player.plat.currentjumpcount = 0;
			}
		}

		// This runs once, because Drop's default die=true moves the state to dropped before the
		// next frame.
		if(state == ChestStates.popping && scon.FRAMEINDEX >= 8)
		{
			Drop();
		}

		if(state == ChestStates.dropped)
		{
			// The popping animation was set not to loop, so looped flags that it has finished;
			// popped then stops all further state updates.
			if(scon.ANIM.curanim.looped)
			{
				state = ChestStates.popped;
				scon.LoadAnimation("popped",true);
				scon.LOOPING = true;
			}

			// The lights dim on every frame that the flicker's background blend is below 0.6,
			// which FadeTo(0.5) pushes it toward.
			if(scon.FLICKER.backgroundblend < 0.6f) lights.Dim();
		}

		if(state == ChestStates.eating && scon.ONLASTFRAME)
		{
			state = ChestStates.idle;
			scon.LoadAnimation("idle",true);
			scon.LOOPING = true;
		}
	}

	void Pop ()
	{
		if(state == ChestStates.idle)
		{
			sfx.ChestBopped();
			// Knockback is the impact direction scaled down to a tenth.
			plat.VELOCITY = life.IMPACTDIRECTION * 0.1f;
			scon.LoadAnimation("popping");
			scon.ANIM.curanim.shouldloop = false;
			state = ChestStates.popping;

			lights.Push(0.05f);

			DPrtcls.Spawn(5,DPrtcls.Type.blood,transform.position,scon,Vector2.up*10);
			DPrtcls.Spawn(3,DPrtcls.Type.sweat,transform.position,scon,Vector2.up);
			Destroy(GetComponent<EnemyBrain>());
		}
	}

	void Drop (bool die=true)
	{
		Vector2 pt = transform.position;
		// The heart appears 0.64 units out along the sprite's rotation vector from the chest's
		// centre.
		pt += scon.ROTATION * 0.64f;
		DressingSpawner.Heart(pt);
		sfx.ChestOpened();
		if(die)
		{
			state = ChestStates.dropped;
			fade.FadeTo(0.5f,1);
		}
	}

	enum ChestStates
	{
		idle,popping,dropped,popped,eating
	}
}
