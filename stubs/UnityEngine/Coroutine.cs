// Stand-in for UnityEngine's YieldInstruction, WaitForSeconds and Coroutine: what a coroutine yields
// and the handle StartCoroutine returns. The handle also keeps the routine's state for the Engine.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Routine;
		internal bool m_Done;
		// What the routine waits for before it runs on: a frame, a (scaled) time, another routine,
		// a download.
		internal int m_WaitFrame;
		internal double m_WaitTime;
		internal bool m_WaitsNull;
		internal Coroutine m_WaitRoutine;
		internal WWW m_WaitDownload;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Routine = routine;
		}
	}
}
