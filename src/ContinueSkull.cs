/*
 * Runs the continue prompt's skull, which either counts down to death or gets barred so play
 * continues. Awake adds the helper components and a child "bar" object, and Start configures the
 * skull and bar sprites from the SCONs it finds on them. While nothing is decided, Update shakes
 * both sprites and asks the score menu to pay a rune each time the timer runs out. CountUp pushes
 * the counter toward 4 and bursts the skull when it gets there, and Bar marks a continue instead.
 * DIE and CONTINUE turn true only after switchDelay has passed 1, which gives each outcome time to
 * play its animation.
 */
using UnityEngine;

public class ContinueSkull: MonoBehaviour {
    SCON bar;
    SCON scon;
    GameObject barob;
    RanDir brd;
    RanDir rd;
    Vector2 startpos;
    SoundEffectsBank sfx;

    float timer;
    float switchDelay;
    int counter = 0;
    bool burst;
    bool barred;
    ScoreMenu scoremenu;

    /// <summary>
    /// switchDelay grows only while the burst animation sits on its last frame, so DIE waits for
    /// the burst to finish and then about one more second.
    /// </summary>
    public bool DIE { get { return burst && switchDelay > 1; } }
    /// <summary>
    /// The first Bar call sets switchDelay to -1, so CONTINUE turns true about two seconds after
    /// that call, at the moment the shrink in Update reaches zero.
    /// </summary>
    public bool CONTINUE { get { return barred && switchDelay > 1; } }
    public bool DECIDED { get { return burst || barred; } }

    void Awake() {
        gameObject.AddComponent<AnimationBrain>();
        gameObject.AddComponent<FlickeringColor>();

        barob = new GameObject("bar");
        barob.transform.SetParent(transform, false);
        barob.AddComponent<AnimationBrain>();
        barob.AddComponent<FlickeringColor>();

        sfx = gameObject.AddComponent<SoundEffectsBank>();
    }

    void Start() {
        scoremenu = FindObjectOfType<ScoreMenu>();

        scon = GetComponentInChildren<SCON>();
        scon.SetupScon("continueskull", scon.SortingLayer, -10000);
        scon.SetSortingLayers(10000, 1);
        scon.AddAnimation("burst", 0, 14, false);
        scon.AddAnimation("idle", 20, 6, true);
        scon.flicker = GetComponent<FlickeringColor>();
        scon.flicker.myColor = FlickeringColor.GameColors.FRIEND;
        scon.flicker.coloredalways = true;

        bar = barob.GetComponentInChildren<SCON>();
        // The bar is sorted one layer above the skull so it draws on top, and it starts at zero
        // scale; once barred, Update sets its scale every frame.
        bar.SetupScon("continueskull", scon.SortingLayer + 1, 1);
        bar.AddAnimation("idle", 14, 6, true);
        bar.SetScaleFully(0, 0);
        bar.flicker = barob.GetComponent<FlickeringColor>();
        bar.flicker.myColor = FlickeringColor.GameColors.ENEMY;
        bar.flicker.coloredalways = true;

        brd = gameObject.AddComponent<RanDir>();
        rd = gameObject.AddComponent<RanDir>();
        // This gives a 2 second grace period before the first PayRune request. Later requests come
        // every 0.75 s, and CountUp and PayRune push the next one back to 1 s.
        timer = 2;
        startpos = transform.position;
    }

    void Update() {
        timer -= Time.deltaTime;
        if (burst) {
            scon.LoadAnimation("burst");
            scon.LOOPING = false;
            if (scon.ONLASTFRAME) {
                scon.SetScaleFully(0, 0);
                switchDelay += Time.deltaTime;
            }
        } else {
            // The shake grows with counter: at counter 0 the skull stays on startpos, and at
            // counter 4 it moves up to rd.Dir(2) * 0.2 away from it.
            transform.position = startpos + rd.Dir(2) * 0.05f * counter;
            barob.transform.localPosition = brd.Dir(2) * 0.1f;
            scon.SetRotationTarget(rd.DIR + Vector2.up * 5, 0.2f);
            bar.SetRotationTarget(brd.DIR + Vector2.up * 5, 0.2f);

            if (barred) {
                switchDelay += Time.deltaTime;
                // For example, switchDelay -1 gives scal 1 (clamped), 0.5 gives bar 0.5 and skull
                // 0.25, and 1 or more gives 0. The skull shrinks faster because it uses scal
                // squared.
                float scal = Mathf.Clamp01(1 - switchDelay);
                bar.SetScaleFully(scal, scal);
                scon.SetScaleFully(scal * scal, scal * scal);
            } else {
                // This runs only while neither Bar nor a full count has happened; a burst skips
                // this branch entirely.
                if (timer < 0) {
                    scoremenu.PayRune();
                    timer = 0.75f;
                }
            }
        }
    }

