// Stand-in for Unity's engine (not Unity's code): renderers, materials, shaders, textures, meshes and the
// legacy particle emitter and animator. Nothing is drawn: they keep what the game sets on them.
namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object
	{
		public Material(Shader shader)
		{
			name = "";
		}
	}

	public class Texture2D : Object
	{
		public Texture2D(int width, int height)
		{
			name = "";
		}

		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class Mesh : Object
	{
		public Mesh() { name = ""; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;

		// A box the size of the object's scale, around its position.
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[0];

		public void SetColors(Color start, Color end) { }
		public void SetWidth(float start, float end) { }
		public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class ParticleAnimator : Component
	{
		Color[] colors = { Color.white, Color.white, Color.white, Color.white, Color.white };

		// The five colours the particles pass through.
		public Color[] colorAnimation
		{
			get { return colors; }
			set { colors = value; }
		}
	}
}
