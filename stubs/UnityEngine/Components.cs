// Stand-in for Unity's engine (not Unity's code): Rigidbody and its constraints, Gizmos, PlayerPrefs.
// A rigidbody here only keeps its constraints (no gravity, no forces).
namespace UnityEngine
{
	[System.Flags]
	public enum RigidbodyConstraints
	{
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
	}

	// Gizmos are drawn in the editor only; here they do nothing.
	public static class Gizmos
	{
		public static Color color;
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public static class PlayerPrefs
	{
		// The preferences file that Save writes.
		public static string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "playerprefs.txt");

		// The game sets no keys, so the file holds none.
		public static void Save()
		{
			System.IO.File.WriteAllText(path, "");
		}
	}
}