    public void Bar() {
        if (!barred) {
            // Only the first Bar resets the delay, so later Bar calls replay the effects without
            // restarting the fade.
            switchDelay = -1;
        }
        bar.SetScale(1.25f, 1.25f);
        barred = true;

        sfx.ContinueSkullRetry();
        for (int i = 0; i < 4; i++) {
            DPrtcls.Spawn(DPrtcls.Type.sweat, transform.position, bar.GetColor(), Random.insideUnitCircle);
            DPrtcls.Spawn(DPrtcls.Type.blood, transform.position, bar, Random.insideUnitCircle);
            DPrtcls.Spawn(DPrtcls.Type.smallexplosion, transform.position, bar);
        }
        DPrtcls.Spawn(DPrtcls.Type.bigexplosion, transform.position, bar);
    }

    public void CountUp(int steps = 1) {
        // counter is clamped to MAX. Reaching MAX sets burst, which switches Update into the burst
        // branch.
        int MAX = 4;
        counter += steps;
        if (counter > MAX) {
            counter = MAX;
        }
        timer = 1;

        for (int i = 0; i < 4; i++) {
            DPrtcls.Spawn(DPrtcls.Type.sweat, transform.position, scon.GetColor(), Random.insideUnitCircle);
            DPrtcls.Spawn(DPrtcls.Type.blood, transform.position, scon, Random.insideUnitCircle);
            DPrtcls.Spawn(DPrtcls.Type.smallexplosion, transform.position, scon);
        }
        DPrtcls.Spawn(DPrtcls.Type.bigexplosion, transform.position, scon);
        for (int i = 0; i < counter; i++) {
            // part is 4π/4 = π, so the halved angle steps by a quarter turn. i=0 gives (0,1), i=1
            // gives (1,0), i=2 gives (0,-1) and i=3 gives (-1,0), so one blob is fired per count.
            float part = Mathf.PI * 4 / MAX;
            Vector2 tar = Vector2.zero;
            float ang = i * part;
            tar += new Vector2(Mathf.Sin(ang * 0.5f), Mathf.Cos(ang * 0.5f));
            DPrtcls.Spawn(DPrtcls.Type.blobsweat, transform.position, scon.GetColor(), tar);
        }
        scon.SetScale(scon.Scale.x * 1.25f, scon.scale.y * 1.25f);

        // The drift speed of both RanDir helpers grows by 4 per count.
        rd.SetSpeed(counter * 4);
        brd.SetSpeed(counter * 4);

        if (counter >= MAX) {
            sfx.ContinueSkullDead();
            burst = true;
        }
        // The count sound gets counter * 0.4, which is 0.4 at the first count and 1.6 at the
        // fourth.
        sfx.ContinueSkullCount(counter * 0.4f);
    }

    public void PayRune() {
        sfx.ContinueSkullPay();
        // Paying resets the timer to 1 s and shrinks the skull to 0.8 of its current scale, partly
        // undoing CountUp's 1.25 growth.
        timer = 1;
        scon.SetScale(scon.Scale.x * 0.8f, scon.Scale.y * 0.8f);
        for (int i = 0; i < 4; i++) {
            DPrtcls.Spawn(DPrtcls.Type.sweat, transform.position, scon.GetColor(), Random.insideUnitCircle);
            DPrtcls.Spawn(DPrtcls.Type.blood, transform.position, scon, Random.insideUnitCircle);
            DPrtcls.Spawn(DPrtcls.Type.smallexplosion, transform.position, scon);
        }
        DPrtcls.Spawn(DPrtcls.Type.bigexplosion, transform.position, scon);

        CAM.SHAKE(1);
    }
}
