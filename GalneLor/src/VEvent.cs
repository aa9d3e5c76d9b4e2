using System;

namespace GalneLor {
	/// <summary>
	/// An event of the sweep, which runs towards larger y. Events come in order of the sweep
	/// position at which they happen, then of x.
	/// </summary>
	public abstract class VEvent : IComparable<VEvent> {
		public abstract Vector2Ddbl GetCenter();

		/// <summary>
		/// The sweep position (y) at which the event happens.
		/// </summary>
		public abstract double GetLowestLevel();

		public int CompareTo(VEvent other) {
			int res = GetLowestLevel().CompareTo(other.GetLowestLevel());
			return res != 0 ? res : GetCenter().x.CompareTo(other.GetCenter().x);
		}
	}
}
