using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// A menu entry. Its Menu moves the selection and sends it confirm (GetPressed) and left/right
/// (ChangeValue); the label shows through a Text child, localised from textKey or set plainly.
/// The selected button's label is led by "> "; labels fade with the menu's alpha.
/// </summary>
public class Button : MonoBehaviour
{
    public string textKey;
    public bool selectable = true;
    public Color bclr = Color.white;
    public UnityEvent onPressed = new UnityEvent();
    public ButtonEvent onValueChanged;
    public int VALUE;

    public delegate void ButtonEvent();

    Menu menu;
    Text text;
    string label = string.Empty;
    bool selected;

    Text TEXT
    {
        get
        {
            if(text == null)
            {
                text = GetComponentInChildren<Text>();
            }
            return text;
        }
    }

    // Labelled before any Start, so a menu script's own labels (set in its Start) are kept.
    void Awake()
    {
        SetTextLocalized();
    }

    void Update()
    {
        // Unselected labels are dimmed; the whole label follows the menu's alpha.
        Color c = bclr;
        if(!selected)
        {
            c.a *= 0.5f;
        }
        if(menu != null)
        {
            c.a *= menu.alpha;
        }
        TEXT.color = c;
    }

    public void SetMenu(Menu m)
    {
        menu = m;
    }

    public void SetText(string s)
    {
        label = s;
        ShowLabel();
    }

    /// <summary>
    /// The label becomes the localised textKey plus the suffix. A button without a textKey keeps the
    /// text set for it, unless forced.
    /// </summary>
    public void SetTextLocalized(string suffix = "", bool force = false)
    {
        if(string.IsNullOrEmpty(textKey) && !force)
        {
            return;
        }
        SetText(Language.Get(textKey) + suffix);
    }

    public void SetSelected(bool v)
    {
        if(selected != v)
        {
            selected = v;
            ShowLabel();
        }
    }

    /// <summary>
    /// Confirm on this button: fires onPressed. A button that is not selectable refuses.
    /// </summary>
    public bool GetPressed()
    {
        if(!selectable)
        {
            return false;
        }
        onPressed.Invoke();
        return true;
    }

    /// <summary>
    /// Left/right on this button: VALUE holds the step, then onValueChanged fires. A button with
    /// nothing listening refuses.
    /// </summary>
    public bool ChangeValue(int v)
    {
        if(!selectable || onValueChanged == null)
        {
            return false;
        }
        VALUE = v;
        onValueChanged();
        return true;
    }

    void ShowLabel()
    {
        // A menu keeps the buttons it found, and the score menu destroys some: a destroyed button
        // shows nothing.
        if(this == null)
        {
            return;
        }
        TEXT.text = selected ? "> " + label : label;
    }
}
