// Stand-in for UnityEngine.Matrix4x4: a 4x4 transform with its inverse and point mapping.
namespace UnityEngine
{
	public struct Matrix4x4
	{
		readonly float[] m;

		Matrix4x4(float[] values) { m = values; }

		/// <summary>
		/// A default-constructed matrix reads as the identity in this stub, whereas Unity's default
		/// Matrix4x4 is all zeros.
		/// </summary>
		float[] Values { get { return m ?? identity.m; } }

		public float this[int row, int column] { get { return Values[row * 4 + column]; } }

		public static Matrix4x4 identity { get { return new Matrix4x4(new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }); } }

		public static Matrix4x4 Scale(Vector3 s) { return new Matrix4x4(new float[] { s.x, 0, 0, 0, 0, s.y, 0, 0, 0, 0, s.z, 0, 0, 0, 0, 1 }); }

		public Vector3 MultiplyPoint3x4(Vector3 p)
		{
			float[] a = Values;
			return new Vector3(a[0] * p.x + a[1] * p.y + a[2] * p.z + a[3], a[4] * p.x + a[5] * p.y + a[6] * p.z + a[7], a[8] * p.x + a[9] * p.y + a[10] * p.z + a[11]);
		}

		// Gauss-Jordan elimination with partial pivoting.
		public Matrix4x4 inverse
		{
			get
			{
				var a = (float[])Values.Clone();
				float[] inv = identity.m;
				for (int col = 0; col < 4; col++)
				{
					int pivot = col;
					for (int r = col + 1; r < 4; r++) if (System.Math.Abs(a[r * 4 + col]) > System.Math.Abs(a[pivot * 4 + col])) pivot = r;
					if (System.Math.Abs(a[pivot * 4 + col]) < 1e-12f) return new Matrix4x4(new float[16]);
					for (int k = 0; k < 4; k++)
					{
						(a[col * 4 + k], a[pivot * 4 + k]) = (a[pivot * 4 + k], a[col * 4 + k]);
						(inv[col * 4 + k], inv[pivot * 4 + k]) = (inv[pivot * 4 + k], inv[col * 4 + k]);
					}
					float d = a[col * 4 + col];
					for (int k = 0; k < 4; k++) { a[col * 4 + k] /= d; inv[col * 4 + k] /= d; }
					for (int r = 0; r < 4; r++)
					{
						if (r == col) continue;
						float f = a[r * 4 + col];
						for (int k = 0; k < 4; k++) { a[r * 4 + k] -= f * a[col * 4 + k]; inv[r * 4 + k] -= f * inv[col * 4 + k]; }
					}
				}
				return new Matrix4x4(inv);
			}
		}
	}
}
