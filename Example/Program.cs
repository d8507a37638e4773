// The game's start: it does the engine's part (see stubs/UnityEngine). It loads each scene that the
// scripts ask for, steps frames, and sends what a player would: button clicks, Escape, and the pieces
// named by DIGITS dragged into the slots in order. Run: dotnet run --project Example -- DIGITS
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
	private static string built = "";
	private static bool quit;

	public static void Main (string[] args)
	{
		string digits = args.Length > 0 ? args[0] : Scenes.answers["level1"];
		Application.quitting += () => quit = true;
		// The first level is open from the start.
		PlayerPrefs.SetInt ("level1", 1);

		Application.LoadLevel ("Music");
		Frames (1);
		// The guest sign-in's callback comes once the account server answers or refuses.
		Frames (300, () => PlayerPrefs.GetString ("AAID") != "", 10);
		Scenes.mainMenu.click ();
		Frames (1);
		Scenes.levelButtons[0].levelClick ();
		Frames (1);

		Level level = Scenes.level;
		if (level.memorise.activeSelf) Console.WriteLine ("Screen shows: memorise");
		string shown = "";
		Frames (2000, () => {
			if (level.addscore.text != shown) Console.WriteLine ("Screen shows: " + (shown = level.addscore.text));
			return shown == "START";
		});
		for (int i = 0; i < digits.Length && i < level.slots.Length; i++)
		{
			Drag (level.homes[digits[i] - '0'].transform.GetChild (0).gameObject, level.slots[i]);
			Frames (1);
		}
		Console.WriteLine ("Inventory: " + level.inventoryText.text);
		// With fewer pieces than slots the check comes when the time runs out.
		Frames (2000, () => level.winPanel.activeSelf || level.losePanel.activeSelf);
		Console.WriteLine ("Marked wrong: " + GameObject.FindGameObjectsWithTag ("allwrong").Length);
		Console.WriteLine ("Panel shown: " + (level.winPanel.activeSelf ? "winPanel" : level.losePanel.activeSelf ? "losePanel" : "none"));

		// Back to the main menu and on to the selection menu, where a win has unlocked the next level.
		Escape ();
		Scenes.mainMenu.click ();
		Frames (1);
		foreach (unlockSetting button in Scenes.levelButtons)
			Console.WriteLine (button.name + (button.GetComponent<UnityEngine.UI.Image> ().sprite ? " unlocked" : " locked"));
		Scenes.levelButtons[1].levelClick ();
		Frames (1);
		Escape ();
		// Escape in the main menu quits.
		Input.releasedKeys.Add (KeyCode.Escape);
		Frames (1);
		Console.WriteLine (quit ? "Quit" : "Still running");
	}

	/// <summary>Steps up to count frames, until the condition holds, loading each scene that a script asks for.</summary>
	private static void Frames (int count, Func<bool> until = null, int sleep = 0)
	{
		for (int i = 0; i < count && !quit; i++)
		{
			if (Application.loadedLevelName != built)
			{
				built = Application.loadedLevelName;
				Console.WriteLine ("Level loaded: " + built);
				Scenes.Build (built);
			}
			if (until != null && until ()) return;
			Engine.Step ();
			Thread.Sleep (sleep);
		}
	}

	// Drag and drop as the event system sends it: begin, drag to the slot, drop on it, end.
	public static void Drag (GameObject piece, GameObject slot)
	{
		Console.WriteLine ("Drag piece " + piece.name + " to slot " + slot.name);
		PointerEventData eventData = new PointerEventData ();
		DragHandler handler = piece.GetComponent<DragHandler> ();
		handler.OnBeginDrag (eventData);
		Input.mousePosition = slot.transform.position;
		handler.OnDrag (eventData);
		slot.GetComponent<Slot> ().OnDrop (eventData);
		handler.OnEndDrag (eventData);
	}

	// Escape held for a frame (ReturnMainMenu goes back), then let go while the main menu loads.
	private static void Escape ()
	{
		Input.heldKeys.Add (KeyCode.Escape);
		Frames (1);
		Input.heldKeys.Remove (KeyCode.Escape);
		Input.releasedKeys.Add (KeyCode.Escape);
		Engine.Step ();
		Frames (1);
	}
}
