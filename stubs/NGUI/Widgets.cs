// Stand-in for NGUI's widgets and panels: UIRect, UIWidget, UILabel, UIBasicSprite, UISprite,
// UITexture, UIPanel and UIRoot. They hold what the scripts set (text, sprite, texture, size); nothing
// is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	/// <summary>NGUI refreshes its geometry here; there is none to refresh.</summary>
	public void Update()
	{
	}
}

public class UIWidget : UIRect
{
	[SerializeField]
	private int mWidth = 100;
	[SerializeField]
	private int mHeight = 100;

	/// <summary>Width in NGUI pixels; the widget is centred on its transform.</summary>
	public int width
	{
		get { return mWidth; }
		set { mWidth = value; }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = value; }
	}
}

public class UILabel : UIWidget
{
	[SerializeField]
	private string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}
}

public abstract class UIBasicSprite : UIWidget
{
}

public class UISprite : UIBasicSprite
{
	[SerializeField]
	private string mSpriteName = string.Empty;

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField]
	private Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}

public class UIPanel : UIRect
{
}

/// <summary>The root of a UI: its activeHeight is the screen height in NGUI pixels.</summary>
public class UIRoot : MonoBehaviour
{
	/// <summary>The enabled roots, in the order they were enabled.</summary>
	public static List<UIRoot> list = new List<UIRoot>();

	public int activeHeight = 720;

	protected virtual void OnEnable()
	{
		list.Add(this);
	}

	protected virtual void OnDisable()
	{
		list.Remove(this);
	}
}
