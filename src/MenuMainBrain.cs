using UnityEngine;

/// <summary>
/// Parent of the menu panels (InterfaceBrain): raises OnHide when the scene transition starts
/// hiding the game and OnShow when it shows it again.
/// </summary>
public class MenuMainBrain : MonoBehaviour
{
    public MenuEvent OnHide;
    public MenuEvent OnShow;
    bool hidden;

    public delegate void MenuEvent();

    void Update()
    {
        if(SceneTransition.GAMEHIDING != hidden)
        {
            hidden = SceneTransition.GAMEHIDING;
            if(hidden && OnHide != null)
            {
                OnHide();
            }
            if(!hidden && OnShow != null)
            {
                OnShow();
            }
        }
    }
}
