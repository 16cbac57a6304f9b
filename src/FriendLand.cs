/*
 * Builds one of several side-scrolling levels by moving a cursor around a closed loop of unit
 * ground segments. It then places characters, doors and decoration according to levelType, and
 * runs small per-level behaviours each frame. Start looks up the LevelBuilder and DressingSpawner
 * before GenLevel, because every Line call and every LevelSpecifics spawn goes through them.
 * GenLevel drives Walk, Bump, Hill and Slope, which all lay their segments through Line; these
 * record the top-surface points that later placement reads (groundpositions, topofthehill). Update
 * steers the camera on the Down level, and on Intro and Meeting it loads the next scene once the
 * player passes the recorded slope position.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendLand : MonoBehaviour
{
    public enum LevelType
    {
        Cave,
        Robot,
        Down,
        Death,
        Intro,
        Meeting,
        Space,
        Skull
    }

    /// <summary>
    /// Selects the geometry branch in GenLevel, the spawns in LevelSpecifics, the music and
    /// achievement in Start, and the per-frame logic in Update.
    /// </summary>
    public LevelType levelType;

    public int LevelLength = 50;

    public GameObject sally;
    public GameObject sallyhurt;
    public GameObject sallyLittle;
    public GameObject death;

    /// <summary>
    /// Holds the midpoints of twinkled segments, raised one unit, in the order they were laid. Only
    /// top-surface walks add to it, so index 19 is the 20th segment of the first rightward walk.
    /// </summary>
    List<Vector2> groundpositions = new List<Vector2>();

    public float wonkiness;
    public float maxdist;

    LevelBuilder lb;
    DressingSpawner dress;
    /// <summary>
    /// Only Bump sets this, so on Intro levels, which skip the bump, it stays at (0,0).
    /// </summary>
    Vector2 topofthehill;
    Vector2 endofworld;
    Vector2 startpos;
    List<Vector2> overlayPoints = new List<Vector2>();

    GameObject starContainer;

    CameraBrain cambrain;

    DeadSallyDeath deathsally;

    bool hadhead;

    bool loadedDeadlands;
    /// <summary>
    /// LevelSpecifics copies this from GenLevel's local value, and only for Intro and Meeting;
    /// Update compares the player's x against it.
    /// </summary>
    Vector2 slopeposition;

    // Use this for initialization
    void Start ()
    {
        lb = FindObjectOfType<LevelBuilder>();
        dress = FindObjectOfType<DressingSpawner>();
        GenLevel();

        StemHandler.Nothing(-1);
        StemHandler.Ambience(true);
        StemHandler.AdjustToPlayer(false);

        // Down, Intro and Meeting share stem 2 and Robot uses stem 1; the other types get only the
        // ambience.
        if(levelType == LevelType.Down || levelType == LevelType.Intro || levelType == LevelType.Meeting)
        {
            StemHandler.Activate(2);
        }
        else if (levelType == LevelType.Robot)
        {
            StemHandler.Activate(1);
        }

        if(levelType == LevelType.Cave)
        {
            SteamHandler.SetAchievement("beat_cave");
        }
        if (levelType == LevelType.Robot)
        {
            SteamHandler.SetAchievement("beat_robot");
        }
        if (levelType == LevelType.Down)
        {
            SteamHandler.SetAchievement("beat_down");
        }
        if (levelType == LevelType.Space)
        {
            SteamHandler.SetAchievement("beat_death");
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The gun cooldown is reapplied every frame for as long as the player holds a gun in this
        // level.
        if(GameControls.player.HASGUN)
        {
            GameControls.player.gun.SetCooldown(0.5f);
        }

        if(levelType == LevelType.Down)
        {
            if(deathsally != null)
            {
                if (CAM.ONSCREEN(deathsally.transform.position))
                {
                    // Centres the camera halfway between the player and the death figure, raised 2
                    // units. For example, a figure at (10,0) and a player at (0,0) give (5,2).
                    Vector2 pos = deathsally.transform.position;
                    pos += GameControls.player.POSITION;
                    pos *= 0.5f;
                    pos += Vector2.up * 2;
                    // The camera brain is found on first use here and then kept in the field.
                    if (cambrain == null)
                    {
                        cambrain = FindObjectOfType<CameraBrain>();
                    }
                    cambrain.HighjackCamera(pos);
                }
                else
                {
                    if (PlayerControls.ShootOnDown())
                    {
                        SpeechSubjectBubble.SpeechBubbleType bubbletype = SpeechSubjectBubble.SpeechBubbleType.maybelove;

                        // The integer overload of Random.Range excludes its maximum, so randomtype
                        // is 0 or 1. Each press therefore shows a sad or a question bubble with
                        // equal odds.
                        int randomtype = Random.Range(0, 2);
                        if(randomtype == 0)
                        {
                            bubbletype = SpeechSubjectBubble.SpeechBubbleType.sad;
                        }
                        if (randomtype == 1)
                        {
                            bubbletype = SpeechSubjectBubble.SpeechBubbleType.question;
                        }

                        ParticleBank.SPAWN.SpeechBubble(GameControls.player.scon, bubbletype);
                        GameControls.player.sfx.PlayerTalk();
                    }
                }
            }
        }

        if(levelType == LevelType.Intro || levelType == LevelType.Meeting)
        {
            // && binds tighter than ||, so showcasing alone is enough to trigger the load.
            // Otherwise the load fires on the first frame the player's x passes slopeposition, and
            // loadedDeadlands keeps it from firing again.
            if(GameSettings.SHOWCASING || !loadedDeadlands && GameControls.player.POSITION.x > slopeposition.x)
            {
                loadedDeadlands = true;
                if (levelType == LevelType.Intro)
                {
                    CurrentLevelCounter.LoadSpecialLevel("MeetingSally");
                }
                else
                {
                    CurrentLevelCounter.LoadSpecialLevel("DeadLand");
                }
            }
        }
    }

    /// <summary>
    /// Places level-specific actors from the geometry GenLevel recorded. It runs at the end of
    /// GenLevel, so groundpositions, topofthehill and startpos are already filled. slopepos is the
    /// cursor after the slope, or after the long flat run on Intro.
    /// </summary>
    void LevelSpecifics(Vector2 slopepos)
    {
        if(levelType == LevelType.Cave)
        {
            dress.Spawn(sally, topofthehill, true);
            // For these layouts groundpositions[19] is (-11.5, 0). The twinkled walk starts at
            // (-31,-1), its 20th segment starts at (-12,-1), and Line adds half a step plus one
            // unit up.
            dress.SpawnEndDoor(groundpositions[19], "none", 0, 5);
            // startpos is (-1,-21), so this spawns at (-1, 0.5), just above the end of the top
            // walk.
            dress.SpawnButthole(startpos + Vector2.up * 21.5f, 0f, 5f);
        }
        if(levelType == LevelType.Robot)
        {
            dress.Spawn(sallyhurt, topofthehill, true);
            dress.SpawnEndDoor(groundpositions[19], "none", 0, 5);
            dress.SpawnButthole(startpos + Vector2.up * 21.5f, 0f, 5f);
        }
        if(levelType == LevelType.Down)
        {
            GameControls.DropPlayer(new Vector2(-14, 30f), true, false);
            CAM.SET(GameControls.player.POSITION + Vector2.up * 10);

            Vector2 headlandingposition = topofthehill + Vector2.right * 10;
            dress.Spawn(dress.gravestone, headlandingposition, true);
            // The added DeadSallyDeath component is kept so Update can check whether it still
            // exists and whether it is on screen.
            deathsally = dress.Spawn(death, headlandingposition + Vector2.one * 2, true).AddComponent<DeadSallyDeath>();

        }

        if (levelType == LevelType.Intro)
        {
            dress.Spawn(sallyLittle, new Vector2(-20, 10), true);
            GameControls.DropPlayer(new Vector2(-14, 30f), true, true);

            slopeposition = slopepos;

            Vector2 pos = topofthehill + Vector2.up * 3;
            int randomamountofballs = 25;
            // j runs from 4 to 14, putting eleven clusters at x = 24, 30, up to 84 on y = 0. The
            // pos set just above is overwritten on the first pass.
            for ( int j = 4; j < 15; j++)
            {

                pos = Vector2.right * 6 * j;
                // The integer Range(3, 6) gives 3 to 5 flower balls per cluster, scattered within
                // 2 units of a point 10 units up.
                randomamountofballs = Random.Range(3, 6);
                for (int i = 0; i < randomamountofballs; i++)
                {
                    dress.Spawn(dress.flowerball, pos + Random.insideUnitCircle * 2 + Vector2.up * 10, true);
                }
                Glyph g = DressingSpawner.PLEASE.Spawn(DressingSpawner.PLEASE.rune, pos + Random.insideUnitCircle + Vector2.up * Random.Range(4f, 9f), true).GetComponent<Glyph>();
                g.loot.staysInPlace = true;
            }
        }

        if (levelType == LevelType.Meeting)
        {
            dress.Spawn(sallyLittle, new Vector2(-20, 10), true);
            GameControls.MovePlayer(new Vector2(-14, 0));

            slopeposition = slopepos;
        }

        if (levelType == LevelType.Space)
        {
            GameControls.DropPlayer(new Vector2(-14, 30f), true, false);
            CAM.SET(GameControls.player.POSITION + Vector2.up * 10);

            Vector2 pos = topofthehill + Vector2.up * 3;
            int randomamountofballs = 666;

            dress.Spawn(dress.gravestone, topofthehill + Vector2.right * 10, true);

            // j runs from -8 to 11, spreading twenty clusters from x = -48 to x = 66. Each cluster
            // gets 3 to 8 flower balls with speeds drawn between 1 and 3.
            for (int j = -8; j < 12; j++)
            {
                pos = Vector2.right * 6 * j;
                randomamountofballs = Random.Range(3, 9);
                for (int i = 0; i < randomamountofballs; i++)
                {
                    GameObject b = dress.Spawn(dress.flowerball, pos + Random.insideUnitCircle * 2 + Vector2.up * 10, true);
                    FlowerBall fw = b.GetComponent<FlowerBall>();
                    fw.movementspeed = Random.Range(1f, 3f);
                }
            }
        }
    }

    /// <summary>
    /// Offsets the point by a random amount inside a circle of radius 0.2 times wonkiness; with
    /// wonkiness 0 the point is returned unchanged.
    /// </summary>
    Vector2 Wonky(float x, float y)
    {
        return new Vector2(x, y) + Random.insideUnitCircle* 0.2f *wonkiness;
    }

    /// <summary>
    /// Traces a closed outline clockwise with one cursor. It starts with 30 units left and 20 up as
    /// untwinkled walls, then lays the twinkled top surface, which ends with 20 more units right.
    /// It closes with 20 units down and a straight return to startpos. On Intro the top is one flat
    /// 85-unit run, so the cursor ends at (74,-21) and the return is 75 unit steps straight left.
    /// </summary>
    void GenLevel()
    {
        CameraBrain cam = FindObjectOfType<CameraBrain>();

        Vector2 ringone = new Vector2(-1, -1);
        ringone.y -= 20;
        startpos = ringone;

        Walk(ref ringone, 30, -1, 0, false);
        // The left camera border sits 10 units inside the far-left wall, at x = -21.
        cam.leftBorder = ringone.x + 10;

        Walk(ref ringone, 20, 0, 1, false);
        Walk(ref ringone, 30, 1, 0, true);
        if (levelType == LevelType.Intro)
        {
            Walk(ref ringone, 55, 1, 0, true);
        }
        else
        {
            Bump(ref ringone, 15, 8);
            Walk(ref ringone, 30, 1, 0, true);

            Slope(ref ringone, 20);
        }
        // This local copy hides the field of the same name; LevelSpecifics writes it into the
        // field for Intro and Meeting.
        Vector2 slopeposition = ringone;

        // The camera's right border is set at the end of the slope, so the last 20-unit run lies
        // beyond it.
        cam.rightBorder = ringone.x;

        Walk(ref ringone, 20, 1, 0, true);
        Walk(ref ringone, 20, 0, -1, false);

        Vector2 homedir = (startpos - ringone);
        Vector2 dir = homedir.normalized;

        // The loop compares an int with a float magnitude, so it runs ceil(magnitude) times. Each
        // pass lays one untwinkled unit segment along dir.
        for (int i = 0; i < homedir.magnitude; i++)
        {
            Line(ringone, dir, false);
            ringone += dir;
        }

        LevelSpecifics(slopeposition);
    }

    /// <summary>
    /// Creates a TriangulatorPoint child under a new "tripoints" object for every recorded overlay
    /// point, at twice its position. It then has the scene's CreateMesh build a mesh and sets its
    /// colour to a blend of the camera background and black.
    /// </summary>
    void Overlay()
    {
        GameObject parentbox = new GameObject("tripoints");
        parentbox.transform.parent = transform;

        foreach (Vector2 pt in overlayPoints)
        {
            GameObject point = new GameObject("tripoint");
            point.transform.parent = parentbox.transform;
            point.AddComponent<TriangulatorPoint>();
            point.transform.position = pt * 2;
        }


        CreateMesh cm = FindObjectOfType<CreateMesh>();
        cm.GenMesh();
        cm.color = COLBOT.BlendColors(Camera.main.backgroundColor, Color.black, 0.25f, 1f);
    }

    /// <summary>
    /// step is the offset from start to the segment's end, not an end point.
    /// </summary>
    void Line(Vector2 start, Vector2 step, bool twinkle = true)
    {
        lb.CreateGround(start + step, start, true);
        // The marker is the segment's midpoint raised one unit. For example, a start of (0,0) with
        // a step of (1,0) gives (0.5, 1).
        Vector2 twinklepos = start + (step * 0.5f) + new Vector2(0, 1);

        if (twinkle)
        {
            groundpositions.Add(twinklepos);
        }

        // This is overwritten on every call, so it ends up holding the last segment's marker.
        endofworld = twinklepos;
        if(twinkle)
        {
            if(starContainer == null)
            {
                starContainer = new GameObject("stars");
            }

            // Three independent 50% rolls give each twinkled segment 0 to 3 stars at differing
            // heights. All of them go under one "stars" object, created the first time one is
            // needed.
            if (Random.Range(0, 100) < 50)
            {
                GameObject star = dress.Spawn(dress.twinklestar, twinklepos + new Vector2(0, Random.Range(10f, 25f)), true);
                star.transform.parent = starContainer.transform;
            }

            if (Random.Range(0, 100) < 50)
            {
                GameObject star = dress.Spawn(dress.twinklestar, twinklepos + new Vector2(0, Random.Range(1f, 15f)), true);
                star.transform.parent = starContainer.transform;
            }
            if (Random.Range(0, 100) < 50)
            {
                GameObject star = dress.Spawn(dress.twinklestar, twinklepos + new Vector2(0, Random.Range(1f, 25f)), true);
                star.transform.parent = starContainer.transform;
            }
        }

        overlayPoints.Add(start + (step - start) * 0.5f);
    }

    /// <summary>
    /// Lays n unit segments along (x, y) on the grid with no jitter, advancing the caller's cursor
    /// after each one.
    /// </summary>
    void Walk(ref Vector2 start, int n, int x=1, int y=0, bool twinkle = true)
    {
        for (int i = 0; i < n; i++)
        {
            Vector2 end = new Vector2(x, y);
            Line(start, end, twinkle);
            start += end;
        }
    }

    /// <summary>
    /// Lays a hill of 2*height steps and then a flat run of width. Height 15 and width 8 give 30
    /// rising steps and 8 flat ones, and topofthehill lands 2.4 units back from the end of the
    /// plateau and 1 unit up.
    /// </summary>
    void Bump(ref Vector2 start, int height, int width)
    {
        Hill(ref start, height * 2);
        Walk(ref start, width, 1, 0, true);

        topofthehill = start + new Vector2(-width*0.3f, 1);
    }

    /// <summary>
    /// Each step is a unit vector at angle rads, with its vertical part scaled by 0.8. The angle
    /// climbs from 0 to π/4 at the midpoint and falls back, so the ground keeps rising and is
    /// steepest in the middle.
    /// </summary>
    void Hill(ref Vector2 start, int n)
    {
        float rads = 0;
        for (int i = 0; i < n; i++)
        {
            if (i < n * 0.5f)
            {
                rads = i * (Mathf.PI * 0.5f) / n;
            }
            else
            {
                rads = (n - i) * (Mathf.PI * 0.5f) / n;
            }

            Vector2 end = new Vector2(Mathf.Cos(rads), Mathf.Sin(rads) * 0.8f);
            Line(start, end);
            start += end;
        }
    }

    /// <summary>
    /// Mirrors Hill with the vertical part negated, so the ground keeps falling and is steepest at
    /// the midpoint.
    /// </summary>
    void Slope(ref Vector2 start, int n)
    {
        float rads = 0;
        for (int i = 0; i < n; i++)
        {
            if (i < n * 0.5f)
            {
                rads = i * (Mathf.PI * 0.5f) / n;
            }
            else
            {
                rads = (n - i) * (Mathf.PI * 0.5f) / n;
            }

            Vector2 end = new Vector2(Mathf.Cos(rads), -Mathf.Sin(rads) * 0.8f);
            Line(start, end);
            start += end;
        }
    }
}
