// Stand-in for Unity (UnityEngine): cameras (projection math only) and canvases, drawing nothing; not the real engine.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public RenderTexture targetTexture { get; set; }
		public int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
		public int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

		public static Camera main
		{
			get
			{
				foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		/// <summary>
		/// Draws nothing in this stub, while Unity's Camera.Render renders the camera's view into
		/// its target.
		/// </summary>
		public void Render() { }

		Vector2 HalfView(float depth)
		{
			float h = orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * pixelWidth / pixelHeight, h);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			var half = HalfView(p.z);
			return new Vector3((p.x / half.x + 1f) * 0.5f * pixelWidth, (p.y / half.y + 1f) * 0.5f * pixelHeight, p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			var half = HalfView(position.z);
			var p = new Vector3((position.x / pixelWidth * 2f - 1f) * half.x, (position.y / pixelHeight * 2f - 1f) * half.y, position.z);
			return transform.position + transform.rotation * p;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.forward : origin - transform.position);
		}
	}

	public sealed class Canvas : Behaviour
	{
		public float scaleFactor { get; set; } = 1f;
		/// <summary>
		/// Does nothing here, while Unity rebuilds the layout of every canvas.
		/// </summary>
		public static void ForceUpdateCanvases() { }
	}
}
