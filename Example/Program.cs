// The game's start: it does the engine's part (see stubs/UnityEngine). It loads each scene that the
// scripts ask for, steps frames, and sends what a player would: button clicks, Escape, and the pieces
// named by DIGITS dragged into the slots in order. Run: dotnet run --project Example -- DIGITS
// The account panel: dotnet run --project Example -- panel BUTTON [VALUE ...] ... presses LoginPanel's
// buttons in order, each after the values that follow it are typed into its InputFields.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	private static string built = "";
	private static bool quit;

	// Each button of the account panel: what its callback logs first, then the InputFields that it reads.
	private static readonly Dictionary<string, string[]> buttons = new Dictionary<string, string[]> {
		{ "playAsGuest", new[] { "DrabeRa.loginAsGuest" } },
		{ "signupDrabeRa", new[] { "DrabeRa.signupAACallBack", "signupEmail", "signupPwd" } },
		{ "loginDrabeRa", new[] { "DrabeRa.loginDrabeRa", "loginEmail", "loginPwd" } },
		{ "changeDisplayName", new[] { "DrabeRa.changeNameCallBack", "displayName" } },
		{ "logoutDrabeRa", new[] { "DrabeRa.logout" } },
		{ "loginFB", new[] { "DrabeRa.loginFBCallBack" } },
	};
	private static LogWriter log;

	public static void Main (string[] args)
	{
		if (args.Length > 0 && args[0] == "panel")
		{
			Panel (args);
			return;
		}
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

	// The account panel's scene: its Start signs in as guest, then each named button is pressed in turn.
	private static void Panel (string[] args)
	{
		Console.SetOut (log = new LogWriter ());
		Application.LoadLevel ("LoginPanel");
		Press ("playAsGuest", () => { });
		for (int i = 1; i < args.Length; i++)
		{
			string button = args[i];
			for (int field = 1; field < buttons[button].Length; field++)
				((InputField)typeof (LoginPanel).GetField (buttons[button][field]).GetValue (Scenes.loginPanel)).text = args[++i];
			Console.WriteLine ("Press " + button);
			Press (button, () => typeof (LoginPanel).GetMethod (button).Invoke (Scenes.loginPanel, null));
		}
	}

	// Clicks, then steps frames a little apart until the button's callback has logged, or the time is up.
	private static void Press (string button, Action click)
	{
		int start = log.Length;
		click ();
		if (!Frames (1000, () => log.IndexOf (buttons[button][0], start) >= 0, 10))
			Console.WriteLine ("No callback from " + button + " in time");
	}

	/// <summary>Steps up to count frames, until the condition holds, loading each scene that a script asks for.</summary>
	private static bool Frames (int count, Func<bool> until = null, int sleep = 0)
	{
		for (int i = 0; i < count && !quit; i++)
		{
			if (Application.loadedLevelName != built)
			{
				built = Application.loadedLevelName;
				Console.WriteLine ("Level loaded: " + built);
				Scenes.Build (built);
			}
			if (until != null && until ()) return true;
			Engine.Step ();
			Thread.Sleep (sleep);
		}
		return false;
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

	// Passes what the scripts log on to the console and keeps it, so that a press can wait for its callback.
	private class LogWriter : TextWriter
	{
		private readonly StringBuilder text = new StringBuilder ();
		private readonly TextWriter console = Console.Out;

		public override Encoding Encoding { get { return console.Encoding; } }

		public int Length { get { lock (text) return text.Length; } }

		public int IndexOf (string value, int start)
		{
			lock (text) return text.ToString ().IndexOf (value, start);
		}

		public override void Write (char value)
		{
			Write (value.ToString ());
		}

		public override void Write (string value)
		{
			lock (text) text.Append (value);
			console.Write (value);
		}
	}
}
