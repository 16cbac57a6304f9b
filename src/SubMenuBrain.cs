/*
 * Slides a nested submenu panel horizontally and fades it in or out. The parent chain sets
 * depthindex, which places the panel one panel width per level to the right when shown and one
 * width less when hidden. The menu items are collected lazily from its children.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SubMenuBrain : MonoBehaviour
{
    List<MenuItemBrain> menuitems;
    public SubMenuBrain parent;
    public int depthindex;
    CanvasGroup cg;
    RectTransform rect;
    bool onscreen;
    
    Vector2 OnScreenPosition
    {
        // With a width of 400 and depth 2, the panel sits at x 800 when shown and at 400 when
        // hidden.
        get { return new Vector2(rect.rect.width * depthindex, 0f); }
    }
    Vector2 HiddenPosition
    {
        get { return new Vector2(rect.rect.width * (depthindex - 1), 0f); }
    }
    public bool OnScreen { get { return onscreen; } }
    public List<MenuItemBrain> MENUITEMS
    {
        get
        {
            // Rebuilds the list whenever it is null or empty.
            if (menuitems == null || menuitems.Count <= 0) //lazy
            {
                menuitems = new List<MenuItemBrain>();
                MenuItemBrain[] mbs = GetComponentsInChildren<MenuItemBrain>();
                foreach (MenuItemBrain mb in mbs)
                    menuitems.Add(mb);
            }
            return menuitems;
        }
    }
    public RectTransform RECT { get { return rect; } }

    void Awake()
    {
        cg = gameObject.GetComponent<CanvasGroup>();
        rect = GetComponent<RectTransform>();
        depthindex = 0;
        SubMenuBrain par = parent;
        while (par != null)
        {
            depthindex++;
            par = par.parent;
        }
        // Starts far off to the upper left and slides into place from there.
        rect.localPosition = new Vector3(-999f, 999f, 0f);
        SetHidden(true);
    }

    float alphatarget;
    void Update()
    {
        Vector3 pos = rect.localPosition;
        Vector3 targetpos = HiddenPosition;
        float alpha = alphatarget;
        float speed = 12f * Time.unscaledDeltaTime;
        if (onscreen)
        {
            targetpos = OnScreenPosition;
        }
        else
        {
            // A hidden panel fades to zero alpha and moves at double speed.
            alpha *= 0f;
            speed *= 2f;
        }

        cg.alpha = Mathf.Lerp(cg.alpha, alpha, speed);
        pos = Vector3.Lerp(pos, targetpos, speed);

        rect.localPosition = pos;
    }
    public void SetActive(bool v)
    {
        // Passing false only blocks input and keeps the alpha target; the fade out comes from
        // being hidden.
        cg.interactable = v;  cg.blocksRaycasts = v;
        if (v)
            alphatarget = 1f;
    }
    public void SetHidden(bool v)
    {
        onscreen = !v;
    }
}
