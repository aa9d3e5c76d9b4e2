// Stand-in for UnityEngine's enums that the scripts name: KeyCode, RuntimePlatform, SystemLanguage,
// TouchPhase and NetworkReachability, with Unity 4's member names and values.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		BackQuote = 96,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		F11 = 292,
		RightShift = 303,
		LeftShift = 304,
		RightAlt = 307,
		LeftAlt = 308
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		MetroPlayerX86 = 18,
		MetroPlayerX64 = 19,
		MetroPlayerARM = 20,
		WP8Player = 21,
		BB10Player = 22,
		TizenPlayer = 23
	}

	public enum SystemLanguage
	{
		Belarusian = 3,
		English = 10,
		Russian = 30,
		Ukrainian = 38,
		Unknown = 40
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaLocalAreaNetwork = 2
	}
}
