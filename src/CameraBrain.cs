/*
 * Moves the main camera toward a target point in LateUpdate, after other per-frame updates.
 * BoxFollow keeps the player inside a dead zone that grows with zoom, adds an offset toward the
 * level exit, and then clamps the target to the level bounds taken from LevelChunks or the border
 * fields. CenterOnLevel keeps a small vertical shift toward nearby room centres in curCenter, and
 * POSITION adds the two together. HighjackCamera briefly overrides all of this with a fixed point.
 */
using UnityEngine;
using System.Collections.Generic;

public class CameraBrain : MonoBehaviour {
	Vector2 POSITION{
		get{
			return targetpos + curCenter; }}

	LevelChunks lc;
	Player player;

	Vector2 targetpos;
	Vector2 center, curCenter;
	Vector2 highjackpos;
	float lostcontrol;
	float zoom, zoomtarget;
	public bool activated = true;
	public List<Vector2> roomCenters = new List<Vector2>();
	public float leftBorder;
	public bool cameraOffsetTowardsEnd = true;
	public Vector2 cameraOffset;
	public bool stopAtBorders = true;
	public float rightBorder = -1;

	public float ZOOMTARGET{
		get{
			return zoomtarget; }}

	void Start(){
		player = GameControls.player;
		SetZoom(15);
		if(player != null){
			if(player.HASHEAD && player.head.name == "seehead"){
				SetZoom(20);
			}
			// Without a player, targetpos stays at zero, and the snap below places the camera
			// there.
			targetpos = player.transform.position + Vector3.up * 10;
		}
		lc = FindObjectOfType<LevelChunks>();
		if(cameraOffsetTowardsEnd){
			CalculateCameraOffset();
		}
		if(activated){
			CAM.SET(targetpos);
		}
		// Passing false copies zoomtarget straight into zoom, so the first frame is already at 15
		// or 20 instead of easing up from 0.
		UpdateZoom(false);
	}

