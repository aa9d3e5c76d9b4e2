// Stand-in for UnityEngine's Camera: an orthographic camera at its transform's position looking along
// +z. Screen = (world.xy - camera.xy) * (Screen.height / (2 * orthographicSize)) + screen centre.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>The first enabled camera on an active scene object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Engine.FindLive<Camera>())
				{
					if (camera.enabled && camera.gameObject.tag == "MainCamera")
						return camera;
				}
				return null;
			}
		}

		private float PixelsPerUnit
		{
			get { return Screen.height / (2f * orthographicSize); }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 eye = transform.position;
			float scale = PixelsPerUnit;
			return new Vector3((position.x - eye.x) * scale + Screen.width * 0.5f,
				(position.y - eye.y) * scale + Screen.height * 0.5f, position.z - eye.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 eye = transform.position;
			float scale = PixelsPerUnit;
			Vector3 origin = new Vector3((position.x - Screen.width * 0.5f) / scale + eye.x,
				(position.y - Screen.height * 0.5f) / scale + eye.y, eye.z);
			return new Ray(origin, new Vector3(0, 0, 1));
		}
	}
}
