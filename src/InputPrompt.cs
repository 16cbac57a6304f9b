/*
 * A singleton button prompt for the player, plus a two-part speech bubble built in code at
 * startup. A caller keeps it visible by calling Show every frame. Show sets a 0.1 s timer that
 * LateUpdate refreshes while showing is set and counts down otherwise, so the prompt disappears
 * shortly after the calls stop. The static properties read the singleton to report whether the
 * prompt is up and which button animation is loaded. The bubble grows toward scale 0.5, facing the
 * player's last look direction, and shrinks to nothing when hidden.
 */
using UnityEngine;

public class InputPrompt : MonoBehaviour
{
	static InputPrompt inst;

	SCON scon;
	bool showing, forceshow;
	Vector2 offset;
	float showingTimer;
	SCON bub;
	SCON bubsub;
	Player p;
	RanDir randir;

	int lookdir;

	/// <summary>
	/// Needs Awake to have set inst first. The prompt counts as shown if it is forced, or if the
	/// timer is still positive outside cinematics while input is allowed.
	/// </summary>
	static public bool SHOWING { get{ return inst.forceshow || (inst.showingTimer > 0 && !GameControls.CINEMATIC && PlayerControls.allowInput); }}
	static public bool RELOADSHOWING {get{ return SHOWING && inst.scon.ANIMNAME == "B"; }}
	static public bool SHOOTSHOWING {get{ return SHOWING && inst.scon.ANIMNAME == "X"; }}
	static public bool JUMPSHOWING {get{ return SHOWING && inst.scon.ANIMNAME == "A"; }}
	static public bool ANYKEYSHOWING {get{ return SHOWING && inst.scon.ANIMNAME == "AnyKey"; }}

	void Awake ()
	{
		inst = this;
	}

	void Start ()
	{
		scon = GetComponentInChildren<SCON>();
		scon.AddAnimation("X",126,6);
		scon.AddAnimation("B",132,6);
		scon.AddAnimation("A",24,6);
		scon.AddAnimation("AnyKey",24,6);
		// The glyph sprite starts at zero scale and Update forces it back to zero every frame, so
		// only the bubble pair is ever seen.
		scon.SetScaleFully(0,0);

		GameObject go = new GameObject("inputSpeechBubble");
		AnimationBrain br = go.AddComponent<AnimationBrain>();
		bub = br.scon;
		bub.SetupScon("bigsprites2",-102,1);
		bub.AddAnimation("idle",50,6);

		FlickeringColor fc = br.CreateFlicker();
		fc.myColor = FlickeringColor.GameColors.FRIEND;
		fc.sat = 0.35f;
		fc.SetBackgroundBlend(0.3f,1);

		GameObject sub = new GameObject("bubsub");
		sub.transform.SetParent(go.transform,false);
		br = sub.AddComponent<AnimationBrain>();
		bubsub = br.scon;
		bubsub.SetupScon("sprites",-101,1);
		bubsub.AddAnimation("idle",98,6);

		fc = br.CreateFlicker();
		fc.myColor = FlickeringColor.GameColors.FRIEND;
		fc.SetBackgroundBlend(0.8f,1);
		fc.sat = 0.35f;

		randir = go.AddComponent<RanDir>();
		randir.SetSpeed(3);

		p = GameControls.player;

		bub.SetScaleFully(0,0);
		bubsub.SetScaleFully(0,0);

		// Both bubble parts animate on unscaled time, so they keep moving when the time scale
		// changes.
		bub.SetDeltaTimeUnscaled(true);
		bubsub.SetDeltaTimeUnscaled(true);
	}

	void Update ()
	{
		if(p != null)
		{
			scon.SetScaleFully(0,0);

			if(forceshow || (SHOWING && !GameControls.player.WRECKED && !GameControls.CINEMATIC))
			{
				float scl = 0.5f;
				bub.SetScaleTarget(scl * lookdir,scl,0.12f);
				// The inner sprite only starts growing once the bubble passes 90% of its target,
				// which is 0.45.
				if(bub.Scale.y > scl*0.9f)
				{
					bubsub.SetScaleTarget(scl,scl,0.08f);
				}

				bub.SetRotationTarget(Vector2.up+randir.Dir(0.15f,0.05f),0.2f);
				bubsub.SetRotationTarget(Vector2.up+randir.Dir(0.15f,0.05f),0.2f);

				bub.SetSortingLayers(-99,1);
				bubsub.SetSortingLayers(-98,1);
			}
			else
			{
				bub.SetScaleTarget(0,0,0.2f);
				bubsub.SetScaleTarget(0,0,0.2f);
				bub.SetSortingLayers(-102,1);
				bubsub.SetSortingLayers(-101,1);

				// The look direction is only picked up while the bubble is almost gone, so a
				// visible bubble never flips sides.
				if(bub.Scale.y < 0.02f)
				{
					lookdir = p.plat.LOOKDIR;
				}
			}

			// The offset sits opposite the look direction and is scaled by the bubble's size. At
			// scale 0.5 with lookdir 1, it is about (-1, 1.1) * 0.9 = (-0.9, 0.99), before jitter.
			Vector2 ps = new Vector2(-lookdir,1) + randir.DIR * 0.05f + Vector2.up * 0.1f;
			ps *= bub.Scale.y*1.8f;
			bub.SetSpritePositions(ps-Vector2.up*0.1f,-1);
			bub.transform.position = p.POSITION;
			bubsub.SetSpritePositions(ps,-1);
			bubsub.transform.position = p.POSITION;
		}
		// Force lasts one frame, so a forced prompt must be requested again through Show every
		// frame.
		forceshow = false;
	}

	void LateUpdate ()
	{
		if(p != null)
		{
			if(showing)
			{
				// Clearing showing here means the next frame needs another Show call to keep the
				// timer topped up.
				showingTimer = 0.1f;
				showing = false;
				offset = Vector2.Lerp(offset,Vector2.up*2,12*Time.deltaTime);
			}
			else
			{
				scon.SetScaleTarget(0,0,0.2f);
				offset = Vector2.Lerp(offset,Vector2.zero,12*Time.deltaTime);
			}
			scon.SetSpritePositions(offset,-1);

			if(showingTimer > -1f)  showingTimer -= Time.deltaTime;
		}
	}

	public void Hide ()
	{
		showing = false;
		// A timer of -1 makes SHOWING false at once, unless the prompt is forced.
		showingTimer = -1f;
		forceshow = false;
	}

	public void Show (Vector2 pos,bool force=false)
	{
		transform.position = pos;
		showing = true;
		showingTimer = 0.1f;
		forceshow = force;
	}

	public void B()
	{
		scon.LoadAnimation("B",true);
		// The glyph tint is red mixed half and half with the camera background; A and X do the
		// same with green and blue.
		scon.SetColors(COLBOT.BlendColorsBalanced(new Color(1,0.2f,0.2f),Camera.main.backgroundColor,0.5f));
	}

	public void A()
	{
		scon.LoadAnimation("A",true);
		scon.SetColors(COLBOT.BlendColorsBalanced(new Color(0.2f,1,0.2f),Camera.main.backgroundColor,0.5f));
	}

	public void AnyKey()
	{
		scon.LoadAnimation("AnyKey",true);
	}

	public void X()
	{
		scon.LoadAnimation("X",true);
		scon.SetColors(COLBOT.BlendColorsBalanced(new Color(0.2f,0.2f,1f),Camera.main.backgroundColor,0.5f));
	}
}
