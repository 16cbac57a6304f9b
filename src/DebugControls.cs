/*
 * Debug hotkeys. In the editor, holding Tab and pressing L toggles GameControls.god.debugging and
 * marks the session as cheated. While GameControls.DEBUGGING is true, single keys add a kill, move
 * to a doorway, hurt the player, spawn drops or gear, restart, wipe the save, zoom the camera or
 * toggle god mode.
 */
using UnityEngine;

public class DebugControls : MonoBehaviour {
	public GameObject smallSallyPrefab;
	CameraBrain cam;
	public static bool controllingSally;
	public static bool buddhaMode, debugGodMode;
	DieOffscreen dos;
	bool cheated;
	/// <summary>
	/// The first instance to run Start becomes inst; later ones destroy only this component, not
	/// their GameObject.
	/// </summary>
	private static DebugControls inst = null;
	/// <summary>
	/// False until an instance has started; then true once Tab+L has been used, and never reset.
	/// </summary>
	public static bool CHEATING{
		get
		{
			if(inst == null)return false;
			return inst.cheated;
		}
	}

	void Start()
	{
		if(inst == null)
		{
			inst = this;
		}
		else
		{
			Destroy(this);
		}
		cam = FindObjectOfType<CameraBrain>();
	}
	void Update()
	{
		// Tab must be held (GetKey) while L is freshly pressed (GetKeyDown).
		if(Application.isEditor && Input.GetKey(KeyCode.Tab) && Input.GetKeyDown(KeyCode.L))
		{
			GameControls.god.debugging = !GameControls.god.debugging;
			cheated = true;
		}
		if(GameControls.DEBUGGING)
		{
			if(Input.GetKeyDown(KeyCode.N))
			{
				StateSaver.AddKill(null, 1, true);
			}
			if(Input.GetKeyDown(KeyCode.E))
			{
				SkipLevel();
			}
			if(Input.GetKeyDown(KeyCode.K))
			{
				GameControls.player.Hurt(Vector2.right);
			}
			if(Input.GetKeyDown(KeyCode.B))
			{
				SpawnGoodies();
			}
			if(Input.GetKeyDown(KeyCode.R))
			{
				GameControls.god.RestartLevel();
			}
			if(Input.GetKeyDown(KeyCode.O))
			{
				Player p = GameControls.player;
				if(p.HASHEAD)
				{
					PlayerHead hd = p.head;
					p.LoseHead();
					Destroy(hd.gameObject);
				}
				if(p.HASGUN)
				{
					Gun go = p.gun;
					p.LoseGun();
					Destroy(go.gameObject);
				}
				if(p.HASBACKPACK)
				{
					Backpack ba = p.backpack;
					p.LoseBackpack();
					Destroy(ba.gameObject);
				}
				// Old gear is destroyed first, then one random backpack, gun and head are spawned
				// at the player's position with pickupCD stopped.
				PlayerItemSpawner.Spawn(GameControls.player.POSITION, PlayerItemSpawner.RandomBackpack()).GetComponent<CarryItem>().pickupCD.Stop();
				PlayerItemSpawner.Spawn(GameControls.player.POSITION, PlayerItemSpawner.RandomGun()).GetComponent<CarryItem>().pickupCD.Stop();
				PlayerItemSpawner.Spawn(GameControls.player.POSITION, PlayerItemSpawner.RandomHead()).GetComponent<CarryItem>().pickupCD.Stop();
				
			}
			if(Input.GetKeyDown(KeyCode.P))
			{
				// Rows are stacked 1 unit apart: backpacks at +2, guns at +1, heads at the
				// player's position.
				PlayerItemSpawner.AllBackpacks(GameControls.player.POSITION + Vector2.up * 2f);
				PlayerItemSpawner.AllGuns(GameControls.player.POSITION + Vector2.up * 1f);
				PlayerItemSpawner.AllHeads(GameControls.player.POSITION);
			}
			if(Input.GetKeyDown(KeyCode.Q))
			{
				// Int Random.Range excludes its max, so the +1 lets any value from add to xface
				// inclusive be cast back to the enum.
				ParticleBank.SPAWN.SpeechBubble(GameControls.player.scon, (SpeechSubjectBubble.SpeechBubbleType)Random.Range((int)SpeechSubjectBubble.SpeechBubbleType.add, (int)SpeechSubjectBubble.SpeechBubbleType.xface + 1));
			}
			// Held keys change the zoom target by 4 per second, about 0.067 per frame at 60 fps.
			if(Input.GetKey(KeyCode.Alpha1))
			{
				cam.SetZoom(cam.ZOOMTARGET + Time.deltaTime * 4f);
			}
			if(Input.GetKey(KeyCode.Alpha2))
			{
				cam.SetZoom(cam.ZOOMTARGET - Time.deltaTime * 4f);
			}
			if(Input.GetKeyDown(KeyCode.Alpha9))
			{
				StateSaver.WipeGame();
				GameControls.god.LoadLevel("LevelLoader");
			}
			if(Input.GetKeyDown(KeyCode.J))
			{
				GameControls.godmode = !GameControls.godmode;
				// debugGodMode copies the toggled value into a static that can be read without
				// GameControls.
				debugGodMode = GameControls.godmode;
			}
		}
	}
	void SpawnGoodies()
	{
		// Drops spawn within 0.05 units of the player: a heart only if a head is carried, ammo
		// only with a gun, and a rune every time.
		Vector2 pl = GameControls.player.POSITION + Random.insideUnitCircle * 0.05f;
		DressingSpawner spawner = FindObjectOfType<DressingSpawner>();
		if(GameControls.player.HASHEAD)
		{
			DressingSpawner.Heart(pl);
		}
		if(GameControls.player.HASGUN)
		{
			DressingSpawner.Ammo(pl, 1);
		}
		spawner.Spawn(spawner.rune, pl, true);
	}
	void HurtPlayer()
	{
		if(GameControls.player != null)
		{
			GameControls.player.Hurt(Vector2.right);
		}
		else
		{
			print("no player in scene");
		}
	}
	void SkipLevel()
	{
		// Each doorway with allowEntry moves the player in turn, so the last match in array order
		// wins.
		WorldSnakeDoorway[] doo = FindObjectsOfType<WorldSnakeDoorway>();
		for(int i = 0 ; i < doo.Length; i++)
		{
			if(doo[i].allowEntry)
			{
				GameControls.player.POSITION = doo[i].transform.position;
			}
		}
		print("no doorway found.");
	}
}
