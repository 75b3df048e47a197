/*
 * Keeps objects in a list behind vector-style methods; the first and last element accessors throw
 * ArgumentOutOfRangeException when the list is empty.
 */
using System;
using System.Collections.Generic;

namespace bririlin.unity.util {

	public class FastVector {

		private List<object> list_ = new List<object>();

		public object FirstElement() {
			return list_[0];
		}

		public object LastElement() {
			return list_[list_.Count - 1];
		}

		public void InsertElementAt(object o, int index) {
			list_.Insert(index, o);
		}

		public void RemoveAllElements() {
			list_.Clear();
		}

		public void RemoveElementAt(int index) {
			list_.RemoveAt(index);
		}

		public int Size() {
			return list_.Count;
		}
	}
}
