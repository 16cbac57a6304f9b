/*
 * Shared behaviour for collectible drops. While its PhysicsObject is active, each frame it checks
 * the closest player against radius, falls or hovers, and counts down to shrink away once
 * grounded. Trigger gets a target from the SetTargetItem handler, or uses the player, then
 * deactivates phys and launches the drop. After that FlyToBackpack steers it, and within 0.25
 * units OnTarget raises OnPickup and ends it. Ammo, coin and heart drops subscribe to these
 * events.
 */
using UnityEngine;



public class Loot : MonoBehaviour {

	[Header("settings: ")]
	public float radius = 1f; //should usually be short like 0.45
	public float timebeforeFall = 25f;
	public bool willFadeAway = true;
	public bool staysInPlace;

	public bool diesOnPickup = true;

	[Header("dont  touch: ")]
	public SoundEffectsBank sfx;
	public PhysicsObject phys;
	private LightCreator lights;
	public SCON scon;
	public FlickeringColor flicker;
	public Player player;
	public GameObject targetitem;
	Vector2 targetvel;
	float lerpz;
	float curweight;
	float dietimer;
	float sine;
	bool shouldlook;
	public Vector2 suckDir;
	float hidingTimer;
	public bool pickedup; //then it destroys itself
	public delegate void LootEvent();
	public event LootEvent OnTrigger;
	public event LootEvent OnPickup;
	public event LootEvent BeforeLookingForPlayer;
	public event LootEvent SetTargetItem;
	public bool customParticles;

	/// <summary>
	/// Trigger deactivates phys, so an inactive PhysicsObject is read here as having been picked
	/// up.
	/// </summary>
	bool PICKEDUP
	{
		get{return !phys.Active;}
	}
	void Awake()
	{
		sfx = gameObject.AddComponent<SoundEffectsBank>();
		phys = GetComponent<PhysicsObject>();
		flicker = GetComponent<FlickeringColor>();
		lights = GetComponent<LightCreator>();
	}
	void Start () 
	{
		suckDir = Random.insideUnitCircle * 20f;
		scon = GetComponentInChildren<SCON>();
		phys.Activate();
		if(!staysInPlace)
		{
			phys.VELOCITY = Random.insideUnitCircle * 10f + new Vector2(0f, 5f);
		}
		else
		{
			phys.VELOCITY = Vector2.zero;
		}
		curweight = 0f;
		// Drops start weightless; HandleGravity ramps the weight up.
		phys.SetWeight(0f);
		dietimer = Random.Range(5f, 6f);
		// A random phase feeds the hover wobble in HandleGravity, so drops don't move in step.
		sine = Random.Range(-999f, -888f);

	}
	
