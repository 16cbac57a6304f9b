/*
 * Loads a bool from the MenuItemBrain into the Toggle on Start, and SetValue writes the toggle
 * state back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleBrain : MonoBehaviour
{
    Toggle toggle;
    MenuItemBrain brain;

    void Start()
    {
        toggle = GetComponent<Toggle>();
        brain = GetComponent<MenuItemBrain>();
        toggle.isOn = brain.GetBool();
    }

    public void SetValue()
    {
        brain.SetBool(toggle.isOn);
    }
}
