/*
 * Turns a slider into a screen resolution picker. Start limits the slider to whole numbers from 0
 * to the number of resolutions minus one. Each change writes the resolution at the rounded index
 * into the MenuItemBrain text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResolutionSliderBrain : MonoBehaviour
{
    MenuItemBrain brain;
    Slider slider;
    int CurVal
    {
        get
        {
            return Mathf.RoundToInt(slider.value);
        }
    }
    void Start()
    {
        brain = GetComponent<MenuItemBrain>();
        slider = GetComponent<Slider>();
        slider.wholeNumbers = true;
        slider.maxValue = Screen.resolutions.Length - 1;
        slider.onValueChanged.AddListener(UpdateText);
    }
    void Update()
    {

    }
    void UpdateText(float value)
    {
        brain.TEXT.text = "Resolution: " + Screen.resolutions[CurVal];
    }
}
