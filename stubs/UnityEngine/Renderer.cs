// Stands in for the Unity engine: renderers, materials and textures, which hold their values; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_materials = { new Material() };

		// As in the engine, the first use gives the renderer its own copies, so a clone's changes stay its own.
		public Material[] materials
		{
			get
			{
				if (System.Array.Exists(m_materials, m => m.owner != this))
					m_materials = System.Array.ConvertAll(m_materials, m => new Material(m) { owner = this });
				return m_materials;
			}
		}
		public Material material { get { return materials[0]; } }
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }
	public class MeshFilter : Component { }

	public class Material : Object
	{
		public Color color = Color.white;
		public int renderQueue = 2000;
		public Texture mainTexture;
		internal Renderer owner;

		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; renderQueue = source.renderQueue; mainTexture = source.mainTexture; }
	}

	public class Texture : Object { }

	public class TextMesh : Component
	{
		public string text = "";
	}
}
