using UnityEngine;

/// <summary>
/// Attach this script to a camera that's a child of a panel to have it render to a viewport.
/// </summary>

[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

    private Camera mCam;

	void Start () 
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Normalized viewport rect. Screen y grows upward, so bottom-right y is the bottom
			// edge. E.g. tl (100,500), br (300,200) on 1000x1000 gives x 0.1, y 0.2, w 0.2, h 0.3.
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
			                      (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// Shrinks the view with the rect height.
			float size = fullSize * rect.height;

			if (rect != mCam.rect) mCam.rect = rect;
            if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