	void LateUpdate(){
		if(activated){
			if(lostcontrol <= 0){
				center = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f));
				if(!GameSettings.SETTINGS.simplecam){
					CenterOnLevel();
				}
				if(player != null && player.plat != null && player.plat.body != null && !player.life.DEAD){
					BoxFollow(player.POSITION);
				}
				UpdateZoom();
			}else{
				lostcontrol -= Time.deltaTime;
				targetpos = highjackpos;
			}
			CAM.LERP(POSITION, SceneTransition.GAMEVISIBLE ? 0.1f : 0.001f);
		}
	}

	public void HighjackCamera(Vector2 pos){
		// Each call restarts the 0.25 second hold, and LateUpdate pins the target to this point
		// until the hold runs out.
		lostcontrol = .25f;
		highjackpos = pos;
	}

	public void UpdateZoom(bool lerpZoom = true){
		if(lerpZoom){
			// With t = deltaTime * 2.5, each frame moves only a small share: at 60 fps t is about
			// 0.042, which SmoothStep turns into roughly 0.5% of the remaining gap.
			zoom = Mathf.SmoothStep(zoom, zoomtarget, Time.deltaTime * 2.5f);
		}else{
			zoom = zoomtarget;
		}
		CAM.SETZOOM(zoom, false);
	}

	public void SetZoom(float zoom){
		zoomtarget = zoom;
	}

	void CalculateCameraOffset(){
		WorldSnakeDoorway wsd = FindObjectOfType<WorldSnakeDoorway>();
		ButtHoleEntry bhe = FindObjectOfType<ButtHoleEntry>();
		if(bhe != null && wsd != null){
			Vector2 exit = wsd.transform.position;
			Vector2 entry = bhe.transform.position;
			// This is set only when both objects exist, and the result always has length 6;
			// otherwise the inspector value of cameraOffset stays.
			cameraOffset = (exit - entry).normalized * 6;
		}
	}

	void CenterOnLevel(){
		if(roomCenters.Count == 0)
			return;
		Vector2 targ = Vector2.zero;
		Vector2 p;
		float q = 0;
		for(int i = 0; i < roomCenters.Count; i++){
			//is this room near the camera's center?
			p = roomCenters[i];
			// Only rooms within 0.4 camera widths horizontally of the screen centre count;
			// vertical distance is ignored.
			if(Mathf.Abs(p.x - center.x) < CAM.WIDTH * 0.4f){
				targ += p;
				q++;
			}
		}

		if(q < 1)
			return;
		targ *= 1/q;
		// Rooms at y 10 and 14 average 12; with targetpos.y at 9, the gap of 3 is clamped to 2,
		// and t 0.1 moves curCenter.y about 2.8% of the way per frame.
		curCenter.y = Mathf.SmoothStep(curCenter.y, Mathf.Clamp(targ.y - targetpos.y, -2, 2), 0.1f);
	}

	/// <summary>
	/// make camera be moved so that target is within box
	/// </summary>
	void BoxFollow(Vector2 targ){
		// The dead-zone half-sizes grow linearly with zoom: at zoom 15 the player may drift 2
		// units sideways and 1.7 vertically before the camera follows, and at zoom 5 both are 0.
		float scl = 2*(zoom - 5)/(10);
		float scl2 = 1.7f*(zoom - 5)/(10);
		Vector2 _cameraOffset = cameraOffset;
		if(GameSettings.SETTINGS.simplecam){
			_cameraOffset = Vector2.zero;
		}
		targ = targ + _cameraOffset * (zoom - 5) / 10;
		Vector2 differ = targ - center + curCenter;
		if(Mathf.Abs(differ.y) >= scl2){
			// This puts the target on the box edge: with the player at x 10, the screen centre at
			// x 7 and a box of 2, targetpos.x becomes 8.
			targetpos.y = targ.y - scl2 * Mathf.Sign(differ.y);
		}
		if(Mathf.Abs(differ.x) >= scl){
			targetpos.x = targ.x - scl * Mathf.Sign(differ.x);
		}

		if(stopAtBorders){
			float levelSize = 1;
			if(lc != null){
				levelSize = lc.LevelWidth * LevelChunks.CELL;
			}else if(rightBorder > leftBorder){
				levelSize = rightBorder - leftBorder;
			}
			Vector2 b = new Vector2(Mathf.Min(CAM.WIDTH - 6, levelSize * 0.5f), Mathf.Min(CAM.HEIGHT - 6, levelSize * 0.5f));
			if(lc != null){
				// A level less than two units wider than the camera is centred instead of clamped.
				if(levelSize < CAM.WIDTH + 2){
					targetpos.x = lc.LevelLeft * LevelChunks.CELL + levelSize * 0.5f;//the center is here
				}else if(targetpos.x < lc.LevelLeft * LevelChunks.CELL + b.x){
					targetpos.x = lc.LevelLeft * LevelChunks.CELL + b.x;
				}else if(targetpos.x > lc.LevelRight * LevelChunks.CELL - b.x){
					targetpos.x = lc.LevelRight * LevelChunks.CELL - b.x;
				}
				if(lc.LevelHeight * LevelChunks.CELL < CAM.HEIGHT + 2){
					targetpos.y = lc.LevelFloor * LevelChunks.CELL + lc.LevelHeight * LevelChunks.CELL * 0.5f;//the center is here
					curCenter.y = 0;
				}else if(targetpos.y < lc.LevelFloor * LevelChunks.CELL + b.y){
					targetpos.y = lc.LevelFloor * LevelChunks.CELL + b.y;
				}else if(targetpos.y > lc.LevelCeiling * LevelChunks.CELL - b.y){
					targetpos.y = lc.LevelCeiling * LevelChunks.CELL - b.y;
				}
			}else{
				// Without LevelChunks there are only horizontal limits, and only when rightBorder
				// exceeds leftBorder; the defaults of -1 and 0 leave them off.
				if(rightBorder > leftBorder){
					if(levelSize < CAM.WIDTH + 2){
						targetpos.x = leftBorder + levelSize * 0.5f;//the center is here
					}else if(targetpos.x < leftBorder + b.x){

						targetpos.x = leftBorder + b.x;
					}else if(targetpos.x > rightBorder - b.x){
						targetpos.x = rightBorder - b.x;
					}
				}
			}
		}
	}

	public void SetTarget(Vector2 pos){
		// BoxFollow and the border clamp can still move this on the next LateUpdate.
		targetpos = pos;
	}
}
