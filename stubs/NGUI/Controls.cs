// Stand-in for NGUI's controls: UIWidgetContainer, UIButtonColor, UIButton, UIProgressBar, UISlider,
// UIToggle, UIInput, UIKeyBinding and UIScrollView. They keep the values the scripts set.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
	[SerializeField]
	private Color mDefaultColor = Color.white;

	/// <summary>The colour of the normal state.</summary>
	public Color defaultColor
	{
		get { return mDefaultColor; }
		set { mDefaultColor = value; }
	}

	/// <summary>NGUI recolours the button here; there is nothing to draw.</summary>
	protected virtual void OnHover(bool isOver)
	{
	}
}

public class UIButton : UIButtonColor
{
}

public class UIProgressBar : UIWidgetContainer
{
	[SerializeField]
	private float mValue = 1f;

	/// <summary>From 0 to 1.</summary>
	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}

	/// <summary>NGUI redraws the bar here; there is nothing to draw.</summary>
	public virtual void ForceUpdate()
	{
	}
}

public class UISlider : UIProgressBar
{
}

public class UIToggle : UIWidgetContainer
{
	[SerializeField]
	private bool mValue;

	public bool value
	{
		get { return mValue; }
		set { mValue = value; }
	}
}

public class UIInput : MonoBehaviour
{
	[SerializeField]
	private string mValue = string.Empty;

	/// <summary>The label that shows the typed text.</summary>
	public UILabel label;

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? string.Empty;
			if (label != null)
				label.text = mValue;
		}
	}
}

public class UIKeyBinding : MonoBehaviour
{
	public KeyCode keyCode = KeyCode.None;
}

public class UIScrollView : MonoBehaviour
{
}
