/*
 * Runs one menu that is driven by stick and buttons. Each frame, Update decides whether the menu
 * is shown: it is shown while the game is paused and the menu is active, or while it is the score
 * menu on display. Stick input is read as edges that move the selection, wrapping round and
 * skipping buttons that cannot be selected. Confirm, left and right go to the selected button, and
 * the sound played depends on whether the button accepted the input. SwitchMenu deactivates this
 * menu at once, then at the end of the frame deactivates every Menu and activates the target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// With ExecuteInEditMode, Update also runs in the editor outside play mode.
/// </summary>
[ExecuteInEditMode]
public class Menu : MonoBehaviour
{
    public MenuEvent OnUpdateLabels;
    public MenuEvent OnActivated;
	/// <summary>
	/// Set only in Start when the menu begins active; whenever the game is unpaused, Update copies
	/// it back into active.
	/// </summary>
	private bool mainMenu;
	public int selectedIndex;
	public bool active;
	private CanvasRenderer ren;
	public Button[] buttons;
	public float alpha;
	public RectTransform rect;
	public SoundEffectsBank sfx;
	bool updatedLabels;
	Vector2 dir,oldDir;
	public bool clickpermitted;
	/// <summary>
	/// Stick threshold for the edge tests in DirUp/DirDown/DirLeft/DirRight, which fire only on the
	/// frame the axis crosses it.
	/// </summary>
	float tresh = 0.5f;
	bool makeLettersListen;

	void Awake()
	{
		rect = GetComponent<RectTransform>();
		ren = GetComponent<CanvasRenderer>();
		sfx = GetComponent<SoundEffectsBank>();
		if(sfx == null)
		{
			sfx = gameObject.AddComponent<SoundEffectsBank>();
		}
	}
	void Start()
	{		
		FindButtons();
        makeLettersListen = true;
		alpha = 0;
		if(active)
		{
			mainMenu = true;
		}
	}
	public void LocalizeButtons()
	{
		if(buttons != null)
		{
			for(int I = 0; I < buttons.Length; I ++)
			{
				if(buttons[I] == null)
				{
					print("There's a null button???");
				}
				else
				{
			        buttons[I].SetTextLocalized(string.Empty);
				}
			}
		}
	}
	bool SHOWINGSCORE
	{
		get
		{
			return ScoreMenu.ScoreShowing && ScoreMenu.ThisIsScoreMenu(this);
		}
	}
	public bool MENU_ACTIVE
	{
		get
		{
			return ((GameControls.PAUSED && active) || SHOWINGSCORE);
		}
	}

	void Update()
	{
		if(!GameControls.PAUSED)
		{
			active = mainMenu;
		}
		// Runs once on the first Update, after subscribers that hook OnUpdateLabels in their Start
		// are in place.
		if(!updatedLabels)
		{
			updatedLabels = true;
			UpdateLabels();
		}

		if(MENU_ACTIVE)
		{
			if(buttons.Length > 0)
			{
				Controls();
		    	for(int I = 0; I < buttons.Length; I ++)
			    {
				    buttons[I].SetSelected(I == selectedIndex);
			    }
			}
		    alpha = 1;
		}

		else
		{
			alpha = 0;
		}

		// Alpha drives the red and green channels while blue stays 0; the colour's own alpha is
		// always 1.
		ren.SetColor(new Color(alpha,alpha,0));
		
		if(!SHOWINGSCORE)
		{
			if(active)
			{
				HandlePausing();
			}
			else
			{
				// An inactive menu keeps its selection at the first button, so it reopens at the
				// top.
				selectedIndex = 0;
			}
		}
		
	}

	/// <summary>
	/// The menu is placed half an increment higher for each active button. With startheight 1 and 3
	/// active buttons: -45.75 + 3 * 22.875 = 22.875. Every button, including inactive ones, gets
	/// SetMenu.
	/// </summary>
	public void FindButtons(float startheight = 1)
	{
		buttons = GetComponentsInChildren<Button>();
		float increment = 45.75f * startheight;
		float initial_y = -increment;
		foreach(Button B in buttons)
		{
			if(B.gameObject.activeInHierarchy)
			{
				initial_y += increment * 0.5f;
			}
			B.SetMenu(this);
		}
		rect = GetComponent<RectTransform>();
		rect.anchoredPosition = new Vector2(rect.anchoredPosition.x,initial_y);
	}

	public delegate void MenuEvent();
	public void UpdateLabels()
	{
        if(OnUpdateLabels != null)
        {
            OnUpdateLabels.Invoke();
        }
	}
	Button SELECTED
	{
		get
		{
			return buttons[selectedIndex];
		}
	}

	void Controls()
	{
		dir = PlayerControls.StickInput(false);

		bool sound = false;
		// Caps the skip loop at one pass per button, so it ends even when no button is selectable.
		int breaker = buttons.Length;
		if(DirUp() || DirDown())
		{
		
			// dir and oldDir do not change inside the loop, so each pass steps the same way until
			// a selectable button is reached.
			do
			{
				if(DirUp())
				{
					selectedIndex -- ;
					sound = true;
				}
				
				if(DirDown())
				{
					selectedIndex ++;
					sound = true;
				}

				if(selectedIndex < 0)
				{
					selectedIndex = buttons.Length - 1;
				}
				if(selectedIndex >= buttons.Length)
				{
					selectedIndex = 0;
				}
				breaker --;
			}while(breaker > 0 && !buttons[selectedIndex].selectable);

			if(sound)
			{
				ClickSFX();
			}
		}

        // Reset on each call; a refused press or value change clears it, so SelectSFX plays the
        // denied sound.
        clickpermitted = true;
		if(Confirm())
		{

            
            if(SELECTED.GetPressed())
            {

                SelectSFX();
            }
            else
            {
                clickpermitted = false;
                SelectSFX();
            }
		}

		// DirLeft fires on a positive stick x crossing and passes -1 to ChangeValue.
		if(DirLeft())
		{
			if(SELECTED.ChangeValue(-1))
            {
                DecreaseSFX();
            }
            else
            {
                clickpermitted = false;
                SelectSFX();
            }
		}

		if(DirRight())
		{
			if(SELECTED.ChangeValue(1))
            {
                IncreaseSFX();
            }
            else
            {
                clickpermitted = false;
                SelectSFX();
             }
		}
		// Stored after all edge tests so that next frame's tests compare against this frame.
		oldDir = dir;
	}

	/// <summary>
	/// Called only while active. Cancel while paused presses a "back" button, or resumes if there
	/// is none and pausing is allowed. Cancel while unpaused pauses, unless the game is hiding.
	/// </summary>
	void HandlePausing()
	{

		if(Cancel())
		{
			if(GameControls.PAUSED)
			{
				bool goteem = FindAndPressBackButton();

                if(!goteem && GameControls.god.canpause)
                {
                    GameControls.god.ResumeGame();
                }

			}
			else
			{
                if(GameControls.god.canpause)
                {
                    if(SceneTransition.GAMEHIDING)
                    {
                        return;
                    }
                    GameControls.god.PauseGame();
                    sfx.MenuClick();
                    LocalizeButtons();
                }
			}
		}
		if(GameControls.PAUSED && PlayerControls.ReloadOnDown(true))
		{
			FindAndPressBackButton();
		}
	}
	/// <summary>
	/// Presses only the first button whose textKey is "back", and returns true even if that press
	/// is refused.
	/// </summary>
	bool FindAndPressBackButton()
	{
		foreach(Button B in buttons)
		{
			if(B.textKey == "back")
			{
				B.GetPressed();
				return true;
			}
		}
		return false;
	}
	bool DirUp()
	{
		return dir.y >= tresh && oldDir.y < tresh ;
	}
	bool DirDown()
	{
		return dir.y <= -tresh && oldDir.y > -tresh ;
	}
	bool DirLeft()
	{
		return dir.x >= tresh && oldDir.x < tresh ;
	}
	bool DirRight()
	{
		return dir.x <= -tresh && oldDir.x > -tresh;
	}
	bool Confirm()
	{
		return PlayerControls.ConfirmOnDown();
	}
    bool Cancel()
    {
        // Shoot counts as cancel only while paused.
        return PlayerControls.CancelOnDown() || (PlayerControls.ShootOnDown(false) && GameControls.PAUSED);
    }
	void Activate()
	{
		UpdateLabels();
        makeLettersListen = true;
		active = true;


       
        if(OnActivated != null)
        {
            OnActivated.Invoke();
        }

	}

	void Deactivate()
	{
		active = false;
	}

	public void SwitchMenu(Menu newmenu)
	{
		Deactivate();
		StartCoroutine("DelayedSwitchMenu",newmenu);
	}

	/// <summary>
	/// Because activation waits for the end of the frame, the target menu is not active during any
	/// Update left in this frame.
	/// </summary>
	IEnumerator DelayedSwitchMenu(Menu m)
	{
		yield return new WaitForEndOfFrame();

		print("switching menu to: "+m.name);

		// This menu is deactivated here too, so after the loop only m is active.
		foreach(Menu OM in FindObjectsOfType<Menu>())
		{
			OM.Deactivate();
		}

		m.Activate();
	}



    /// <summary>
    /// Runs at most once between Start or Activate calls: on the first menu sound, it hooks each
    /// LogoLetter that has letter set and a non-null sr to this menu's sound bank.
    /// </summary>
    void MakeLettersListen()
    {
        if(makeLettersListen)
        {
            LogoLetter[] logo = FindObjectsOfType<LogoLetter>();
            foreach(LogoLetter L in logo)
            {
                if(L.letter && L.sr != null)
                {
                    L.sr.ListenTo(sfx);
                }
            }
            makeLettersListen = false;
        }

    }
	void SelectSFX()
	{
		MakeLettersListen();
        if(clickpermitted)
        {
            sfx.MenuSelect();
        }
        else
        {
            sfx.MenuDenied();
        }
	}	
	void ClickSFX()
	{
		MakeLettersListen();
		sfx.MenuClick();
	}	
	void IncreaseSFX()
	{
		MakeLettersListen();
		sfx.MenuClick();
	}	
	void DecreaseSFX()
	{
		MakeLettersListen();
		sfx.MenuClick();
	}	
}
