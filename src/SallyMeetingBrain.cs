/*
 * Runs Sally's meeting with the player. Each frame Update measures the player's distance from
 * Sally's starting point. Within 11 units it runs WithPlayer and Hugging and takes the camera
 * over; beyond that it hands the camera back. PlayerEmoting turns shoot presses into player speech
 * bubbles, and in range it also makes Sally change face and talk, using the countdown that
 * TalkAfter sets and WithPlayer runs. Shared flags make the meeting reaction happen once and limit
 * the heart and ammo upgrades to one success each.
 */
using UnityEngine;
using Rewired;

public class SallyMeetingBrain : MonoBehaviour {

    FriendLand levelscript;
    CameraBrain cam;
    WhaleFace face;
    /// <summary>
    /// Captured once in Start; range, the hug line and heart spawns are all measured from it, so
    /// moving Sally afterwards does not move them.
    /// </summary>
    Vector2 pos;
    float talktimer;
    float talkdelay;
    bool talking;
    bool reacted;
    /// <summary>
    /// hugged re-arms each time the player steps back; washugged stays true after the first hug,
    /// picks the love bubble and blocks a second ammo raise.
    /// </summary>
    bool hugged;
    bool washugged;
    float bstimer;
    Vector2 campos;
    DressingSpawner dress;
    /// <summary>
    /// Counts in-range presses that made a bubble; health is tried only when it equals exactly 3,
    /// so a failed raise is never retried.
    /// </summary>
    int talkCounter;

    bool gotheart;
    bool gotammo;
    float zoomlevel = 15f;

    void Start() {
	levelscript = FindObjectOfType<FriendLand>();
	dress = FindObjectOfType<DressingSpawner>();
	face = GetComponentInParent<WhaleFace>();
	pos = transform.position;
	talktimer = 2f;
	face.RandomEmotion();
	cam = FindObjectOfType<CameraBrain>();
    }

    void Update() {
	Vector2 ppos = GameControls.player.POSITION;
	float dst = (ppos - pos).magnitude;
	bool inrange = dst < 11f;

	if (inrange) {
	    WithPlayer();
	    Hugging();
	    CAM.LERP(GameControls.player.POSITION + Vector2.up * 5f, 0.1f);
	    CAM.SETZOOM(20f,false);
	    // CameraBrain stays off while in range, and the lerp and zoom calls run every frame
	    // instead; leaving range re-enables it at zoom 12.
	    cam.enabled = false;
	} else {
	    cam.enabled = true;
	    CAM.SETZOOM(12f,false);
	}

        PlayerEmoting(inrange);
    }

    void PlayerEmoting(bool inRange) {
        if (PlayerControls.ShootOnDown()) {
            bool talk = true;
            SpeechSubjectBubble.SpeechBubbleType typeofspeak = SpeechSubjectBubble.SpeechBubbleType.maybelove;

            // Carrying a gun or backpack makes the press drop it without a bubble, but Sally still
            // changes face and talks below.
            if (inRange) {
                if (GameControls.player.HASGUN) {
                    GameControls.player.gun.item.Drop();
                    talk = false;
                } else if (GameControls.player.HASBACKPACK) {
                    GameControls.player.backpack.item.Drop();
                    talk = false;
                } else {
                    // Integer Random.Range excludes its upper bound, so t is 0, 1 or 2 and one
                    // bubble is always picked.
                    int t = Random.Range(0, 3);
                    if (t == 0) typeofspeak = SpeechSubjectBubble.SpeechBubbleType.love;
                    if (t == 1) typeofspeak = SpeechSubjectBubble.SpeechBubbleType.happy;
                    if (t == 2) typeofspeak = SpeechSubjectBubble.SpeechBubbleType.question;

                    talkCounter++;
                    if (talkCounter == 3) {
                        RaiseHealth();
                    }
                }

                face.RandomEmotion();

                if (levelscript.levelType == FriendLand.LevelType.Robot) {
                    int r = Random.Range(0, 4);
                    if (r == 0) face.emotions = WhaleFace.SallyEmotions.tiredNeutral;
                    if (r == 1) face.emotions = WhaleFace.SallyEmotions.tiredSurprised;
                    if (r == 2) face.emotions = WhaleFace.SallyEmotions.tiredSad;
                    if (r == 3) face.emotions = WhaleFace.SallyEmotions.EMOTION_LIMIT;
                }
                face.LoadEmotion();
                TalkAfter(0.5f);

            } else if (reacted) {
                if (washugged) {
                    typeofspeak = SpeechSubjectBubble.SpeechBubbleType.love;
                } else {
                    typeofspeak = SpeechSubjectBubble.SpeechBubbleType.happy;
                }
            } else {
                typeofspeak = SpeechSubjectBubble.SpeechBubbleType.maybelove;
            }




            if (talk) {
                ParticleBank.SPAWN.SpeechBubble(GameControls.player.scon, typeofspeak);
                GameControls.player.sfx.PlayerTalk();
            }
        }
    }

