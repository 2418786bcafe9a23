/*
 * Checks single rules, each test again starting from Play's fresh host and data folder. Private
 * logic is reached by reflection, as with toRank. SaveData, TakeDamage and
 * EnemyManager.OnPauseGame are called directly, so a threshold or a time-out can be reached in a
 * few lines. The values sit on both sides of each threshold.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on. Jets held by OnPauseGame stop firing, so a level can run out of time.
public class RuleTests : Play {
	[Fact]
	public void RanksGoByTimeOnLevelsOneAndTwoAndByScoreOnLevelThree() {
		OpenLevel("LevelOneButton_OnClick");
		// Reflection wraps any exception in TargetInvocationException, so the message is read from
		// InnerException. Level 0 ranks by time: 29.9 s is TopGun, 30 s is Warrior. On level 1,
		// 134.9 s is Pilot and 135 s is Cadet.
		MethodInfo toRank = typeof(GameController).GetMethod("toRank", BindingFlags.NonPublic | BindingFlags.Instance);
		Func<int, int, float, object> rank = (level, score, time) => toRank.Invoke(GameController.Instance, new object[] { level, score, time });
		Assert.Equal(new object[] { Rank.TopGun, Rank.Warrior, Rank.Pilot, Rank.Cadet }, new[] { rank(0, 9999, 29.9f), rank(0, 0, 30), rank(1, 0, 134.9f), rank(1, 0, 135) });
		// Level index 2 ranks by score alone: 2001 is TopGun, 2000 Warrior, 1200 Pilot and 500
		// Cadet.
		Assert.Equal(new object[] { Rank.TopGun, Rank.Warrior, Rank.Pilot, Rank.Cadet }, new[] { rank(2, 2001, 0), rank(2, 2000, 0), rank(2, 1200, 0), rank(2, 500, 0) });
		Exception e = Assert.Throws<TargetInvocationException>(() => rank(3, 0, 0));
		Assert.Equal("Level number out of range", e.InnerException.Message);
	}

	[Fact]
	public void SaveDataKeepsTheBestOfEachRecordAndResetClearsThem() {
		AppManager.Instance.SaveData(1, 500, Rank.Warrior, 5, 60);
		AppManager.Instance.SaveData(1, 300, Rank.Pilot, 3, 40);
		Host.Start();
		AppManager app = AppManager.Instance;
		// The record keeps the higher score, rank and kills but the shorter time, 40, and it
		// survives a restart.
		Assert.Equal(new object[] { true, 500, Rank.Warrior, 5, 40 }, new object[] { app.levelComplete[1], app.highscores[1], app.ranks[1], app.kills[1], app.timeTaken[1] });
		Assert.Throws<InvalidOperationException>(() => app.SaveData(3, 0, Rank.Cadet, 0, 0));
		app.ResetLevelInfo();
		Assert.Equal(new object[] { false, 0, Rank.Cadet, 0 }, new object[] { app.levelComplete[1], app.highscores[1], app.ranks[1], app.kills[1] });
	}

	[Fact]
	public void LevelSelectOpensOnlyTheFirstUnfinishedLevel() {
		Do("press ClickHandlerHOME OnClick_STARTGAME");
		Assert.True(Shown("introLabel") && Shown("startLabels0") && Get<UIImageButton>("buttons0").isEnabled);
		Assert.False(Get<UIImageButton>("buttons1").isEnabled || Shown("startLabels1") || Shown("rankSprites1"));

		// With only index 2 finished, level 0 stays open and level 1 stays closed, while index 2
		// is enabled with its record. The scene is re-entered so it reads the new record.
		AppManager.Instance.SaveData(2, 900, Rank.Pilot, 12, 180);
		Do("press ClickHandlerHOME OnClick_HOME", "press ClickHandlerHOME OnClick_STARTGAME");
		Assert.True(Shown("startLabels0") && !Shown("startLabels1") && Get<UIImageButton>("buttons2").isEnabled);
		Assert.Equal("HIGHSCORE: 0900", Text("highscoreLabels2"));
	}

	[Fact]
	public void DamageCostsFiveEveryHitPastTheHundredthCracksBySideBleedsAndEndsTheGame() {
		FlyLevelOne();
		Transform player = Player.Instance.transform;
		// The 101st hit costs 0.05 and cracks only the hit side. 16 × 101 left hits take 0.8 more:
		// 0.95 − 0.8 = 0.15.
		Vector3 right = player.position + player.rotation * Vector3.right * 50, left = player.position - player.rotation * Vector3.right * 50;
		for (int i = 0; i < 100; i++) Player.Instance.TakeDamage(right);
		Assert.Equal(1f, Get<UISlider>("healthSliderReference").value);
		Player.Instance.TakeDamage(right);
		Assert.Equal(0.95f, Get<UISlider>("healthSliderReference").value, 3);
		Assert.Equal(0.1f, Get<UIPanel>("rightCracksPanel").alpha, 3);
		Assert.Equal(0f, Get<UIPanel>("leftCracksPanel").alpha);
		for (int i = 0; i < 101 * 16; i++) Player.Instance.TakeDamage(left);
		Assert.Equal(0.15f, Get<UISlider>("healthSliderReference").value, 3);
		Assert.Equal(1f, Get<UIPanel>("leftCracksPanel").alpha);
		Assert.Equal(0.25f, Get<UIPanel>("bloodPanel").alpha, 3);
		Assert.Equal("warningSound", Player.Instance.audio.lastOneShot.name);

		// Three more batches of 101 hits take the last 0.15, which fails the level and sets time
		// scale to 0.
		for (int i = 0; i < 101 * 3; i++) Player.Instance.TakeDamage(left);
		Assert.True(Shown("levelFailedPanel"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void OnlyJetsInTheFifteenDegreeConeWithin500Lock() {
		FlyLevelOne();
		Transform player = Player.Instance.transform;
		Enemy jet = EnemyManager.Instance.enemies[0].GetComponent<Enemy>();
		// Each case gives an angle off forward, a distance, and whether a lock is expected: 20° at
		// 200 no, 10° at 200 yes, 0° at 550 no.
		float[][] cases = { new[] { 20f, 200, 0 }, new[] { 10f, 200, 1 }, new[] { 0f, 550, 0 } };
		foreach (float[] c in cases) {
			jet.transform.position = player.position + Quaternion.Euler(0, c[0], 0) * player.forward * c[1];
			Do("wait 0.04");
			Assert.Equal(c[2] == 1, jet.attackable);
			Assert.Equal(c[2] == 1, jet.transform.FindChild("Plane Container").gameObject.activeSelf);
		}
	}

	[Fact]
	public void LevelTwoKeepsItsTenJetsDownAndLevelThreeRespawnsToTen() {
		OpenLevel("LevelTwoButton_OnClick");
		Do("press GamePopupControl StartGame", "wait 4");
		Assert.Equal(10, EnemyManager.Instance.enemies.Count);
		ShootFirstJet();
		Do("wait 2");
		Assert.Equal(9, EnemyManager.Instance.enemies.Count);

		Do("press GamePopupControl LoadMainMenu");
		OpenLevel("LevelThreeButton_OnClick");
		Do("press GamePopupControl LoadPowerupTutorial", "press GamePopupControl LoadPowerupTutorial", "press GamePopupControl StartGame", "wait 4");
		int jets = EnemyManager.Instance.enemies.Count;
		// This loop leaves nine jets, for example three shots out of 12. Two seconds later level
		// three is back at ten.
		for (int i = 9; i < jets; i++) ShootFirstJet();
		Do("wait 2");
		Assert.Equal(10, EnemyManager.Instance.enemies.Count);
	}

	[Fact]
	public void PauseStopsTheLevelAndTimeOutFailsLevelOneButCompletesLevelThree() {
		FlyLevelOne();
		Do("press GamePopupControl OnPauseGame");
		string countdown = Text("timeLabel");
		Do("wait 2");
		Assert.True(Shown("pausedGamePanel") && !Shown("gameUIPanel") && !Shown("Dual Joysticks"));
		Assert.Equal(countdown, Get<UILabel>("timeLabel").text);
		Assert.DoesNotContain(Host.Screen(), line => line.StartsWith("radar blip"));
		Do("press GamePopupControl OnUnpauseGame");
		Assert.False(Shown("enemyDestroyedLabel") || Shown("missileReloadLabel"));
		// With the jets held, the 180 s wait runs out the clock. Level one fails with no kills.
		EnemyManager.Instance.OnPauseGame();
		Do("wait 180");
		Assert.Equal("00:00", Text("timeLabel"));
		Assert.True(Shown("levelFailedPanel"));
		Assert.Equal("# of KILLS: 00\n\nSCORE: 0000", Text("levelFailedLabel"));
		Assert.Empty(EnemyManager.Instance.enemies);

		Do("press GamePopupControl LoadMainMenu");
		// The menu restores time scale 1. On level three a time-out with one kill completes the
		// game at 100 points, ranked CADET.
		Assert.Equal(1, Time.timeScale);
		OpenLevel("LevelThreeButton_OnClick");
		Do("press GamePopupControl LoadPowerupTutorial", "press GamePopupControl LoadPowerupTutorial", "press GamePopupControl StartGame", "wait 4");
		ShootFirstJet();
		Do("wait 2");
		EnemyManager.Instance.OnPauseGame();
		Do("wait 180");
		Assert.Equal("00:00", Text("timeLabel"));
		Assert.True(Shown("gameCompletePanel"));
		Assert.Equal("# of KILLS: 01\n\nSCORE: 0100", Text("levelCompleteLabel"));
		Assert.Equal("CADET", Text("levelCompleteRankTextLabel"));
		Assert.True(AppManager.Instance.levelComplete[2]);
	}

	[Fact]
	public void AMissileWhoseTargetIsGoneIsRemoved() {
		FlyLevelOne();
		GameObject jet = EnemyManager.Instance.enemies[0];
		// The jet leaves the list before the missile aims at it and is destroyed; the missile goes
		// away and no kill is counted.
		EnemyManager.Instance.enemies.Remove(jet);
		MissileManager.Instance.CreateMissile(jet);
		UnityEngine.Object.Destroy(jet);
		Do("wait 0.1");
		Assert.DoesNotContain(Engine.Objects, o => o.name == "missilePrefab(Clone)");
		Assert.Equal(0, Player.Instance.EnemiesDowned);
	}
}
