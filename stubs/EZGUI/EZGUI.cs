// Stand-in for the EZGUI plug-in (global namespace): labels, bars, sliders, buttons, panels and a text
// field that hold the state their callers set. Nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
}

public class AutoSpriteControlBase : MonoBehaviour
{
	public string Text = "";
	public bool controlIsEnabled = true;
}

public class UIProgressBar : AutoSpriteControlBase
{
	public float Value;
}

public class UISlider : AutoSpriteControlBase
{
	public float Value;
}

public class UIRadioBtn : AutoSpriteControlBase
{
	public bool Value;
	public int State;

	public void SetState(int s) { State = s; }
}

public class UIStateToggleBtn : AutoSpriteControlBase
{
	public int State;

	public void SetToggleState(int s) { State = s; }
}

/// <summary>Its child objects are the panels: one is shown at a time.</summary>
public class UIPanelManager : MonoBehaviour
{
	public void BringIn(string panelName)
	{
		Transform panel = transform.Find(panelName);
		if (panel == null) { Debug.LogWarning("UIPanelManager: no panel " + panelName); return; }
		Dismiss();
		panel.gameObject.SetActive(true);
	}

	public void Dismiss()
	{
		for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).gameObject.SetActive(false);
	}
}

public interface IKeyFocusable
{
	string Content { get; }
}

public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
	EZKeyboardCommitDelegate m_Commit;

	public string Content { get { return Text; } }

	public void SetCommitDelegate(EZKeyboardCommitDelegate del) { m_Commit = del; }

	/// <summary>What the on-screen keyboard does when the player types and confirms.</summary>
	public void Commit(string text)
	{
		Text = text;
		if (m_Commit != null) m_Commit(this);
	}
}
