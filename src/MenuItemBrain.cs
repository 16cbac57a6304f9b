using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A menu item bound to one saved setting (PlayerPrefs under key): SliderBrain reads and writes it
/// as a float, ToggleBrain as a bool; TEXT is the item's label.
/// </summary>
public class MenuItemBrain : MonoBehaviour
{
    public string key;
    Text text;

    public Text TEXT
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

    public float GetFloat()
    {
        return PlayerPrefs.GetFloat(key);
    }

    public void SetFloat(float v)
    {
        PlayerPrefs.SetFloat(key, v);
    }

    public bool GetBool()
    {
        return PlayerPrefs.GetInt(key) == 1;
    }

    public void SetBool(bool v)
    {
        PlayerPrefs.SetInt(key, v ? 1 : 0);
    }
}
