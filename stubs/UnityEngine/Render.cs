// Stands in for the Unity engine's API: Mesh, MeshFilter, Renderer, MeshRenderer, Material, AudioClip, AudioSource (plain data holders).
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Renderer : Component
	{
		public int sortingOrder { get; set; }
		public Material material { get; set; }
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		internal Material() { }
	}

	public sealed class AudioClip : Object
	{
		internal AudioClip() { }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		/// <summary>
		/// This plays nothing and leaves isPlaying as it was. Unity plays the clip once through
		/// this source.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}
}
