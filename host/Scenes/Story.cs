// The story scenes. "IntroDrop": IntroDropLevel's rooms with little Sally beside the player, who
// lies wrecked until she is happy; walking on leads to "Intro". FriendLand's ring of ground, a scene
// for each LevelType: "Intro" and "IntroSally" (Intro, with FriendLandIntro, the cutscene manager
// and its image, and the flower field), "MeetingSally" (Meeting, with FriendLandIntro), "DeadLand"
// (Death: an entry, Death's tree with the head at its foot, little Sally and SallyTreeMeetingBrain,
// which leads to the gun tutorial with a cutscene), "CaveSally" and "RobotSally" (Sally with her
// face and SallyMeetingBrain), "DownSally" (dead Sally held by Death), "SpaceSally" and "SkullSally"
// (an entry). "GunTutorial": SallyTutorialLevel's course; its exit "afterTutorial" starts the run.
// "Credits": CreditsMenu, with its lines and the CreditsText prefab it rolls up, and a tracer; then
// the menu. Each story level is the common level scene (Level, which holds the input prompt and
// SpeakingBrain's captions) with the level kit and the tutorial prompt. A host-side tracer writes
// what the story shows that is not text: the prompts, the speech bubbles, Sally's face and the
// player going down and getting up.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void RegisterStory()
    {
        Engine.RegisterScene("Credits", Credits);
        Engine.RegisterScene("IntroDrop", IntroDrop);
        Engine.RegisterScene("Intro", () => Friend(FriendLand.LevelType.Intro));
        Engine.RegisterScene("IntroSally", () => Friend(FriendLand.LevelType.Intro));
        Engine.RegisterScene("MeetingSally", () => Friend(FriendLand.LevelType.Meeting));
        Engine.RegisterScene("DeadLand", () => Friend(FriendLand.LevelType.Death));
        Engine.RegisterScene("CaveSally", () => Friend(FriendLand.LevelType.Cave));
        Engine.RegisterScene("RobotSally", () => Friend(FriendLand.LevelType.Robot));
        Engine.RegisterScene("DownSally", () => Friend(FriendLand.LevelType.Down));
        Engine.RegisterScene("SpaceSally", () => Friend(FriendLand.LevelType.Space));
        Engine.RegisterScene("SkullSally", () => Friend(FriendLand.LevelType.Skull));
        Engine.RegisterScene("GunTutorial", GunTutorial);
        Engine.RegisterScene("afterTutorial", LevelLoader);
    }

    // A story level: the common level scene holding the script, with the level kit (the generated
    // levels' whole kit when the script builds from chunks: FriendLand and the tutorial draw their
    // own ground, and a LevelChunks would set the camera's borders), the tutorial prompt, the
    // dressing the story asks for that the levels' dressing leaves out, and the story's tracer.
    static GameObject StoryLevel(Type script, bool chunks = false)
    {
        GameObject level;
        if (chunks)
        {
            level = GeneratedLevel(script);
        }
        else
        {
            level = Level(typeof(LevelBuilder), typeof(DressingSpawner), typeof(RoomDecorator), script);
            LevelKit(level);
            Obj("Tracer", null, typeof(MotionTracer));
        }
        DressingSpawner d = level.GetComponent<DressingSpawner>();
        d.twinklestar = Blank("twinklestar");
        d.gravestone = Blank("gravestone");
        d.sallyball = Blank("sallyball", typeof(CircleCollider2D), typeof(FlickeringColor), typeof(PhysicsObject));
        Prompts();
        Obj("StoryTracer", null, typeof(StoryTracer));
        return level;
    }

    static void IntroDrop()
    {
        StoryLevel(typeof(IntroDropLevel), true);
        // Little Sally waits beside where the player falls.
        UnityEngine.Object.Instantiate(SallyLittle(), new Vector3(14f, 1f, 0f), Quaternion.identity);
    }

    static void Friend(FriendLand.LevelType type)
    {
        GameObject level = StoryLevel(typeof(FriendLand));
        FriendLand land = level.GetComponent<FriendLand>();
        land.levelType = type;
        land.sally = SallyPrefab("sally");
        land.sallyhurt = SallyPrefab("sallyhurt");
        land.sallyLittle = SallyLittle();
        land.death = Blank("death");
        if (type == FriendLand.LevelType.Intro || type == FriendLand.LevelType.Meeting || type == FriendLand.LevelType.Death)
            level.AddComponent<FriendLandIntro>().carryPlayer = type == FriendLand.LevelType.Intro;
        if (type == FriendLand.LevelType.Intro)
        {
            Cutscene("Cutscene", false);
            Obj("IntroLevel", null, typeof(IntroLevel));
        }
        // Death's and Skull's land place no player: it comes in by an entry at the start.
        if (type == FriendLand.LevelType.Death || type == FriendLand.LevelType.Skull)
            Door(new Vector2(-1f, 0.5f), null);
        if (type == FriendLand.LevelType.Death)
        {
            // Death's tree on the hill, the head waiting at its foot, and little Sally by it.
            Obj("DeathTree", null, typeof(DeathTreeBase)).transform.position = new Vector3(60f, 7.6f, 0f);
            UnityEngine.Object.Instantiate(PreHead(1), new Vector3(60f, 9f, 0f), Quaternion.identity);
            UnityEngine.Object.Instantiate(SallyLittle(), new Vector3(50f, 12f, 0f), Quaternion.identity);
            level.AddComponent<SallyTreeMeetingBrain>().introPrefab = Cutscene("GunTutorialIntro", true);
        }
    }

    static void GunTutorial()
    {
        StoryLevel(typeof(SallyTutorialLevel));
    }

    // Little Sally, who swims after the player, through the ground.
    static GameObject SallyLittle()
    {
        GameObject s;
        if (Prefabs.TryGetValue("sallyLittle", out s)) return s;
        s = Prefab("sallyLittle", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(PhysicsObject), typeof(SallySmallBehaviour));
        s.GetComponent<Rigidbody2D>().gravityScale = 0f;
        s.GetComponent<CircleCollider2D>().radius = 0.5f;
        s.GetComponent<CircleCollider2D>().isTrigger = true;
        Obj("Sprite", s.transform, typeof(SpriteRenderer), typeof(SCON));
        return s;
    }

    // Sally met on the hill: her face (its sprite and colour a child) and her meeting brain.
    static GameObject SallyPrefab(string name)
    {
        GameObject s;
        if (Prefabs.TryGetValue(name, out s)) return s;
        s = Prefab(name);
        GameObject sprite = Obj("Sprite", s.transform, typeof(SpriteRenderer), typeof(SCON), typeof(FlickeringColor));
        sprite.GetComponent<SCON>().flicker = sprite.GetComponent<FlickeringColor>();
        sprite.GetComponent<FlickeringColor>().myColor = FlickeringColor.GameColors.FRIEND;
        s.AddComponent<WhaleFace>();
        s.AddComponent<SallyMeetingBrain>();
        return s;
    }

    // The cutscene manager with its image, in the scene or as a prefab.
    static GameObject Cutscene(string name, bool prefab)
    {
        GameObject c;
        if (prefab && Prefabs.TryGetValue(name, out c)) return c;
        c = prefab ? Prefab(name, typeof(CutSceneManager)) : Obj(name, null, typeof(CutSceneManager));
        Obj("Image", c.transform, typeof(SpriteRenderer), typeof(CutSceneImage));
        return c;
    }

    static void Credits()
    {
        Obj("GameSettings", null, typeof(GameSettings));
        DuskCamera();
        GameObject canvas = Obj("Canvas", null, typeof(RectTransform), typeof(Canvas));
        CreditsMenu cm = Obj("CreditsMenu", canvas.transform, typeof(CreditsMenu)).GetComponent<CreditsMenu>();
        // Titles are marked with #.
        cm.lines = new[] { "#credits", "#code", "the team", "#art", "the team", "#music", "the team", "#sound", "the team", "#thanks for playing" };
        GameObject line = Prefab("CreditsText", typeof(RectTransform), typeof(Text), typeof(ButtonWobble), typeof(CreditsText));
        line.GetComponent<RectTransform>().sizeDelta = new Vector2(800f, 48f);
        cm.creditsTextPrefab = line;
        Obj("CreditsTracer", null, typeof(CreditsTracer));
    }

    // Traces each credits line as it rolls off the top of the screen.
    class CreditsTracer : MonoBehaviour
    {
        readonly HashSet<CreditsText> gone = new HashSet<CreditsText>();

        void LateUpdate()
        {
            foreach (CreditsText l in FindObjectsOfType<CreditsText>())
                if (l.Ypos > Screen.height && gone.Add(l))
                    Engine.Trace("credits line rolls off the top: " + l.text.text);
        }
    }

    // SpeakingBrain on its canvas, with the caption prefab it instantiates.
    public static SpeakingBrain Speech()
    {
        GameObject pre;
        if (!Prefabs.TryGetValue("talk_pre", out pre))
        {
            pre = Prefab("talk_pre", typeof(RectTransform), typeof(Text), typeof(Shadow), typeof(SpeakingInstanceBrain));
            pre.layer = 5;
            pre.GetComponent<RectTransform>().sizeDelta = new Vector2(300f, 40f);
        }
        SpeakingBrain brain = Obj("SpeechCanvas", null, typeof(RectTransform), typeof(Canvas), typeof(SpeakingBrain)).GetComponent<SpeakingBrain>();
        brain.talk_pre = pre;
        return brain;
    }

    // The tutorial prompt, a logo whose letters are grouped by what they show (the input prompt
    // bubble is the level scene's).
    public static InputTutorialPrompt Prompts()
    {
        GameObject tutorial = Obj("TutorialPrompt", null, typeof(LogoContainer), typeof(InputTutorialPrompt));
        LogoContainer lc = tutorial.GetComponent<LogoContainer>();
        lc.makeSounds = false;
        lc.y = 0.8f;
        InputTutorialPrompt tut = tutorial.GetComponent<InputTutorialPrompt>();
        string[] groups = { "jump", "shoot", "reload", "movement", "misc" };
        for (int g = 0; g < groups.Length; g++)
        {
            List<LogoLetter> list = (List<LogoLetter>)typeof(InputTutorialPrompt).GetField(groups[g], BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tut);
            for (int k = 0; k < 2; k++)
            {
                GameObject l = Obj(groups[g] + k, tutorial.transform, typeof(SpriteRenderer), typeof(LogoLetter));
                l.transform.localPosition = new Vector3(g * 2f + k - 4f, 0f, 0f);
                list.Add(l.GetComponent<LogoLetter>());
            }
        }
        return tut;
    }

    // Traces, as they change: the tutorial prompt's lit group, the input prompt's button, each new
    // speech bubble, each Sally face and the player going down or getting up.
    class StoryTracer : MonoBehaviour
    {
        string tutorial, prompt, wrecked;
        Dictionary<WhaleFace, string> faces = new Dictionary<WhaleFace, string>();
        HashSet<int> bubbles = new HashSet<int>();

        void LateUpdate()
        {
            InputTutorialPrompt tut = FindObjectOfType<InputTutorialPrompt>();
            string t = "hidden";
            if (tut != null && tut.transform.localScale.x > 0.5f)
                foreach (LogoLetter l in tut.GetComponentsInChildren<LogoLetter>())
                    if (l.flicker.alpha >= 1f) t = l.name.TrimEnd('0', '1');
            Report("tutorial prompt", ref tutorial, t);

            InputPrompt ip = FindObjectOfType<InputPrompt>();
            if (ip != null)
                Report("input prompt", ref prompt, InputPrompt.SHOWING ? ip.GetComponentInChildren<SCON>().ANIMNAME ?? "none" : "hidden");

            foreach (SpeechSubjectBubble b in FindObjectsOfType<SpeechSubjectBubble>())
                if (bubbles.Add(b.GetInstanceID()))
                    Engine.Trace("bubble " + (b.subject != null ? Root(b.subject.transform).name : b.type.ToString())
                        + (b.speaker != null ? " from " + Root(b.speaker.transform).name : ""));

            foreach (WhaleFace f in FindObjectsOfType<WhaleFace>())
            {
                string was;
                faces.TryGetValue(f, out was);
                string now = f.GetComponentInChildren<SCON>().ANIMNAME;
                if (now != was) Engine.Trace("Sally's face " + now);
                faces[f] = now;
            }

            if (GameControls.player != null)
                Report("player", ref wrecked, GameControls.player.WRECKED ? "down" : "up");
        }

        static Transform Root(Transform t)
        {
            while (t.parent != null) t = t.parent;
            return t;
        }

        static void Report(string what, ref string was, string now)
        {
            if (now == was) return;
            was = now;
            Engine.Trace(what + " " + now);
        }
    }
}
