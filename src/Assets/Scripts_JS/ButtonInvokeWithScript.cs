/*
 * Points this object's menu control at the scene's ButtonPanelManager so the control's invoked
 * method runs there. Awake finds the manager by tag, then uses buttonType to choose which of three
 * control components to fetch; any other type value leaves all three unset.
 */
using System;
using UnityEngine;

[Serializable]
public class ButtonInvokeWithScript : MonoBehaviour
{
	public ButtonType buttonType;
	private ButtonPanelManager buttonPanelManager;
	private UIButton button;
	private UIStateToggleBtn buttonToggle;
	private UIScrollList buttonScrollList;

	public virtual void Awake()
	{
		buttonPanelManager = (ButtonPanelManager)GameObject.FindGameObjectWithTag("buttonPanelManager").GetComponent(typeof(ButtonPanelManager));
		if (buttonType == ButtonType.button)
		{
			button = (UIButton)gameObject.GetComponent(typeof(UIButton));
			button.scriptWithMethodToInvoke = buttonPanelManager;
		}
		else if (buttonType == ButtonType.toggle)
		{
			buttonToggle = (UIStateToggleBtn)gameObject.GetComponent(typeof(UIStateToggleBtn));
			buttonToggle.scriptWithMethodToInvoke = buttonPanelManager;
		}
		else if (buttonType == ButtonType.scrollList)
		{
			buttonScrollList = (UIScrollList)gameObject.GetComponent(typeof(UIScrollList));
			buttonScrollList.scriptWithMethodToInvoke = buttonPanelManager;
		}
	}

	public virtual void Main()
	{
	}
}
