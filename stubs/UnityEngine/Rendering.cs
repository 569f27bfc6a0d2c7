// Stand-ins for UnityEngine's rendering parts, which hold their state and draw nothing: Renderer
// (MeshRenderer, SkinnedMeshRenderer), Material, Texture (Texture2D reads no pixels), Light and
// ParticleSystem.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public void ReadPixels(Rect source, int destX, int destY) { }
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		public Color color = Color.white;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			renderQueue = source.renderQueue;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		Material instance;

		public bool enabled = true;
		public Material sharedMaterial;

		/// <summary>The renderer's own copy of its shared material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (instance == null && sharedMaterial != null)
				{
					instance = new Material(sharedMaterial);
					instance.name = sharedMaterial.name + " (Instance)";
					sharedMaterial = instance;
				}
				return instance;
			}
			set { sharedMaterial = instance = value; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1f;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component { }
}
