using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a sprite's SpriteRenderer: its scale eases back after SetScale toward the one SetScaleFully
/// set (1 at first), its turn eases toward the SetRotationTarget, its animation steps through the
/// sheet's frames that AddAnimation named, and its colour is taken from flicker each frame when it
/// has one.
/// </summary>
public class SCON : MonoBehaviour
{
    public FlickeringColor flicker;

    SpriteRenderer ren;
    public Vector2 scale = Vector2.one;
    public Vector2 scalebase = Vector2.one;
    Vector2 scaleTarget = Vector2.one;
    float scaleSpeed = -1f;
    string sheet;
    Dictionary<string, Animation> animations = new Dictionary<string, Animation>();
    Animation anim;
    public Animator ANIM = new Animator();
    float frame;
    Vector2 rotation = Vector2.up;
    Vector2 rotationTarget = Vector2.up;
    float rotationSpeed;
    bool unscaledTime;
    bool whenPaused;

    /// <summary>
    /// The name of the animation playing.
    /// </summary>
    public string ANIMNAME
    {
        get { return anim == null ? null : anim.name; }
    }

    /// <summary>
    /// One animation: count frames of the sheet from start; looped turns true once it has played
    /// through.
    /// </summary>
    public class Animation
    {
        public string name;
        public int start, count;
        public bool shouldloop, looped;
    }

    public class Animator
    {
        public Animation curanim;
    }

    /// <summary>
    /// Whether the animation playing starts again after its last frame.
    /// </summary>
    public bool LOOPING
    {
        get { return anim == null || anim.shouldloop; }
        set { if (anim != null) anim.shouldloop = value; }
    }

    public FlickeringColor FLICKER
    {
        get { return flicker; }
    }

    public Vector2 Scale
    {
        get { return scale; }
    }
    /// <summary>
    /// Which way the sprite's up points; (0, 1) is upright.
    /// </summary>
    public Vector2 ROTATION
    {
        get { return rotation; }
    }

    void Awake()
    {
        ren = GetComponent<SpriteRenderer>();
        if (ren == null)
            ren = gameObject.AddComponent<SpriteRenderer>();
    }

    /// <summary>
    /// The sorting order of the sprite.
    /// </summary>
    public int SortingLayer
    {
        get { return ren.sortingOrder; }
    }
    /// <summary>
    /// True on the last frame of the animation playing.
    /// </summary>
    public bool ONLASTFRAME
    {
        get { return anim != null && (int)frame >= anim.count - 1; }
    }

    /// <summary>
    /// The sheet frame showing now.
    /// </summary>
    public int FRAMEINDEX
    {
        get { return anim == null ? 0 : anim.start + (int)frame; }
    }

