/*
 * Object queue contract with push, pop, peek and an index-based Update.
 */
namespace GalneLor
{
	public interface IPriorityQueue
	{
		int Push(object O);
		object Pop();
		object Peek();
		void Update(int i);
	}
}
