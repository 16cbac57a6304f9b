/*
 * Loads a float from the MenuItemBrain into the Slider on Start, and SetValue writes the slider
 * value back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderBrain : MonoBehaviour
{
    Slider slider;
    MenuItemBrain brain;

    void Start()
    {
        slider = GetComponent<Slider>();
        brain = GetComponent<MenuItemBrain>();
        slider.value = brain.GetFloat();
    }
    
    public void SetValue()
    {
        brain.SetFloat(slider.value);
    }
}