    void RaiseHealth() {
        // A shit head gets nothing and gotheart stays false; with no head nothing happens.
        if (!gotheart && GameControls.player.HASHEAD) {
            if (GameControls.player.head.mType == PlayerHead.HeadType.shit) return;

	    // MAXHEALTH + 1 goes to SetHealth, the HUD is rebuilt for it, then Heal(999) fills the
	    // head.
	    GameControls.player.head.life.SetHealth(Mathf.CeilToInt(GameControls.player.head.life.MAXHEALTH + 1));
	    GameControls.player.head.hud.ResetHUD();
	    GameControls.player.head.life.Heal(999);

	    GameControls.player.sfx.UpgradedHealth();

	    gotheart = true;
	}
    }

    void RaiseAmmo() {
        if (!gotammo && GameControls.player.HASGUN) {
            // Ammo becomes 1.5 times MAXAMMO rounded up; for example 7 becomes 11.
            GameControls.player.gun.SetAmmo(Mathf.CeilToInt(GameControls.player.gun.MAXAMMO * 1.5f));
            GameControls.player.gun.hud.ResetHUD();
            GameControls.player.sfx.UpgradedAmmo();

            gotammo = true;
        }
    }

    void WithPlayer() {

	// The first frame in range sets the meeting face and talks after one second; Cave levels also
	// rewind the music and turn on stem 1.
	if (!reacted) {
	    reacted = true;
	    face.emotions = MeetReaction();
	    face.LoadEmotion();
	    TalkAfter(1f);

        if(levelscript.levelType == FriendLand.LevelType.Cave) {
            StemHandler.RewindMusic();
            StemHandler.Activate(1);
        }
    }

        CheckIfBall();

        // talking timer
        if (talking) {
	    if (talkdelay >= 0f) {
	        talkdelay -= Time.deltaTime;
	        if (talkdelay < 0f) {
		    face.Talk();
	        }
	    } else {
	        talktimer -= Time.deltaTime;
	        if (talktimer < 0f) {
		    face.StopTalking();
		    talking = false;
	        }
	    }
        }
    }

    void SpawnBall() {
        Player player = GameControls.player;
        Backpack b = player.backpack;

        // b is kept so its position and object remain usable after the backpack is taken from the
        // player.
        player.LoseBackpack();

        GameObject sb = dress.Spawn(dress.sallyball, b.transform.position);
        for (int i = 0; i < 4; i++) {
            DPrtcls.Spawn(DPrtcls.Type.blood, b.transform.position, sb.GetComponent<FlickeringColor>().GenColor(0), Random.insideUnitCircle);
            DPrtcls.Spawn(DPrtcls.Type.bigblood, b.transform.position, sb.GetComponent<FlickeringColor>().GenColor(0), Random.insideUnitCircle);
        }
        Destroy(b.gameObject);
    }

