// Stand-in for the Unity engine: Camera, Renderer, SpriteRenderer, ParticleSystem and Canvas (nothing is drawn).
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>
		/// Assumes an orthographic, unrotated camera; Unity also handles rotation and perspective.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(
				c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
				c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize,
				c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(
				((p.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * Screen.width,
				((p.y - c.y) / orthographicSize + 1f) / 2f * Screen.height,
				p.z - c.z);
		}
	}

	public class Renderer : Component
	{
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public sealed class ParticleSystemRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float startSpeed = 5f;

		/// <summary>
		/// Play, Clear and Simulate do nothing; Unity plays, clears and simulates particles.
		/// </summary>
		public void Play()
		{
		}

		public void Clear()
		{
		}

		public void Simulate(float t, bool withChildren, bool restart)
		{
		}
	}

	public sealed class Canvas : Behaviour
	{
		public float scaleFactor = 1f;
	}
}
