using UnityEngine;

using GalneLor;

public static class Vector2Df_Extension
{
	/// <summary>
	/// The point on the board's plane, z = 0.
	/// </summary>
	public static Vector3 GetUnityVector(this Vector2Df in_v)
	{
		return new Vector3(in_v.x, in_v.y, 0);
	}
}