    void Update()
    {
        // Animations run at 12 frames a second, on real time during a cinematic (a door stops game
        // time while its opening plays); one that does not loop stops on its last frame.
        if (anim != null)
        {
            frame += 12f * (unscaledTime || (whenPaused && GameControls.PAUSED) || GameControls.CINEMATIC ? Time.unscaledDeltaTime : Time.deltaTime);
            if (frame >= anim.count)
            {
                anim.looped = true;
                frame = anim.shouldloop ? frame % anim.count : anim.count - 1;
            }
        }
        scale = Vector2.Lerp(scale, scaleTarget, scaleSpeed < 0 ? 12f * Time.deltaTime : scaleSpeed);
        transform.localScale = new Vector3(scale.x * scalebase.x, scale.y * scalebase.y, 1f);
        rotation = Vector2.Lerp(rotation, rotationTarget, rotationSpeed).normalized;
        transform.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(rotation.y, rotation.x) * Mathf.Rad2Deg - 90f);
        if (flicker != null)
            ren.color = flicker.GenColor();
    }

    /// <summary>
    /// Squashes the sprite to x, y at once; it eases back. layer -1 means every layer of the
    /// sprite, and this sprite has one.
    /// </summary>
    public void SetScale(float x, float y, int layer = -1)
    {
        scale = new Vector2(x, y);
    }

    /// <summary>
    /// Turns the sprite at once to dir turned by degrees; it eases back toward its target.
    /// </summary>
    public void SetRotation(Vector2 dir, int degrees)
    {
        float a = Mathf.Atan2(dir.y, dir.x) + degrees * Mathf.Deg2Rad;
        rotation = new Vector2(Mathf.Cos(a), Mathf.Sin(a));
    }

    /// <summary>
    /// Sets the scale and the scale it eases back to; a negative x mirrors the sprite.
    /// </summary>
    public void SetScaleFully(float x, float y)
    {
        scale = scaleTarget = new Vector2(x, y);
    }

    /// <summary>
    /// Sets the scale the sprite eases to, the fraction speed of the way each frame (the usual pace
    /// when negative).
    /// </summary>
    public void SetScaleTarget(float x, float y, float speed = -1f)
    {
        scaleTarget = new Vector2(x, y);
        scaleSpeed = speed;
    }

    /// <summary>
    /// The sprite sheet the frames come from and the sprite's sorting order.
    /// </summary>
    public void SetupScon(string sheet, int order = 0, int layers = 1)
    {
        this.sheet = sheet;
        ren.sortingOrder = order;
    }

    /// <summary>
    /// As above, for a sheet cut in cells of cellsize pixels at pixelsPerUnit; no pixels are drawn
    /// here, so only the sheet and the order are kept.
    /// </summary>
    public void SetupScon(string sheet, int order, int layers, int cellsize, int pixelsPerUnit)
    {
        SetupScon(sheet, order, layers);
    }

    /// <summary>
    /// The sprite sheet the frames come from.
    /// </summary>
    public void LoadSprites(string sheet)
    {
        this.sheet = sheet;
    }

    public void SetSortingLayers(int order, int layers = 1)
    {
        ren.sortingOrder = order;
    }

    /// <summary>
    /// Names count frames of the sheet from start; the first animation added, or one named idle,
    /// plays at once.
    /// </summary>
    public void AddAnimation(string name, int start, int count, bool loop = true)
    {
        animations[name] = new Animation { name = name, start = start, count = count, shouldloop = loop };
        if (anim == null || name == "idle")
            LoadAnimation(name);
    }

    /// <summary>
    /// Plays the named animation from its first frame, unless it is playing already.
    /// </summary>
    public void LoadAnimation(string name)
    {
        if (anim == animations[name])
            return;
        anim = ANIM.curanim = animations[name];
        anim.looped = false;
        frame = 0;
    }

    /// <summary>
    /// Plays the named animation, looping or stopping on its last frame as loop says.
    /// </summary>
    public void LoadAnimation(string name, bool loop)
    {
        LoadAnimation(name);
        LOOPING = loop;
    }

    /// <summary>
    /// Keeps the animation going while the game is paused (game time stands then): on unscaled time.
    /// </summary>
    public void UpdateWhenPaused(bool b)
    {
        whenPaused = b;
    }

    /// <summary>
    /// Runs the animation on real time, so it goes on while the game is paused.
    /// </summary>
    public void SetDeltaTimeUnscaled(bool unscaled)
    {
        unscaledTime = unscaled;
    }

    /// <summary>
    /// Colours the sprite; a flicker, when it has one, colours it again each frame.
    /// </summary>
    public void SetColors(Color c)
    {
        ren.color = c;
    }

    public Color GetColor(int layer = 0)
    {
        return ren.color;
    }

    /// <summary>
    /// Turns the sprite's up toward dir, the fraction speed of the way each frame.
    /// </summary>
    public void SetRotationTarget(Vector2 dir, float speed = 0.2f)
    {
        if (dir != Vector2.zero)
            rotationTarget = dir.normalized;
        rotationSpeed = speed;
    }

    /// <summary>
    /// Turns the sprite at once to the angle, in radians.
    /// </summary>
    public void SetRotationAngle(float angle)
    {
        SetRotationFully(new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)));
    }

    public void SetRotationFully(Vector2 dir)
    {
        if (dir == Vector2.zero)
            return;
        rotation = rotationTarget = dir.normalized;
    }

    /// <summary>
    /// Places the sprite at p from its parent.
    /// </summary>
    public void SetSpritePositions(Vector2 p, int layer = -1)
    {
        transform.localPosition = p;
    }

    public Vector2 SpritePosition(int layer)
    {
        return transform.localPosition;
    }
}
