// Stand-in for Unity (UnityEngine): renderers, meshes, particles and projectors that hold their state and draw nothing; not the real engine.
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Renderer : Component
	{
		static readonly ConditionalWeakTable<Material, Renderer> instances = new ConditionalWeakTable<Material, Renderer>();
		Material mat;

		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		// Like Unity, the first read gives this renderer its own copy of the material (a blank one if it holds none).
		public Material material
		{
			get
			{
				if (mat == null || !instances.TryGetValue(mat, out var owner) || owner != this)
				{
					mat = mat == null ? new Material(Shader.Find("Standard")) : new Material(mat) { name = mat.name + " (Instance)" };
					instances.AddOrUpdate(mat, this);
				}
				return mat;
			}
			set { mat = value; if (value != null) instances.AddOrUpdate(value, this); }
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer { }

	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class TrailRenderer : Renderer
	{
		public void Clear() { }
	}

	public class LineRenderer : Renderer
	{
		Vector3[] points = new Vector3[0];
		public int positionCount { get => points.Length; set => System.Array.Resize(ref points, value); }
		public void SetPositions(Vector3[] positions) { for (int i = 0; i < points.Length && i < positions.Length; i++) points[i] = positions[i]; }
	}

	// a mesh's geometry only (no normals, uvs or sub-meshes): what the stand-in's mesh collider hits
	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public int[] triangles { get; set; } = new int[0];
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
	}

	public class ParticleSystem : Component
	{
		float startSize = 1f, shapeRadius = 1f;

		public struct MainModule
		{
			readonly ParticleSystem system;
			internal MainModule(ParticleSystem system) { this.system = system; }
			public float startSizeMultiplier { get => system.startSize; set => system.startSize = value; }
		}

		public struct ShapeModule
		{
			readonly ParticleSystem system;
			internal ShapeModule(ParticleSystem system) { this.system = system; }
			public float radius { get => system.shapeRadius; set => system.shapeRadius = value; }
		}

		public MainModule main => new MainModule(this);
		public ShapeModule shape => new ShapeModule(this);
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Clear() { }
	}

	public sealed class Projector : Behaviour
	{
		Material mat;
		// A projector from a scene or prefab holds a material: a blank one when none was given.
		public Material material { get => mat ??= new Material(Shader.Find("Standard")); set => mat = value; }
		public float orthographicSize { get; set; } = 10f;
	}
}
