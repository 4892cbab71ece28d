/*
 * Checks that MainMenu, after one engine step, shows buttons and lights feather renderers to match
 * saved PlayerPrefs values, and that a stage press loads its level after a delay. The constructor
 * wires five buttons and eight renderers into the menu's fields before any step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	readonly MainMenu menu;
	readonly GameObject[] buttons;
	readonly MeshRenderer[] feathers;

	public MenuTests() {
		menu = Add<MainMenu>("Menu");
		buttons = Enumerable.Range(1, 5).Select(i => Add<UIButton>("Button" + i).gameObject).ToArray();
		// Renderers 0 to 3 go to the outline fields and 4 to 7 to the gold feather fields.
		feathers = Enumerable.Range(1, 8).Select(i => Add<MeshRenderer>("Feather" + i)).ToArray();
		// The colliders let the stage test see every button made unclickable after a press.
		foreach (GameObject b in buttons) b.AddComponent<BoxCollider>();
		(menu.Button1, menu.Button2, menu.Button3, menu.Button4, menu.Button5) = (buttons[0], buttons[1], buttons[2], buttons[3], buttons[4]);
		(menu.FeatherOutline1, menu.FeatherOutline2, menu.FeatherOutline3, menu.FeatherOutline4) = (feathers[0], feathers[1], feathers[2], feathers[3]);
		(menu.GldFeather1, menu.GldFeather2, menu.GldFeather3, menu.GldFeather4) = (feathers[4], feathers[5], feathers[6], feathers[7]);
	}

	[Fact]
	public void SavedProgressShowsItsButtonsAndFeathers() {
		PlayerPrefs.SetInt("Level", 2);
		PlayerPrefs.SetInt("Level1Feather", 1);
		EngineHost.Step();
		Assert.Equal(new[] { true, true, false, true, false }, buttons.Select(b => b.activeSelf));
		// With Level1Feather at 1 only GldFeather1 lights, and FeatherOutline3 stays off along
		// with the hidden Button3.
		Assert.Equal(new[] { true, true, false, true, true, false, false, false }, feathers.Select(f => f.enabled));
	}

	[Fact]
	public void FirstRunWritesLevelZeroThenHidesLockedButtons() {
		EngineHost.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("Level"));
		Assert.Equal(new[] { false, false, false, true, false }, buttons.Select(b => b.activeSelf));
		// A missing feather key is written as 0.
		Assert.True(PlayerPrefs.HasKey("Level2Feather"));
		Assert.False(feathers[5].enabled);
	}

	[Theory]
	[InlineData("Stage1Clicked", "Scene1")]
	[InlineData("Stage2Clicked", "Scene2")]
	[InlineData("Stage3Clicked", "Scene3")]
	[InlineData("Stage4Clicked", "Tutorial")]
	public void StageButtonLoadsItsLevelAfterOneSecond(string press, string level) {
		PlayerPrefs.SetInt("Level", 5);
		EngineHost.Step();
		// GetMethod(string) finds only public methods, so each press handler must be public and
		// take no arguments.
		typeof(MainMenu).GetMethod(press).Invoke(menu, null);
		Assert.All(buttons, b => Assert.False(b.GetComponent<BoxCollider>().enabled));
		// No level loads within 45 steps of the press, but one has loaded by step 55.
		EngineHost.Step(45);
		Assert.Null(Application.loadedLevelName);
		EngineHost.Step(10);
		Assert.Equal(level, Application.loadedLevelName);
	}
}
