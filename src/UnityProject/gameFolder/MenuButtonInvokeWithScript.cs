/*
 * Awake finds the MenuManager by its tag and makes it the invoke target of the UI component that
 * matches buttonType: a button, a toggle or a scroll list. That component must be on the same
 * GameObject. A buttonType other than these three leaves every component unassigned.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuButtonInvokeWithScript : MonoBehaviour
{
	public ButtonType buttonType;			
	
	private MenuManager menuManager;
	private UIButton button;
	private UIStateToggleBtn buttonToggle;
	private UIScrollList buttonScrollList;
	
	public virtual void Awake()
	{
		menuManager = (MenuManager)GameObject.FindGameObjectWithTag("menuManager").GetComponent(typeof(MenuManager));
		
		if(buttonType == ButtonType.button)
		{
			button = (UIButton)this.gameObject.GetComponent(typeof(UIButton));
			button.scriptWithMethodToInvoke = menuManager;
		}
		else if(buttonType == ButtonType.toggle)
		{
			buttonToggle = (UIStateToggleBtn)this.gameObject.GetComponent(typeof(UIStateToggleBtn));
			buttonToggle.scriptWithMethodToInvoke = menuManager;
		}			
		else if(buttonType == ButtonType.scrollList)
		{
			buttonScrollList = (UIScrollList)this.gameObject.GetComponent(typeof(UIScrollList));
			buttonScrollList.scriptWithMethodToInvoke = menuManager;
		}
	}
}
