// Stand-in for UnityEngine.Camera: a perspective (or orthographic) view of the screen's size,
// projecting between world and screen points; nothing is rendered.
namespace UnityEngine
{
	public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public DepthTextureMode depthTextureMode;

		/// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled) return camera;
				}
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }

		public int pixelHeight { get { return Screen.height; } }

		// Pixels per world unit at distance 1 (perspective) or in all depths (orthographic).
		float Scale { get { return orthographic ? pixelHeight / (2f * orthographicSize) : pixelHeight / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float f = orthographic ? Scale : Scale / local.z;
			return new Vector3(pixelWidth / 2f + local.x * f, pixelHeight / 2f + local.y * f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float f = orthographic ? Scale : Scale / position.z;
			var local = new Vector3((position.x - pixelWidth / 2f) / f, (position.y - pixelHeight / 2f) / f, position.z);
			return transform.position + transform.rotation * local;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic)
				return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
			var local = new Vector3((position.x - pixelWidth / 2f) / Scale, (position.y - pixelHeight / 2f) / Scale, 1f);
			return new Ray(transform.position, transform.rotation * local);
		}
	}
}
