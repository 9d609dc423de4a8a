using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's levels on the stand-in and plays the pointer as a person would.
/// </summary>
public static class Play
{
	/// <summary>The start menu, as the game starts.</summary>
	public static void menu()
	{
		Host.Reset();
		Random.seed = 7;
		Levels.register();
		Host.Start();
		Host.Step(0.1f);
	}

	/// <summary>The island, loaded and started.</summary>
	public static void island()
	{
		menu();
		Application.LoadLevel(1);
		Host.Step(1.5f);
	}

	// Runs the action and gives what the game logged meanwhile.
	public static string log(System.Action action)
	{
		System.IO.TextWriter old = System.Console.Out;
		System.IO.StringWriter w = new System.IO.StringWriter();
		System.Console.SetOut(w);
		try { action(); } finally { System.Console.SetOut(old); }
		return w.ToString();
	}

	public static GameObject find(string name)
	{
		return GameObject.Find(name);
	}

	/// <summary>The pointer position over an object, through the HUD camera for HUD objects.</summary>
	public static Vector2 at(GameObject go)
	{
		Vector3 p = go.transform.position;
		return new Vector2(p.x >= Levels.hudX / 2 ? p.x - Levels.hudX : p.x, p.z);
	}

	public static void press(GameObject go)
	{
		Vector2 p = at(go);
		Host.Pointer(p.x, p.y, true);
		Host.Step(0.1f);
	}

	public static void release()
	{
		Host.Pointer(Input.mousePosition.x, Input.mousePosition.y, false);
		Host.Step(0.1f);
	}

	public static void click(GameObject go)
	{
		press(go);
		release();
	}

	public static void click(float x, float y)
	{
		Host.Pointer(x, y, true);
		Host.Step(0.1f);
		Host.Pointer(x, y, false);
		Host.Step(0.1f);
	}

	/// <summary>Presses the first rune, moves over the others and releases on the last.</summary>
	public static void chain(params string[] runes)
	{
		for(int i = 0; i < runes.Length; i++) {
			press(find(runes[i]));
		}
		release();
	}
}
