/*
 * Builds jagged arrays level by level. MakeArray<int[][]>(2, 3) gives two int[3] rows. Levels
 * beyond the given dims stay null, so MakeArray<int[][]>(2) holds two nulls.
 */
using System;

namespace java.util {

	public class JTool {

		public static T MakeArray<T>(params int[] dims) {
			return (T)(object)Make(typeof(T), dims, 0);
		}

		private static Array Make(Type type, int[] dims, int d) {
			Type elem = type.GetElementType();
			Array a = Array.CreateInstance(elem, dims[d]);
			if (d + 1 < dims.Length && elem.IsArray) {
				for (int i = 0; i < dims[d]; i++) {
					a.SetValue(Make(elem, dims, d + 1), i);
				}
			}
			return a;
		}
	}
}
