using System.Collections.Generic;

namespace GalneLor {
	/// <summary>
	/// Binary min-heap: Pop returns the smallest element by T's own order. Equal elements come
	/// out in an order fixed by the sequence of calls.
	/// </summary>
	public class BinaryPriorityQueue<T> : IPriorityQueue {
		readonly List<T> m_Heap = new List<T>();
		readonly IComparer<T> m_Comparer = Comparer<T>.Default;

		public int Count {
			get { return m_Heap.Count; }
		}

		/// <summary>
		/// Returns the index the element ends up at.
		/// </summary>
		public int Push(object O) {
			m_Heap.Add((T)O);
			return SiftUp(m_Heap.Count - 1);
		}

		public object Pop() {
			T top = m_Heap[0];
			int last = m_Heap.Count - 1;
			m_Heap[0] = m_Heap[last];
			m_Heap.RemoveAt(last);
			if (last > 0)
				SiftDown(0);
			return top;
		}

		public object Peek() {
			return m_Heap[0];
		}

		/// <summary>
		/// Restores the order after the element at index i changed.
		/// </summary>
		public void Update(int i) {
			SiftDown(SiftUp(i));
		}

		int SiftUp(int i) {
			while (i > 0) {
				int parent = (i - 1) / 2;
				if (m_Comparer.Compare(m_Heap[i], m_Heap[parent]) >= 0)
					break;
				Swap(i, parent);
				i = parent;
			}
			return i;
		}

		void SiftDown(int i) {
			while (true) {
				int smallest = i;
				int left = 2 * i + 1;
				int right = left + 1;
				if (left < m_Heap.Count && m_Comparer.Compare(m_Heap[left], m_Heap[smallest]) < 0)
					smallest = left;
				if (right < m_Heap.Count && m_Comparer.Compare(m_Heap[right], m_Heap[smallest]) < 0)
					smallest = right;
				if (smallest == i)
					return;
				Swap(i, smallest);
				i = smallest;
			}
		}

		void Swap(int i, int j) {
			T tmp = m_Heap[i];
			m_Heap[i] = m_Heap[j];
			m_Heap[j] = tmp;
		}
	}
}
