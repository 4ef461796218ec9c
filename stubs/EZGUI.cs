// Stand-in for the EZ GUI controls the scripts use: only the called members. A button of EZ GUI
// calls a method by name on a script; the player's `press` command does that part. Not EZ GUI's code.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	public string CurrentPanel = string.Empty;

	/// <summary>Shows the named panel (a child object of that name, if any) and hides the one before.</summary>
	public void BringIn(string panelName)
	{
		foreach (Transform child in transform.m_Children.ToArray())
			if (child.name == CurrentPanel || child.name == panelName) child.gameObject.SetActiveRecursively(child.name == panelName);
		CurrentPanel = panelName;
	}
}

public class SpriteText : MonoBehaviour { public string Text = string.Empty; }

public class UISlider : MonoBehaviour { public float Value; }

public class UIStateToggleBtn : MonoBehaviour
{
	public int StateNum;
	public void SetState(int state) { StateNum = state; }
	public void SetToggleState(int state) { StateNum = state; }
}
