// Stand-in for the Unity engine: renderers, materials, meshes, the legacy Animation and GUI, quality and
// device settings. They hold what is set on them; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Color color = Color.white;
		public readonly Dictionary<string, Vector2> Offsets = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) { Offsets[propertyName] = offset; }
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];

		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; }

		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
	}

	public enum WrapMode { Default, Once, Loop }

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public bool isPlaying;

		/// <summary>
		/// Play only sets isPlaying, which stays true until Stop; in Unity it turns false when a
		/// non-looping clip ends.
		/// </summary>
		public bool Play() { isPlaying = true; return true; }

		public void Stop() { isPlaying = false; }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class GUIStyle { }

	public static class GUI
	{
		public static string TextField(Rect position, string text, GUIStyle style) { return text; }
	}

	public enum QualityLevel { Fastest }

	public static class QualitySettings
	{
		public static QualityLevel currentLevel;
	}

	public static class iPhoneSettings
	{
		public static bool screenCanDarken = true;
	}
}
