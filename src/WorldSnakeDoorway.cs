/*
 * A snake-shaped door that swallows the player and loads the next level. Start builds its sprite
 * and a 50-part TailBodyPart, and LateUpdate lays that body from the mouth while the door is on
 * screen. A plain door runs three states: idle until the player touches it, eating while game time
 * is stopped and the player is pulled in, then chilling for a second of real time before
 * LoadLevel. A butt door only squashes its sprite and never eats.
 */
using UnityEngine;

public class WorldSnakeDoorway : MonoBehaviour
{
	public string leveltoload;
	public bool startNewGame;
	public bool isbutt;
	public bool allowEntry = true;
	public bool resetDif = true;
	SCON scon;
	PlatformerBrain plat;
	SoundEffectsBank sfx;
	Player player;
	DoorState doorstate;
	TailBodyPart tail;

	float walkthroughtimer;

	// The snake's head, at the far end of its tail.
	public TailBodyPart head { get { return tail; } }

	bool onscreen;

	public delegate void DoorEvents ();
	public event DoorEvents OnEnter;
	public event DoorEvents OnLoadingNextLevel;

	void Start()
	{
		plat = GetComponent<PlatformerBrain>();
		scon = GetComponentInChildren<SCON>();
		scon.SetupScon("bigsprites2",-1000,1);
		scon.AddAnimation("opening",5,14);
		scon.SetSpritePositions(new Vector2(0,0.64f),-1);
		sfx = gameObject.AddComponent<SoundEffectsBank>();
		doorstate = DoorState.idle;

		player = GameControls.player;

		plat.weight = 0;
		// The tail's far end lies 50 units to the side, to the left for a butt, so the body trails
		// well away from the mouth.
		Vector2 pt = new Vector2(transform.position.x + 50,transform.position.y);
		if(isbutt) pt = new Vector2(transform.position.x - 50,transform.position.y);

		if(isbutt)
		{
			scon.SetRotationTarget(new Vector2(0,-1),0.2f);
			scon.SetRotation(new Vector2(0,-1),180);
			GetComponent<GetCollisionRotation>().isactive = false;
			plat.VELOCITY = Vector2.zero;
			scon.AddAnimation("idle",44,6);
			scon.SetSpritePositions(new Vector2(0,0.48f),-1);
			gameObject.AddComponent<ButtHoleEntry>();
		}
		else scon.AddAnimation("idle",0,6);

		tail = TailBodyPart.CreateBody(gameObject,pt,TailBodyPart.BodyPartTypes.DoorSnake,50,1);
		tail.SetUnscaledAnimations(true);
		tail.SetSortingLayer(scon.SortingLayer);

		GetComponent<LifeShit>().OnDeath += OnDeath;

		onscreen = true;

	}

	void Update ()
	{
		// Zeroed every frame so neither gravity nor pushes move the door.
		plat.weight = 0;
		plat.VELOCITY = Vector2.zero;

		if(!GameControls.god.gameispaused && onscreen)
		{
			if(!isbutt) EatingPlayerBehaviour();
			else
			{
				scon.SetScaleTarget(0.75f,1,-1);
			}
		}


	}

	void LateUpdate ()
	{
		// The body leaves a quarter unit out along the facing and runs opposite to it.
		if(onscreen)
		tail.UpdateBody(plat.POSITION+scon.ROTATION*0.25f,-scon.ROTATION,scon.GetColor(0));

		// Checked after drawing, so being off screen stops the body and eating from the next frame
		// on.
		onscreen = CAM.ONSCREEN(plat.POSITION,Vector2.one*2);

	}

	void OnDeath ()
	{
		tail.Kill();
	}

	public void TurnIntoButt ()
	{
		isbutt = true;
	}

	void EatingPlayerBehaviour ()
	{
		if(doorstate == DoorState.idle && allowEntry && GameControls.OnPlayer(gameObject,asp:0.25f))
		{
			if(OnEnter != null) OnEnter();

			doorstate = DoorState.eating;
			scon.LoadAnimation("opening",false);
		}

		if(doorstate == DoorState.eating)
		{
			// Only the first eating frame finds game time running; it stops time, and later frames
			// pull the player in with unscaled time.
			if(Time.timeScale > 0.1f)
			{
				GameControls.StartCinematic();
				Time.timeScale = 0;
				sfx.DoorwayEnter();
			}
			else
			{
				EatPlayer();

				if(!GameControls.god.gameispaused && scon.ONLASTFRAME)
				{
					// Zero scale hides the swallowed player.
					player.transform.localScale = Vector2.zero;
					tail.Gulp();
					scon.LoadAnimation("idle",true);
					doorstate = DoorState.chilling;
				}
			}
		}

		if(doorstate == DoorState.chilling)
		{
			EatPlayer();
			walkthroughtimer += Time.unscaledDeltaTime;
			if(walkthroughtimer > 1f)  LoadLevel();
		}
	}

	void EatPlayer()
	{
		player.scon.SetSortingLayers(scon.SortingLayer-10,1);
		player.plat.circ.isTrigger = true;
		player.scon.SetScale(1,0.6f,-1);
		player.scon.SetScaleTarget(1,0.6f,-1);
		player.controllable = false;
		// The player is pulled toward a point 0.16 below the door's centre at a rate of 12 per
		// second of real time.
		Vector2 ppoz = (transform.position+new Vector3(0,-0.16f,0));
		player.transform.position = Vector3.Lerp(player.transform.position,ppoz,12*Time.unscaledDeltaTime);
	}

	void LoadLevel ()
	{
		if(OnLoadingNextLevel != null) OnLoadingNextLevel();
		int dif = CurrentLevelCounter.DIFFICULTY;
		if(startNewGame) GameControls.god.NewGame();
		else GameControls.god.LoadLevel(leveltoload);
		// Without resetDif the next level keeps this level's difficulty rather than its own.
		if(!resetDif) CurrentLevelCounter.DIFFICULTY = dif;
	}

	enum DoorState
	{
		idle,eating,chilling
	}
}
