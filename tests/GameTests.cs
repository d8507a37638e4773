using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GameTests : EngineTest
{
	private static Level Round ()
	{
		// Loading the level first destroys every root object that is not kept. The level is then
		// built, and one frame runs its Start methods.
		Application.LoadLevel ("level1");
		Level level = Scenes.Level ("level1");
		Frames (1);
		return level;
	}

	// Game time only: up to a minute of frames, with no wait between them.
	private static void StepUntil (Func<bool> condition)
	{
		// 3000 frames at 0.02 s make 60 s of game time. No sleep is needed, since nothing here
		// waits on another thread.
		Until (condition, 3000, 0);
	}

	// Steps until the memorise countdown is over and pieces may be placed.
	private static void ToTap (Level level)
	{
		StepUntil (() => level.controller.toremembertime <= 0);
	}

	private static GameObject Piece (Level level, int digit)
	{
		// The first child of a digit's home is that digit's current piece.
		return level.homes[digit].transform.GetChild (0).gameObject;
	}

	[Fact]
	public void MusicPlaysItsClipsInTurnAndSurvivesLevelLoads ()
	{
		GameObject background = new GameObject ("BackgroundMusic");
		MusicContinue music = Scenes.Music ();
		// The pre-existing background object must already be destroyed by the time the music
		// object is built.
		Assert.False (background);
		Frames (1);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		AudioSource source = music.GetComponent<AudioSource> ();
		List<string> played = new List<string> { source.clip.name };
		// 250 frames are 5 s of game time. A clip is recorded each time the source's clip changes.
		for (int i = 0; i < 250; i++)
		{
			Engine.Step ();
			if (source.clip.name != played[played.Count - 1]) played.Add (source.clip.name);
		}
		Assert.Equal (new[] { "Theme", "Calm", "Tense", "Theme" }, played);
		// The music object must still exist after a level load.
		Application.LoadLevel ("selectionMenu");
		Assert.True (music);
	}

	[Fact]
	public void SingletonKeepsTheFirstInstanceAcrossLoads ()
	{
		Singleton first = new GameObject ("Keeper").AddComponent<Singleton> ();
		Application.LoadLevel ("MainMenu");
		Singleton copy = new GameObject ("Keeper").AddComponent<Singleton> ();
		Assert.True (first);
		// The second instance created after the load is destroyed, and the static Instance stays
		// the first one.
		Assert.False (copy);
		Assert.Same (first, Singleton.Instance);
	}

	[Fact]
	public void MainMenuClickLoadsTheSelectionMenuAndEscapeQuits ()
	{
		MainMenu menu = Scenes.MainMenu ();
		bool quit = false;
		Action onQuit = () => quit = true;
		// The quitting event shows that Quit was called. The handler is removed afterwards because
		// the event is static and shared.
		Application.quitting += onQuit;
		Frames (1);
		// Step clears released keys, so this Escape release is seen in one frame only.
		Input.releasedKeys.Add (KeyCode.Escape);
		Frames (1);
		Application.quitting -= onQuit;
		Assert.True (quit);
		menu.click ();
		Assert.Equal ("selectionMenu", Application.loadedLevelName);
		Assert.False (menu);
	}

	/// <summary>
	/// Each phase lasts one frame, because Step replaces the touches with none. Two frames after
	/// the end give the swipe time to act.
	/// </summary>
	private static void Swipe (float from, float to)
	{
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2 (from, 300) } };
		Frames (1);
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = new Vector2 (to, 300) } };
		Frames (2);
	}

	[Fact]
	public void SwipeMenuSwitchesPagesOnLongHorizontalSwipes ()
	{
		SwipeMenu swipe = Scenes.MainMenu ().GetComponent<SwipeMenu> ();
		Frames (1);
		Assert.True (swipe.Slide1.activeSelf);
		// 400 px leftward moves to the second page. A 50 px swipe changes nothing, and 400 px
		// rightward moves back.
		Swipe (500, 100);
		Assert.False (swipe.Slide1.activeSelf);
		Assert.True (swipe.Slide2.activeSelf);
		Swipe (100, 150);
		Assert.True (swipe.Slide2.activeSelf);
		Swipe (100, 500);
		Assert.True (swipe.Slide1.activeSelf);
		Assert.False (swipe.Slide2.activeSelf);
	}

	[Fact]
	public void LevelButtonLoadsAndCountsOnlyWhenUnlocked ()
	{
		Application.LoadLevel ("selectionMenu");
		unlockSetting button = Scenes.SelectionMenu ()[1];
		Frames (1);
		button.levelClick ();
		Assert.Equal ("selectionMenu", Application.loadedLevelName);
		// Level 2 is locked, so the click stays on this menu and no sprite is set.
		Assert.Null (button.GetComponent<UnityEngine.UI.Image> ().sprite);

		PlayerPrefs.SetInt ("level2", 1);
		Frames (1);
		// After level2 is set to 1 and a frame passes, the button shows its unlock sprite. A click
		// then loads the level and counts one play.
		Assert.Same (button.unlockImage, button.GetComponent<UnityEngine.UI.Image> ().sprite);
		button.levelClick ();
		Assert.Equal ("level2", Application.loadedLevelName);
		Assert.Equal (1, PlayerPrefs.GetInt ("playCounter"));
	}

	[Fact]
	public void RoundShowsMemoriseTheCountdownStartTheTapTimeThenStopsAndChecks ()
	{
		Level level = Round ();
		// During memorising, the memorise object shows and every object in gone is hidden.
		Assert.True (level.memorise.activeSelf);
		Assert.All (level.controller.gone, gone => Assert.False (gone.activeSelf));
		// When the countdown shows 10 and a frame passes, memorise hides and the gone objects
		// show.
		StepUntil (() => level.addscore.text == "10");
		Frames (1);
		Assert.False (level.memorise.activeSelf);
		Assert.All (level.controller.gone, gone => Assert.True (gone.activeSelf));
		StepUntil (() => level.addscore.text == "START");
		Assert.Equal (0, level.controller.toremembertime);
		// During tapping, the text uses the controller's font size and the gone objects are hidden
		// again.
		StepUntil (() => level.addscore.text == "13");
		Assert.Equal (level.controller.fontSize, level.addscore.fontSize);
		Assert.All (level.controller.gone, gone => Assert.False (gone.activeSelf));
		// Time runs out with nothing placed, so the round stops and the lose panel shows without
		// the win panel.
		StepUntil (() => level.addscore.text == "STOP");
		Assert.True (level.stopgame.activeSelf);
		StepUntil (() => level.losePanel.activeSelf);
		Assert.False (level.winPanel.activeSelf);
	}

	[Fact]
	public void PiecesMoveAndSlotsTakeOneOnlyAfterTheCountdown ()
	{
		Level level = Round ();
		GameObject three = Piece (level, 3);
		Vector3 home = three.transform.position;
		DragHandler handler = three.GetComponent<DragHandler> ();
		handler.OnBeginDrag (new PointerEventData ());
		Input.mousePosition = new Vector3 (1, 2, 3);
		handler.OnDrag (new PointerEventData ());
		// Before the countdown ends, dragging does not move the piece, and a drop sends it back
		// home with its digit tag.
		Assert.Equal (home, three.transform.position);
		Program.Drag (three, level.slots[0]);
		Assert.Same (level.homes[3].transform, three.transform.parent);
		Assert.Equal ("3", three.tag);

		ToTap (level);
		handler.OnBeginDrag (new PointerEventData ());
		Input.mousePosition = new Vector3 (1, 2, 3);
		handler.OnDrag (new PointerEventData ());
		Assert.Equal (new Vector3 (1, 2, 3), three.transform.position);
		Program.Drag (three, level.slots[0]);
		Assert.Same (level.slots[0].transform, three.transform.parent);
		// After the countdown, the dropped piece is tagged throw and a sound plays. Its home gets
		// a fresh piece with the same tag that still blocks raycasts.
		Assert.Equal ("throw", three.tag);
		Assert.True (level.buttonEffect.GetComponent<AudioSource> ().isPlaying);
		GameObject fresh = Piece (level, 3);
		Assert.NotSame (three, fresh);
		Assert.Equal ("3", fresh.tag);
		Assert.True (fresh.GetComponent<UnityEngine.UI.CanvasGroup> ().blocksRaycasts);
		Assert.Equal ("   -   3   -   ", level.inventoryText.text);

		// A slot that already holds a piece refuses a second one, and the 7 stays at home.
		Program.Drag (Piece (level, 7), level.slots[0]);
		Assert.Equal (1, level.slots[0].transform.childCount);
		Assert.Equal ("7", Piece (level, 7).tag);
	}

	[Fact]
	public void Slot1TakesAnAnswerPieceAndRefillsItsHome ()
	{
		// Builds by hand the objects that Slot1 needs: a home holding a piece tagged o4, and a
		// slot under an Answers object.
		GameObject home = new GameObject ("homeo4");
		GameObject piece = new GameObject ("o4") { tag = "o4" };
		piece.transform.SetParent (home.transform);
		piece.AddComponent<UnityEngine.UI.CanvasGroup> ();
		GameObject slotObject = new GameObject ("4");
		slotObject.transform.SetParent (new GameObject ("Answers").transform);
		Slot1 slot = slotObject.AddComponent<Slot1> ();
		slot.objo4 = piece;
		slot.objo4slot = home;

		// Setting the static dragged item stands in for a begin-drag.
		DragHandler.itemBeingDragged = piece;
		slot.OnDrop (new PointerEventData ());
		Assert.Same (slotObject.transform, piece.transform.parent);
		Assert.Equal ("throw", piece.tag);
		GameObject fresh = home.transform.GetChild (0).gameObject;
		Assert.Equal ("o4", fresh.tag);
		Assert.Equal ("o4", fresh.name);

		DragHandler.itemBeingDragged = fresh;
		// The slot is already full, so the fresh piece returns to its home and keeps its tag.
		slot.OnDrop (new PointerEventData ());
		Assert.Same (home.transform, fresh.transform.parent);
		Assert.Equal ("o4", fresh.tag);
	}

	[Fact]
	public void CheckCountsRightPiecesMarksTheWrongOneAndLosesAfterItsDelay ()
	{
		Level level = Round ();
		ToTap (level);
		Program.Drag (Piece (level, 3), level.slots[0]);
		Program.Drag (Piece (level, 9), level.slots[1]);
		// 3 is right in the first slot and 9 is wrong in the second.
		level.solution.checkit ();
		Frames (1);
		Assert.Equal (1, level.controller.beforeclear);
		// The right piece gets no child marker. The wrong one gets an allwrong marker scaled to
		// 1.1.
		Assert.Equal (0, level.slots[0].transform.GetChild (0).childCount);
		Transform marker = level.slots[1].transform.GetChild (0).GetChild (0);
		Assert.Equal ("allwrong", marker.tag);
		Assert.Equal (1.1f, marker.localScale.x, 3);
		// The loss shows between 70 and 80 frames, that is 1.4 to 1.6 s, after the check.
		Frames (70);
		Assert.False (level.losePanel.activeSelf);
		Frames (10);
		Assert.True (level.losePanel.activeSelf);
		Assert.False (level.winPanel.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("level2"));
	}

	[Fact]
	public void AllRightPiecesWinAfterItsDelayAndUnlockTheNextLevel ()
	{
		Level level = Round ();
		ToTap (level);
		string answer = Scenes.answers["level1"];
		// Subtracting '0' turns each answer character into its digit; for example '3' - '0' is 3.
		for (int i = 0; i < answer.Length; i++) Program.Drag (Piece (level, answer[i] - '0'), level.slots[i]);
		// No checkit call is made here; filling the slots alone leads to a beforeclear of 3.
		Frames (2);
		Assert.Equal (3, level.controller.beforeclear);
		// The win shows between 20 and 30 frames, that is 0.4 to 0.6 s, and unlocks level 2.
		Frames (20);
		Assert.False (level.winPanel.activeSelf);
		Frames (10);
		Assert.True (level.winPanel.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("level2"));
	}

	[Fact]
	public void ResetClearsPiecesAndMarkersAndRestoresTheTimers ()
	{
		Level level = Round ();
		ToTap (level);
		Program.Drag (Piece (level, 9), level.slots[0]);
		level.solution.checkit ();
		Frames (1);
		Assert.Single (GameObject.FindGameObjectsWithTag ("allwrong"));
		// Setting resetit to 1 triggers the reset on the next frame. The reset removes thrown
		// pieces and markers, restores both timers and sets resetit back to 0.
		level.controller.resetit = 1;
		Frames (1);
		Assert.Empty (GameObject.FindGameObjectsWithTag ("throw"));
		Assert.Empty (GameObject.FindGameObjectsWithTag ("allwrong"));
		Assert.Equal (30f, level.controller.totaptime);
		Assert.Equal (14f, level.controller.remembertime);
		Assert.Equal (0, level.controller.resetit);
		Assert.Equal (1, PlayerPrefs.GetInt ("cancheck"));
	}

	[Fact]
	public void PauseFreezesTheTimersAndResumeRestartsThem ()
	{
		Level level = Round ();
		Assert.False (level.pausePanel.activeSelf);
		// While paused, the controller's time does not move across 10 frames. After resume it
		// advances again.
		level.stopMoment.OnMouseDown ();
		float time = level.controller.time;
		Frames (10);
		Assert.True (level.pausePanel.activeSelf);
		Assert.Equal (time, level.controller.time);
		level.resume.OnMouseDown ();
		Frames (1);
		Assert.False (level.pausePanel.activeSelf);
		Assert.True (level.controller.time > time);
	}

	[Fact]
	public void BinDestroysOnlyThrownPieces ()
	{
		Level level = Round ();
		ToTap (level);
		GameObject thrown = Piece (level, 3);
		Program.Drag (thrown, level.slots[0]);
		GameObject fresh = Piece (level, 3);
		// The bin gets each piece's collider as a trigger: the fresh piece survives and the thrown
		// one is destroyed.
		level.bin.SendMessage ("OnTriggerEnter2D", fresh.GetComponent<Collider2D> ());
		level.bin.SendMessage ("OnTriggerEnter2D", thrown.GetComponent<Collider2D> ());
		Assert.True (fresh);
		Assert.False (thrown);
	}

	[Fact]
	public void HintPaintsTheIconBlueWhenAPieceIsLetGoInIt ()
	{
		Level level = Round ();
		GameObject one = Piece (level, 1);
		DragHandler handler = one.GetComponent<DragHandler> ();
		handler.OnBeginDrag (new PointerEventData ());
		// A piece that leaves the hint area before it is let go leaves the icon white. Letting go
		// while still inside turns it blue.
		level.hint.SendMessage ("OnTriggerStay2D", one.GetComponent<Collider2D> ());
		level.hint.SendMessage ("OnTriggerExit2D", one.GetComponent<Collider2D> ());
		handler.OnEndDrag (new PointerEventData ());
		Assert.Equal (Color.white, level.icon.color);

		handler.OnBeginDrag (new PointerEventData ());
		level.hint.SendMessage ("OnTriggerStay2D", one.GetComponent<Collider2D> ());
		handler.OnEndDrag (new PointerEventData ());
		Assert.Equal (Color.blue, level.icon.color);
	}

	[Fact]
	public void ReturnMainMenuGoesBackOnEscapeAndOnClick ()
	{
		Level level = Round ();
		// Step never clears held keys, so the test clears them itself after this frame.
		Input.heldKeys.Add (KeyCode.Escape);
		Frames (1);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		// Going back to the main menu destroys the level's canvas.
		Assert.False (level.canvas);

		Input.heldKeys.Clear ();
		Application.LoadLevel ("selectionMenu");
		new GameObject ("Back").AddComponent<ReturnMainMenu> ().click ();
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AdsAndAnalyticsLogWhatTheyAreGiven ()
	{
		Level level = Round ();
		Frames (1);
		Assert.Contains ("HandleAdLoaded event received.", Log ());
		// Splitting on the text and subtracting one counts its occurrences, which must be exactly
		// two.
		Assert.Equal (2, Log ().Split ("GoogleAnalyticsV3 LogScreen com.DrabeRa.Remember Me level1").Length - 1);
		level.ads.RequestInterstitial ();
		// Showing before a frame has passed logs that the interstitial is not ready. After a
		// frame, showing it logs the loaded, opened, closing and closed events.
		level.ads.ShowInterstitial ();
		Assert.Contains ("Interstitial is not ready yet.", Log ());
		Frames (1);
		level.ads.ShowInterstitial ();
		foreach (string handled in new[] { "Loaded", "Opened", "Closing", "Closed" })
			Assert.Contains ("HandleInterstitial" + handled + " event received", Log ());
	}
}
