/*
 * Runs one level of the game scene as a singleton. Awake freezes time and hides every panel. Start
 * picks the opening popup for the current level, and the start sequence later calls StartLevel,
 * which sets up the player, enemies and powerups and starts a 180-second countdown. Update shows
 * the remaining time and ends the level through GameOver when it runs out, while EnemyManager
 * calls GameWin when no enemies remain; on level 2 both paths finish in GameComplete.
 * _updateGameController gates both the clock and whether a win is accepted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
	private const string _timeLabelFormat = "{0:00}:{1:00}";
	
	private static GameController instance;
	public static GameController Instance {
		get { return instance; }
	}
	public int LevelNumber { get; set; }
	
	public UILabel timeLabel;
	public UITweener flashingLabel;
	
	public GameObject healthGO, shieldGO;
	private List<GameObject> powerups = new List<GameObject>();
	
	/// <summary>
	/// Level length in seconds, measured in scaled time, so the clock stands still while timeScale
	/// is 0.
	/// </summary>
	private float _totalTime = 180;
	private float _startTime;
	private float _elapsedTime;
	
	/// <summary>
	/// Enemy count per level, indexed by LevelNumber; only levels 0 to 2 are covered here and in
	/// toRank.
	/// </summary>
	private int[] _numberOfEnemies = new int[] {5, 10, 15};
	
	private bool _showTutorial;
	
	private bool _updateGameController;
	
	void Awake() {
		instance = this;
		
		GamePopupControl.Instance.HideAll();
		// Freezes the game until StartLevel unpauses it.
		PauseGame();
	}
	
	void Start() {
		LevelNumber = AppManager.Instance.LevelNumber;
		_showTutorial = LevelNumber == 0;
		if (_showTutorial) {
			GamePopupControl.Instance.LoadTutorialPopup();
		} else {
			if (LevelNumber == 2) {
				GamePopupControl.Instance.LoadPowerupTutorial();
			} else {
				GamePopupControl.Instance.ShowStartGamePanel((LevelNumber + 1).ToString());	
			}
		}
	}
	
	void Update() {
		if (_updateGameController) {
			_elapsedTime = Time.time - _startTime;
			// Gives the remaining whole seconds: 61.4 seconds in gives (int)118.6 = 118, shown as
			// 01:58.
			int ss = (int)(_totalTime - _elapsedTime);
			timeLabel.text = string.Format(_timeLabelFormat, ss / 60, ss % 60);
			transform.position = Player.Instance.transform.position;
			if (ss <= 0) {
				_updateGameController = false;
				GameOver();
			}
		}
	}
	
	public void PauseGame() {
		Time.timeScale = 0;
		Player.Instance.OnPauseGame();
		EnemyManager.Instance.OnPauseGame();
	}
	
	public void UnpauseGame() {
		Time.timeScale = 1;
		Player.Instance.OnUnpauseGame();
		EnemyManager.Instance.OnUnpauseGame();
	}
	
	public void StartLevel() {
		_startTime = Time.time;
		
		// The player is initialised before the wave because enemy spawn points are read from its
		// position.
		Player.Instance.Initialize();
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		// Level 2 turns on both respawning and the random range, so it starts with 10 to 19
		// enemies, and top-ups begin whenever the list holds fewer than 10.
		EnemyManager.Instance.InitializeAndCreateFirstWave(_numberOfEnemies[LevelNumber], (LevelNumber == 2), LevelNumber == 2);
		
		if (powerups.Count != 0) {
			// Powerups from an earlier run of this level are destroyed, last first, before new
			// ones are placed.
			while(powerups.Count != 0) {
				GameObject go = powerups[powerups.Count - 1];
				powerups.RemoveAt(powerups.Count - 1);
				Destroy(go);
			}
		}
		if (LevelNumber == 2) {
			// Powerups are placed within 500 units of the origin, where this object was just
			// moved.
			for(int j =0; j < 8; j++) {
				GameObject shield = Instantiate(shieldGO, transform.position + Random.insideUnitSphere * 500, Quaternion.identity) as GameObject;
				powerups.Add(shield);
			}
			for (int i = 0; i < 8; i++) {
				GameObject go = Instantiate(healthGO, transform.position + Random.insideUnitSphere * 500, Quaternion.identity) as GameObject;
				powerups.Add(go);
			}
		}
		
		flashingLabel.Reset();
		flashingLabel.PlayForward();
		// Unpausing comes last, after every object for the level exists.
		UnpauseGame();
		_updateGameController = true;
	}
	
	IEnumerator test() {
		yield return new WaitForSeconds(1.5f);
		_updateGameController = false;
		Debug.Log("update game controller is false");
		PauseGame();
		Debug.Log("game paused");
		EnemyManager.Instance.RemoveEnemies();
		Debug.Log("Removed all enemies");
		GamePopupControl.Instance.ShowGameOverPanel(Player.Instance.EnemiesDowned, Player.Instance.Score);
		Debug.Log("showed game over panel");
	}
	
	public void NextLevel() {
		LevelNumber++;
		
		// Level 2 first shows the powerup tutorial, which opens the start panel when its pages run
		// out. Other levels open the start panel directly with the 1-based number.
		if (LevelNumber == 2) {
			GamePopupControl.Instance.LoadPowerupTutorial();
		} else {
			GamePopupControl.Instance.ShowStartGamePanel((LevelNumber + 1).ToString());	
		}
	}
	
	public void GameWin() {
		// A win counts once, while the level runs. Its clock stops there, so the rank shown after the
		// delay is the one saved.
		if (!_updateGameController) {
			return;
		}
		_updateGameController = false;
		AppManager.Instance.SaveData(LevelNumber, Player.Instance.Score, toRank(LevelNumber, Player.Instance.Score, _elapsedTime), Player.Instance.EnemiesDowned, (int)_elapsedTime);
		if (LevelNumber == 2) {
			GameComplete();
		} else {
			StartCoroutine(_GameWin());
		}
	}
	
	private IEnumerator _GameWin() {
		//display sequence.
		yield return new WaitForSeconds(3.1f);
		
		// Time freezes only after the 3.1-second delay, which runs in scaled time while the game
		// is still unpaused.
		PauseGame();
		
		GamePopupControl.Instance.ShowGameWinPanel(Player.Instance.EnemiesDowned, Player.Instance.Score, toRank(LevelNumber, Player.Instance.Score, _elapsedTime), LevelNumber + 1);
		EnemyManager.Instance.RemoveAll();
		_updateGameController = false;
	}
	
	public void GameOver() {
		// When time runs out on level 2, the level counts as complete: it is saved and ranked
		// rather than failed.
		if (LevelNumber == 2) {
			GameComplete();
		} else {
			_updateGameController = false;
			PauseGame();
			EnemyManager.Instance.RemoveEnemies();
			GamePopupControl.Instance.ShowGameOverPanel(Player.Instance.EnemiesDowned, Player.Instance.Score);
		}
	}
	
	private void GameComplete() {
		AppManager.Instance.SaveData(LevelNumber, Player.Instance.Score, toRank(LevelNumber, Player.Instance.Score, _elapsedTime), Player.Instance.EnemiesDowned, (int)_elapsedTime);
		_updateGameController = false;
			
		PauseGame();
		EnemyManager.Instance.RemoveEnemies();
		GamePopupControl.Instance.ShowGameCompletePanel(Player.Instance.EnemiesDowned, Player.Instance.Score, toRank(LevelNumber, Player.Instance.Score, _elapsedTime));
	}
 
	/// <summary>
	/// Levels 0 and 1 are ranked by elapsed seconds and level 2 by score. A value on a bound falls
	/// to the slower or lower rank, so 90 seconds gives Pilot and a score of 1200 gives Pilot. Any
	/// other level throws.
	/// </summary>
	private Rank toRank(int levelNumber, int score, float elapsedTime) {
		switch (levelNumber) {
		case 0:
			if (elapsedTime < 30) {
				return Rank.TopGun;
			} else if (elapsedTime >= 30 && elapsedTime < 90) {
				return Rank.Warrior;
			} else if (elapsedTime >= 90 && elapsedTime < 135) {
				return Rank.Pilot;
			} else {
				return Rank.Cadet;
			}
		case 1:
			if (elapsedTime < 30) {
				return Rank.TopGun;
			} else if (elapsedTime >= 30 && elapsedTime < 90) {
				return Rank.Warrior;
			} else if (elapsedTime >= 90 && elapsedTime < 135) {
				return Rank.Pilot;
			} else {
				return Rank.Cadet;
			}
		case 2:
			if (score > 2000) {
				return Rank.TopGun;
			} else if (score > 1200 && score <= 2000) {
				return Rank.Warrior;
			} else if (score > 500 && score <= 1200) {
				return Rank.Pilot;
			} else {
				return Rank.Cadet;
			}
		default:
			throw new System.Exception("Level number out of range");
		}
	}
}