    void CheckIfBall() {
        Player player = GameControls.player;
        if (player.HASBACKPACK && player.backpack.mType == Backpack.Type.ball) {
            GameControls.ShowInputPromptReload(player.POSITION);

            if (PlayerControls.allowInput && PlayerControls.ReloadOnDown()) {
                SpawnBall();
            }
        }
    }

    public void TalkAfter(float delay) {
	talkdelay = delay;
	// A negative delay starts talking at once and skips the delay countdown.
	if (talkdelay < 0f) {
	    face.Talk();
	}
	talktimer = Random.Range(1f, 2.5f);
	talking = true;
    }

    void Hugging() {
	Vector2 ppos = GameControls.player.POSITION;

	// hugging
	if (ppos.x > pos.x - 2f) {
	    // A hug fires when the player passes 0.25 units right of Sally, and re-arms only after
	    // they return to 2 units left of her.
	    if (!hugged && ppos.x > pos.x + 0.25f) {
	        ParticleBank.SPAWN.SpeechBubbleIndependent(pos, face.flicker.COLOR, -1, SpeechSubjectBubble.SpeechBubbleType.love);
	        int heal = 0;
	        // One heart spawns per missing health point; for example, 5 max with 2 health gives 3
	        // hearts.
	        if (GameControls.player.HASHEAD) heal = GameControls.player.head.life.MAXHEALTH - GameControls.player.head.life.health;
	        else heal = 0;
	        for (int i = 0; i < heal; i++) {
		    GameObject heart = dress.Spawn(dress.heart, pos + new Vector2(-1.4f, 1.6f));
		    heart.GetComponent<Loot>().staysInPlace = true;
	        }

	        // Ammo is raised only on the first hug, and only when no health was missing.
	        if (heal <= 0 && !washugged)
		    RaiseAmmo();

	        hugged = true;
	        washugged = true;

	        face.emotions = HugReaction();
	        face.LoadEmotion();
	        TalkAfter(0.5f);
	    }
	} else {
	    hugged = false;
	}

    }

    WhaleFace.SallyEmotions MeetReaction() {
	int r = 0;
    // Each level type draws an index that matches one return; other level types fall back to a
    // random face.
    if(levelscript.levelType == FriendLand.LevelType.Cave) {
	    r = Random.Range(0, 3);
	    if (r == 0) return WhaleFace.SallyEmotions.surprised;
	    if (r == 1) return WhaleFace.SallyEmotions.idle;
	    if (r == 2) return WhaleFace.SallyEmotions.lipBiting;
    }
    else
    if (levelscript.levelType == FriendLand.LevelType.Robot) {
	    r = Random.Range(0, 3);
	    if (r == 0) return WhaleFace.SallyEmotions.tiredSad;
	    if (r == 1) return WhaleFace.SallyEmotions.tiredNeutral;
	    if (r == 2) return WhaleFace.SallyEmotions.tiredSurprised;
    }

	face.RandomEmotion();
	return face.emotions;
    }

    WhaleFace.SallyEmotions HugReaction() {
	int r = 0;
    if (levelscript.levelType == FriendLand.LevelType.Cave) {
	    r = Random.Range(0, 4);
	    if (r == 0) return WhaleFace.SallyEmotions.idle;
	    if (r == 1) return WhaleFace.SallyEmotions.surprised;
	    if (r == 2) return WhaleFace.SallyEmotions.happySurprised;
	    if (r == 3) return WhaleFace.SallyEmotions.happy;
    }
    else
    if (levelscript.levelType == FriendLand.LevelType.Robot) {
	    r = Random.Range(0, 3);
	    if (r == 0) return WhaleFace.SallyEmotions.tiredNeutral;
	    if (r == 1) return WhaleFace.SallyEmotions.EMOTION_LIMIT;
	    if (r == 2) return WhaleFace.SallyEmotions.tiredSurprised;
    }

	face.RandomEmotion();
	return face.emotions;
    }
}
