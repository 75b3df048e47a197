/*
 * Holds a mutable float 3D vector whose components Set overwrites in place.
 */
using System;

namespace bririlin.unity.m3d4.util3d {

	public class Vector3D {

		public float x;
		public float y;
		public float z;

		public void Set(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}
}
