/*
 * Checks that _GameSaveLoad writes each save as name.xml under SaveFiles in Application.dataPath,
 * counts and lists only those saves, and loads one back. Each test points dataPath at a fresh
 * temporary folder, takes the instance and steps once.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests : SceneTest {
	readonly string saves;
	readonly _GameSaveLoad game;

	public SaveTests() {
		Application.dataPath = Directory.CreateTempSubdirectory().FullName;
		saves = Path.Combine(Application.dataPath, "SaveFiles");
		game = _GameSaveLoad.Instance;
		EngineHost.Step();
	}

	void Save(string name) {
		game.SetSaveFileName(name);
		game.myData._iUser = new UserData.SaveFile { name = name, dataString = "Super Heights Save File" };
		game.SaveGame();
	}

	[Fact]
	public void SavesAreWrittenCountedListedAndLoaded() {
		Assert.Equal("GameSave", game.name);
		Save("Ann");
		Save("Bob");
		// A non-XML file must be left out of both the count and the list.
		File.WriteAllText(Path.Combine(saves, "notes.txt"), "");
		Assert.True(File.Exists(Path.Combine(saves, "Ann.xml")));
		Assert.Equal(2, game.CountSaveFiles());
		Assert.Equal(new[] { "Ann", "Bob" }, game.CreateSaveFileList().Select(d => d._iUser.name).OrderBy(n => n));
		game.SetSaveFileName("Ann");
		// A fresh UserData proves that the name checked below came from the file.
		game.myData = new UserData();
		Assert.True(game.LoadXML());
		Assert.Equal("Ann", game.myData._iUser.name);
		File.WriteAllText(Path.Combine(saves, "Ann.xml"), "Super Heights Save File");
		// Plain text in Ann.xml makes loading fail and leaves myData as it was.
		Assert.False(game.LoadXML());
		Assert.Equal("Ann", game.myData._iUser.name);
		_GameSaveLoad placed = Add<_GameSaveLoad>("Placed");
		Assert.Same(placed, _GameSaveLoad.Instance);
	}

	[Fact]
	public void ListingStopsAtTheFirstFileThatIsNotASave() {
		foreach (string name in new[] { "A", "B", "C" }) Save(name);
		File.WriteAllText(Path.Combine(saves, "other.xml"), "<UserData />");
		string[] files = new DirectoryInfo(saves).GetFiles("*.xml").Select(f => f.Name).ToArray();
		int bad = Array.IndexOf(files, "other.xml");
		UserData[] list = game.CreateSaveFileList();
		// Entries before other.xml in directory order hold data and the rest are null; with the
		// order A, B, C, other.xml, bad is 3 and the expected pattern is true, true, true, false.
		Assert.Equal(files.Select((f, i) => i < bad), list.Select(d => d != null));
	}
}
