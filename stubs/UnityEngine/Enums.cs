// Stand-in for UnityEngine's enums that the scripts name: KeyCode, RuntimePlatform, SystemLanguage,
// TouchPhase, NetworkReachability and LogType, with Unity 4's member names and values.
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

	// Unity 4 spells Hungarian "Hugarian"; ToString() gives the names below.
	public enum SystemLanguage
	{
		Afrikaans = 0,
		Arabic = 1,
		Basque = 2,
		Belarusian = 3,
		Bulgarian = 4,
		Catalan = 5,
		Chinese = 6,
		Czech = 7,
		Danish = 8,
		Dutch = 9,
		English = 10,
		Estonian = 11,
		Faroese = 12,
		Finnish = 13,
		French = 14,
		German = 15,
		Greek = 16,
		Hebrew = 17,
		Hugarian = 18,
		Icelandic = 19,
		Indonesian = 20,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Latvian = 24,
		Lithuanian = 25,
		Norwegian = 26,
		Polish = 27,
		Portuguese = 28,
		Romanian = 29,
		Russian = 30,
		SerboCroatian = 31,
		Slovak = 32,
		Slovenian = 33,
		Spanish = 34,
		Swedish = 35,
		Thai = 36,
		Turkish = 37,
		Ukrainian = 38,
		Vietnamese = 39,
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
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}
}
