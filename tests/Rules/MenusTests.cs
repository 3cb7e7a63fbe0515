/*
 * Drives real menu objects in a started scene. EngineHost lets time pass and injects a screen
 * press, and each test checks which panels end up visible or enabled.
 */
using UnityEngine;
using Xunit;

namespace Rules;

[Collection("Rules")]
public class MenusTests {
	[Fact]
	public void InScalableModeThePauseMenuStillSlidesOutAndSwitchesOff() {
		World.Scene();
		Controller.c.isScalableMode = true;
		MainGUI main = Object.FindObjectOfType<MainGUI>();
		main.ShowPauseGUI();
		// Each one-second wait lets the slide animation finish before the next step, so the check
		// sees the final state.
		EngineHost.Wait(1f);
		main.HidePauseGUI();
		EngineHost.Wait(1f);
		Assert.False(PauseMenuGui.pmgui.enabled);
	}

	[Fact]
	public void StoreAndChallengeDialogsTakeATapOnTheirPanelAsScaledOnScreen() {
		World.Scene();
		StoreGUIController store = PauseMenuGui.pmgui.storeGUIController;
		DailyChallengeDialogController challenge = PauseMenuGui.pmgui.daillyChallengeDialogController;
		// A canvas scaled 2: the 900 x 1300 panels cover the whole 1080 x 1920 screen.
		store.GetComponentInParent<Canvas>().scaleFactor = 2f;
		store.ShowStoreDialog();
		challenge.ShowDailyChallengeDialog();
		// The press lands inside the area the scaled panels cover, so both dialogs treat it as a
		// tap on their panel and stay open.
		EngineHost.Press(60f, 300f);
		Assert.True(store.IsVisible());
		Assert.True(challenge.gameObject.activeSelf);
	}
}
