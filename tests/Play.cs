using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is one world: the tests run one at a time, each from a fresh start in its own data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play {
	protected readonly string data = Directory.CreateTempSubdirectory("flight").FullName;
	protected readonly StringWriter log = new StringWriter();

	protected Play() {
		Environment.SetEnvironmentVariable("FLIGHT_DATA_PATH", data);
		Host.Start();
		Engine.Out = log;
	}

	protected static void Do(params string[] lines) {
		foreach (string line in lines) Host.Do(line);
	}

	// Any object of the scene so named, shown or hidden.
	protected static GameObject Obj(string name) { return Engine.Objects.First(o => o.name == name); }
	protected static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	protected static string Text(string name) { return Get<UILabel>(name).text; }
	protected static bool Shown(string name) { return Obj(name).activeInHierarchy; }

	// From the menu through the level select into a level (0 to 2), up to its first panel.
	protected static void OpenLevel(string button) {
		Do("press ClickHandlerHOME OnClick_STARTGAME", "press LevelSelectController " + button);
	}

	// Level 1 past its tutorial and intro, 4 s into the flight.
	protected static void FlyLevelOne() {
		OpenLevel("LevelOneButton_OnClick");
		Do("press GamePopupControl LoadTutorialPopup", "press GamePopupControl LoadTutorialPopup", "press GamePopupControl LoadTutorialPopup", "press GamePopupControl LoadTutorialPopup");
		Do("press GamePopupControl StartGame", "wait 4");
	}

	// Puts the first jet in the sight and holds the fire stick until its missile has hit.
	protected static void ShootFirstJet() {
		Transform player = Player.Instance.transform;
		EnemyManager.Instance.enemies[0].transform.position = player.position + player.forward * 150;
		Do("stick fireJoystick 0 0", "stick fireJoystick up", "wait 2.5");
	}
}
