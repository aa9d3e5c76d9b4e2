// Stand-in for UnityEngine's SystemInfo: the machine's processor count.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		public static int processorCount
		{
			get { return Environment.ProcessorCount; }
		}
	}
}
