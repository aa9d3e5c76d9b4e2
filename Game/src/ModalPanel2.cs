/*
 * Dialog panel with OK, Cancel and an optional third button. It has localized captions, optional
 * sprites and per-show callbacks. Callers set Text, Buttons, captions and OnOK or OnOption before
 * showing it. A click stores Result, closes the panel, and then invokes the stored callback.
 * Disabling the panel resets callbacks, sprites and the Cancel caption. The last constructed
 * instance is the static Instance.
 */
using UnityEngine;
using System;

/// <summary>
/// Модальная панелька с опциями
/// </summary>
class ModalPanel2 : BaseUIPanel
{
	[System.Flags]
	public enum EButton
	{
		OK = 1 << 0,
		Cancel = 1 << 1,
		Option = 1 << 2,
		/// <summary>
		/// OKCancel is a preset for setting both flags at once; UpdateButtonsState tests single
		/// bits, so it shows both buttons.
		/// </summary>
		OKCancel = OK | Cancel
	}

	public UILabel m_TextLabel;

	public UIButton m_ButtonOK;
	public UIButton m_ButtonOption;
	public UIButton m_ButtonCancel;

	public UILabel m_ButtonOKText;
	public UILabel m_ButtonOptionText;
	public UILabel m_ButtonCancelText;

	public UISprite m_ButtonOKSprite;
	public UISprite m_ButtonOptionSprite;

	public UIGrid m_ButtonsGrid;
	//May be null
	public Action OnOK;
	/// <summary>
	/// Runs after Close when the Option button is clicked; it may be null.
	/// </summary>
	public Action OnOption;

	EButton m_Buttons = EButton.OK | EButton.Cancel;

	public static ModalPanel2 Instance
	{
		get;
		private set;
	}

	public ModalPanel2()
	{
		Result = EButton.Cancel;
		Instance = this;
	}

	public string ButtonOKText
	{
	get { return m_ButtonOKText.text; }
		// The setter takes a localization key and stores the translated string, so the getter
		// returns display text, not the key.
		set { m_ButtonOKText.text = Localization.Get(value); }
	}

	public string ButtonOptionText
	{
		get { return m_ButtonOptionText.text; }
		set { m_ButtonOptionText.text = Localization.Get(value); }
	}

	public string ButtonCancelText
	{
		get { return m_ButtonCancelText.text; }
		set { m_ButtonCancelText.text = Localization.Get(value); }
	}

	public string ButtonOKSprite
	{
		get { return m_ButtonOKSprite.spriteName; }
		set { m_ButtonOKSprite.spriteName = value; }
	}

	public string ButtonOptionSprite
	{
		// The option sprite is optional: with none assigned the getter returns an empty string and
		// the setter does nothing.
		get { return m_ButtonOptionSprite ? m_ButtonOptionSprite.spriteName : String.Empty; }
		set { if (m_ButtonOptionSprite) m_ButtonOptionSprite.spriteName = value; }
    }
	
	public string Text
	{
		get { return m_TextLabel.text; }
		set { m_TextLabel.text = value; }
	}

	public ModalPanel2.EButton Buttons
	{
		get { return m_Buttons; }
		set { m_Buttons = value; UpdateButtonsState(); }
	}

	public EButton Result
	{
		get;
		private set;
	}

	void UpdateButtonsState()
	{
		m_ButtonOK.gameObject.SetActive((m_Buttons & EButton.OK) != 0);
		m_ButtonCancel.gameObject.SetActive((m_Buttons & EButton.Cancel) != 0);
		m_ButtonOption.gameObject.SetActive((m_Buttons & EButton.Option) != 0);

		// After buttons are shown or hidden, the grid is laid out again so the visible buttons
		// close up the gaps.
		if (m_ButtonsGrid != null)
			m_ButtonsGrid.repositionNow = true;
	}

	// Use this for initialization
	void Awake()
	{
		// Gives the Cancel button a caption when none was set in the scene.
		if (String.IsNullOrEmpty(ButtonCancelText))
			ButtonCancelText = "Cancel";

		UIEventListener.Get(m_ButtonOK.gameObject).onClick += OnButtonOK;
		UIEventListener.Get(m_ButtonCancel.gameObject).onClick += OnButtonCancel;
		// Unlike ModalPanel, each of the three buttons gets a handler here.
		UIEventListener.Get(m_ButtonOption.gameObject).onClick += OnButtonOption;
	}

	void OnButtonOption(GameObject go)
	{
		Result = EButton.Option;
		// The callback is copied before Close because closing disables the panel, and OnDisable
		// clears it.
		var onOption = OnOption;
		Close();
		if (onOption != null)
			onOption();
	}

	private void OnButtonCancel(GameObject go)
	{
		Result = EButton.Cancel;
		Close();
	}

	private void OnButtonOK(GameObject go)
	{
		Result = EButton.OK;
		// The same copy-before-Close rule applies here as for the Option button.
		var onOK = OnOK;
		Close();
		if (onOK != null)
			onOK();
	}

	protected void OnEnable()
	{
		base.OnEnable();
		UpdateButtonsState();
	}

	/// <summary>
	/// Resets callbacks, sprites and the Cancel caption so the next caller starts from defaults.
	/// </summary>
	protected void OnDisable()
	{
		OnOK = null;
		OnOption = null;
		base.OnDisable();
		ClearDisableEvent();
		if (m_ButtonOKSprite)
			m_ButtonOKSprite.spriteName = String.Empty;
		if (m_ButtonOptionSprite)
			m_ButtonOptionSprite.spriteName = String.Empty;
		// The Cancel caption goes through the property, so the "Cancel" key is localized again.
		// The sprites, by contrast, are blanked directly.
		ButtonCancelText = "Cancel";
	}
}
