/*
 * Hides and shows this UI element in step with the parent menu's OnHide and OnShow events,
 * recording the state in Hidden and, when alphaHiding is on, also setting the CanvasGroup alpha.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InterfaceBrain : MonoBehaviour
{
	public bool hideOnStart;
	public bool alphaHiding;
	public bool Hidden
	{
		get { return hidden; }
	}

	MenuMainBrain menu;

	CanvasGroup group;

	private bool hidden;

	private void Start()
	{
		menu = GetComponentInParent<MenuMainBrain>();
		group = GetComponent<CanvasGroup>();

		menu.OnHide += Hide;
		menu.OnShow += Show;

		if (hideOnStart)
		{
			// Hides half a second after start.
			StartCoroutine("DelayHide");
		}
		
	}

	void Hide()
	{
		hidden = true;
		if (alphaHiding)
			group.alpha = 0;
	}

	void Show()
	{
		hidden = false;
		if (alphaHiding)
			group.alpha = 1;
	}

	private IEnumerator DelayHide()
	{
		yield return new WaitForSeconds(0.5f);
		Hide();
	}
	
}
