using UnityEngine;

/// <summary>
/// Starts the game on the stand-in engine and plays a short session with the pointer, as a person would.
/// The game's log goes to standard output; each step is announced with a line "== ...".
/// </summary>
public static class Program
{
	public static int Main()
	{
		Host.Reset();
		Levels.register();
		Host.Start();

		step("credits");
		click("credits");
		Host.Step(1);
		step("start");
		click("start_from_menu");
		Host.Step(5);

		step("walk");
		click(20, 0);
		Host.Step(4);

		for(int i = 0; i < 8 && GameObject.Find("enemy") != null; i++) {
			step("chain fire, ice");
			chain("fire", "ice");
			step("cast at the enemy");
			click("enemy");
			Host.Step(3.5f);
		}

		step("chain air");
		chain("air");
		step("cast at the bird");
		click("bird");
		Host.Step(5);
		step("loot the bird");
		click("bird");
		Host.Step(9);

		step("open the inventory");
		click("inventorybutton");
		step("press slot 1 twice");
		click("slot1");
		click("slot1");
		step("close the inventory");
		click("inventorybutton");
		step("chain the object rune");
		chain("objectrune");
		step("cast at oneself");
		click("playerchar");
		Host.Step(1);

		step("walk into the level trigger");
		click("leveltrigger");
		Host.Step(12);

		step("end");
		return 0;
	}

	static void step(string name)
	{
		System.Console.WriteLine("== " + name);
	}

	// Where the pointer must be to reach the object: through the HUD camera for HUD objects, else the main one.
	static Vector2 pointerAt(string name)
	{
		Vector3 p = GameObject.Find(name).transform.position;
		return new Vector2(p.x >= Levels.hudX / 2 ? p.x - Levels.hudX : p.x, p.z);
	}

	static void click(string name)
	{
		Vector2 p = pointerAt(name);
		click(p.x, p.y);
	}

	static void click(float x, float y)
	{
		Host.Pointer(x, y, true);
		Host.Step(0.1f);
		Host.Pointer(x, y, false);
		Host.Step(0.1f);
	}

	// Press the first rune, move over the others, release on the last.
	static void chain(params string[] runes)
	{
		for(int i = 0; i < runes.Length; i++) {
			Vector2 p = pointerAt(runes[i]);
			Host.Pointer(p.x, p.y, true);
			Host.Step(0.1f);
		}
		Vector2 last = pointerAt(runes[runes.Length - 1]);
		Host.Pointer(last.x, last.y, false);
		Host.Step(0.1f);
	}
}