	void Update () 
	{
		if(!pickedup)
		{
			if(PICKEDUP)
			{
				FlyToBackpack();
			}
			else
			{
				LookForPlayer();
				if(!staysInPlace)
				{
					HandleGravity();
				}

				if(willFadeAway)
				{
					Dying();
				}
			}
		}

	}
	void HandleGravity()
	{
		// When a combo exists and is inactive, weight grows 10 per second up to 3 (after 0.3 s).
		// Otherwise, when the combo is active or null, the drop hovers.
		if (StateSaver.COMBO != null && !StateSaver.COMBO.ISACTIVE)
		{
			curweight += Time.deltaTime * 10f;
			if (curweight > 3f) curweight = 3f;
			phys.SetWeight(Mathf.Max(curweight, 0f));
		}
		else
		{
			sine += Time.deltaTime;
			float v = 0f;
			if (StateSaver.COMBO != null) v = StateSaver.COMBO.TIMEVAL - 0.66f;
			// The amplitude scales with how far TIMEVAL exceeds 0.66. For example, TIMEVAL 1 gives
			// v=0.34 and a factor of 1.02, so t swings from about 4 to 20. At or below 0.66, t is
			// 0 and the velocity eases to rest.
			float t = (12f + (Mathf.Sin(sine * 10f) * 8f)) * Mathf.Max(v * 3f, 0f);
			phys.VELOCITY = Vector2.Lerp(phys.VELOCITY, new Vector2(Mathf.Sin(28.4124f * sine) * t * 0.941f, Mathf.Sin(30.412415f * sine) * t), 6f * Time.deltaTime);
		}
	}
	void Dying()
	{
		// The 5 to 6 s countdown only runs while grounded. Then the scale target drops to zero,
		// and the object is destroyed once scale x falls below 0.1.
		if(phys.GROUNDED)
		{
			dietimer -= Time.deltaTime;
			if(dietimer < 0f)
			{
				scon.SetScaleTarget(0f, 0f, -1f);
				if(scon.Scale.x < 0.1f)
				{
					DPrtcls.Spawn(DPrtcls.Type.sweat, transform.position, scon, Random.insideUnitCircle);
					lights.Die();
					Destroy(gameObject);
				}
			}
		}
	}
	void FlyToBackpack()
	{
		if(targetitem == null)return;
		if(phys == null)return;
		Vector2 whereIsBackpack = targetitem.transform.position;
		Vector2 dir = whereIsBackpack - phys.POSITION;
		// lerpz grows 20 per second, so steering starts loose and tightens. Lerp clamps t at 1, so
		// it becomes a direct set toward speed 15 along dir.
		targetvel = Vector2.Lerp(targetvel, dir.normalized, lerpz * Time.deltaTime);
		phys.VELOCITY = Vector2.Lerp(phys.VELOCITY, targetvel * 15f, lerpz * Time.deltaTime);
		scon.SetRotationTarget(dir);
		scon.SetRotationAngle(Mathf.Atan2(dir.y, dir.x));
		if(dir.magnitude < 0.25f)
		{
			OnTarget();
		}
		lerpz += Time.deltaTime * 20f;

		//while game is disabled. called by other means
		if(Time.timeScale < 0.001f && GameControls.CINEMATIC)
		{
			// With time frozen during a cinematic, scaled physics stops, so the position is moved
			// by unscaled time at a speed growing 6 per second.
			phys.POSITION = phys.POSITION + dir.normalized * Time.unscaledDeltaTime * hidingTimer;
			transform.position = phys.POSITION;
			hidingTimer += Time.unscaledDeltaTime * 6f;
		}
	}
	void OnTarget()
	{
		if(OnPickup != null)OnPickup();
		if(!customParticles && !SceneTransition.GAMEHIDING)
		{
			DPrtcls.Spawn(1, DPrtcls.Type.sweat, transform.position, scon, new Vector2(0f, 1.5f));
			DPrtcls.Spawn(3, DPrtcls.Type.blood, transform.position, scon, -phys.VELOCITY);
			DPrtcls.Spawn(3, DPrtcls.Type.flare, transform.position, scon, Vector2.up);
		}
		// pickedup stops all further Update work, even when diesOnPickup is false.
		pickedup = true;
		sfx.LootPickupSwoosh();
		if(diesOnPickup)
		{
			lights.Die();
			Destroy(gameObject);
		}
	} 
	/// <summary>
	/// A BeforeLookingForPlayer handler can call this to skip this frame's search, since
	/// LookForPlayer resets shouldlook to true before raising the event.
	/// </summary>
	public void InteruptLookNow()
	{
		shouldlook = false;
	}
	void LookForPlayer()
	{
		shouldlook = true;
		if(BeforeLookingForPlayer != null)BeforeLookingForPlayer();
		if(shouldlook)
		{
			// dit starts large and is passed by ref; after the call it is compared with radius.
			float dit = 666f;
			Player p = GameControls.ClosestPlayer(transform.position, ref dit, false);
			if(dit < radius)
			{
				player = p;
				Trigger(p);
			}
		}
	}
	void Trigger(Player p)
	{
		
		// A subscribed SetTargetItem chooses the target and may leave it null to cancel; with no
		// subscriber, the player is the target.
		if(SetTargetItem != null)
		{
			SetTargetItem();
		}
		else
		{
			targetitem = p.gameObject;
		}
		if(targetitem != null)
		{
			// Deactivating phys makes PICKEDUP true, so Update switches to FlyToBackpack. Grounded
			// drops pop upward about 8; airborne ones are first pushed away from the target before
			// steering bends them back.
			phys.Deactivate();
			WaterPhysicsObject w = GetComponent<WaterPhysicsObject>();
			if(w != null)
			{
				w.slowInWater = false;
			}
			if(phys.GROUNDED)
			{
				phys.VELOCITY = Random.insideUnitCircle * 4f + new Vector2(0f, 8f);
			}
			else
			{
				Vector2 targetPos = targetitem.transform.position;
				Vector2 dir = (phys.POSITION - targetPos).normalized;
				phys.VELOCITY = Random.insideUnitCircle * 4f + dir * 8f;
			}
			sfx.LootTriggerSwoosh();
			if(OnTrigger != null)OnTrigger();
		}
	}

}
