/*
 * Links the options buttons to settings. In Start, the language button's press and the interface
 * button's value change are hooked, and SetText is subscribed to the menu's label updates.
 * ChangeLanguage steps through a fixed cycle of languages. ChangeInterface moves the HUD offset
 * and saves it. Both then rewrite the button labels from the current language and settings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsMenu : MonoBehaviour
{

	public Button languagebutton;
    public Button interfaceButton;
	GameSettings set;
	Menu menu;

	void Start()
	{
		menu = GetComponent<Menu>();
		set = GameSettings.SETTINGS;
        if(languagebutton != null)
        {
			languagebutton.onPressed.AddListener(ChangeLanguage);
        }
        if(interfaceButton != null)
        {
            interfaceButton.onValueChanged += ChangeInterface;
        }
		// Menu invokes this on its first Update and on each Activate, so the labels are rebuilt
		// whenever the menu opens.
		menu.OnUpdateLabels += SetText;
		SetText();
	}

	void UnlockItems()
	{
		PlayerItemSpawner.inst.UnlockEverything();
	}
	void LockItems()
	{
		PlayerItemSpawner.inst.UnlockBasics();
	}
	void Screenshake()
	{
		set.screenshake = !set.screenshake;
		set.SaveSettings();
		SetText();
		CAM.SHAKE(1f);
	}

	void SetText()
	{
        menu.LocalizeButtons();

        string s = string.Empty;
        if(languagebutton != null)
        {
            string langtext = "/language";
            // In any language other than English, "/language" follows the translated word in the
            // label.
            if(Language.CurrentLanguage() == LanguageCode.EN)
            {
                langtext = string.Empty;
            }
		    s = Language.Get("language") +langtext + " : " + Language.Get("language name");
		    languagebutton.SetText(s);
        }
        if(interfaceButton != null)
        {
            // The clamp in ChangeInterface lets hudPushIn reach -1.25, which fails this test, so
            // the lowest step shows the hide-HUD label instead of a number.
            if(set.hudPushIn > -1.1f)
            {
                s = Language.Get("interface position") + " : " + set.hudPushIn;
            }
            else
            {
                s = Language.Get("hidehud");
            }
            interfaceButton.SetText(s);
        }
	}

	/// <summary>
	/// Order: SV, EN, FR, IT, DE, ES, PT, NL, PL, ZH, RU, NO, PT_BR. PT_BR, or any code not listed,
	/// goes back to SV.
	/// </summary>
	void ChangeLanguage()
	{
		if(Language.CurrentLanguage() == LanguageCode.SV)
		{
			Language.SwitchLanguage(LanguageCode.EN);
		}
		else if(Language.CurrentLanguage() == LanguageCode.EN)
		{
			Language.SwitchLanguage(LanguageCode.FR);
		}
		else if(Language.CurrentLanguage() == LanguageCode.FR)
		{
			Language.SwitchLanguage(LanguageCode.IT);
		}
		else if(Language.CurrentLanguage() == LanguageCode.IT)
		{
			Language.SwitchLanguage(LanguageCode.DE);
		}
		else if(Language.CurrentLanguage() == LanguageCode.DE)
		{
			Language.SwitchLanguage(LanguageCode.ES);
		}
		else if(Language.CurrentLanguage() == LanguageCode.ES)
		{
			Language.SwitchLanguage(LanguageCode.PT);
		}
		else if(Language.CurrentLanguage() == LanguageCode.PT)
		{
			Language.SwitchLanguage(LanguageCode.NL);
		}
		else if(Language.CurrentLanguage() == LanguageCode.NL)
		{
			Language.SwitchLanguage(LanguageCode.PL);
		}
		else if(Language.CurrentLanguage() == LanguageCode.PL)
		{
			Language.SwitchLanguage(LanguageCode.ZH);
		}
		else if(Language.CurrentLanguage() == LanguageCode.ZH)
		{
			Language.SwitchLanguage(LanguageCode.RU);
		}
		else if(Language.CurrentLanguage() == LanguageCode.RU)
		{
			Language.SwitchLanguage(LanguageCode.NO);
		}
		else if(Language.CurrentLanguage() == LanguageCode.NO)
		{
			Language.SwitchLanguage(LanguageCode.PT_BR);
		}
		else
		{
			Language.SwitchLanguage(LanguageCode.SV);
		}
		// UpdateLabels raises the menu's event, whose subscribers include SetText.
		menu.UpdateLabels();
		SetText();

    }

    void ChangeInterface()
    {
        float hudpush = set.hudPushIn;
        // Each unit of the button's value moves the offset 0.25 the opposite way; 0.5 with VALUE 1
        // gives 0.25. The range is -1.25 to 3.
        hudpush = Mathf.Clamp(hudpush - interfaceButton.VALUE * 0.25f, -1.25f, 3);
        set.hudPushIn = hudpush;
        set.SaveSettings();
        SetText();
    }

	void ResetSave()
	{
		// Deleting the stored highscore key is skipped when it does not exist; item unlocks go
		// back to the basics either way.
		if(ES2.Exists("MyLittleHighscore"))
		{
			ES2.Delete("MyLittleHighscore");
		}
		PlayerItemSpawner.inst.UnlockBasics();
	}
}
