/*
 * Reusable OK/Cancel dialog panel that records which button closed it. Each new instance becomes
 * the static Instance. The Buttons flags decide which buttons are active. Both click handlers
 * store Result before closing through the base panel.
 */
using UnityEngine;
using System;

/// <summary>
/// Многоразовая модальная панелька :)
/// </summary>
public class ModalPanel : BaseUIPanel
{
	[System.Flags]	
	public enum EButton
	{
		OK = 1 << 0,
		Cancel = 1 << 1
	}

	public UILabel m_HeaderLabel;
	public UILabel m_TextLabel;

	public UIButton m_ButtonOK;
	public UIButton m_ButtonCancel;

	EButton m_Buttons = EButton.OK | EButton.Cancel;

	public static ModalPanel Instance
	{
		get;
		private set;
	}
	
	public ModalPanel()
	{
		// Result starts as Cancel and changes only when a button is clicked, so reading it before
		// any click gives Cancel.
		Result = EButton.Cancel;
		Instance = this;
	}
		
	public string HeaderText
	{
		get { return m_HeaderLabel.text; }
		set { m_HeaderLabel.text = value; }
	}

	public string Text
	{
		get { return m_TextLabel.text; }
		set { m_TextLabel.text = value; }
	}	

	public ModalPanel.EButton Buttons
	{
		get { return m_Buttons; }
		// The setter applies the mask at once, and OnEnable applies it again each time the panel
		// is shown.
		set { m_Buttons = value; UpdateButtonsState(); }
	}

	public EButton Result
	{
		get;
		private set;		
	}
	
	void UpdateButtonsState()
	{
		// For example, Buttons = EButton.OK shows only OK, and OK | Cancel shows both.
		m_ButtonOK.gameObject.SetActive((m_Buttons & EButton.OK) != 0);
		m_ButtonCancel.gameObject.SetActive((m_Buttons & EButton.Cancel) != 0);
	}

	// Use this for initialization
	void Awake ()
	{
		// The handlers are attached once in Awake, so the panel can be reopened many times without
		// adding them again.
		UIEventListener.Get (m_ButtonOK.gameObject).onClick += OnButtonOK;
		UIEventListener.Get (m_ButtonCancel.gameObject).onClick += OnButtonCancel;
	}
	
	private void OnButtonCancel(GameObject go)
	{
		Result = EButton.Cancel;
		Close();
	}

	private void OnButtonOK(GameObject go)
	{
		Result = EButton.OK;
		Close();
	}

	protected void OnEnable()
	{
		base.OnEnable();
		UpdateButtonsState();		
	}

	protected void OnDisable()
	{
		base.OnDisable();		
		ClearDisableEvent();		
	}
}
