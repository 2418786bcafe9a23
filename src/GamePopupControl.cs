/*
 * Drives the game scene's NGUI panels: the tutorial and powerup tutorial pages, and the start,
 * pause, failed, passed and complete panels. Each tutorial call advances a counter through
 * parallel arrays of titles, descriptions and images. Past the last page, it hides its panel and
 * opens the start panel. StartGame plays a three-second intro with time running, then freezes time
 * again and calls GameController.StartLevel, which unpauses. Most panels, when switched on, have
 * their ResizeNguiCollider children run.
 */
using UnityEngine;
using System.Collections;

public class GamePopupControl : MonoBehaviour {
	
	/// <summary>
	/// Kills are padded to two digits and score to four: 7 kills and 350 points read 07 and 0350.
	/// </summary>
	private const string _levelReportStringFormat = "# of KILLS: {0:00}\n\nSCORE: {1:0000}";
	private const string _levelUnlockStringFormat = "LEVEL {0} UNLOCKED";
	
	private static GamePopupControl instance;
	public static GamePopupControl Instance {
		get { return instance; }
	}
	
	public GameObject f16GO;
	public Animation f16Anim;
	public Animation[] otherAnims;
	
	public Camera uiCamera, mainCamera;
	
	/// <summary>
	/// These are parallel arrays: a page index picks from all three, so descriptions and images
	/// must be at least as long as titles. The same holds for the powerup arrays.
	/// </summary>
	public string[] titles, descriptions;
	public Texture2D[] images;
	public string[] powerupTitles, powerupDescriptions;
	public Texture2D[] powerupImages;

	public UIPanel tutorialPanel;
	public UIPanel powerupPanel;
	public UIPanel gameUIPanel, startGamePanel, pausedGamePanel, levelFailedPanel, levelPassedPanel, gameCompletePanel;
	
	public UILabel titleLabel, descriptionLabel;
	public UITexture imageTexture;
	
	public UILabel powerupTitleLabel, powerupDescriptionLabel;
	public UITexture powerupImageTexture;
	
	public UILabel levelNumberLabel;
	
	public UILabel levelFailedLabel, levelPassedLabel;
	public UILabel rankTextLabel;
	public UISprite rankSprite;
	public UILabel levelUnlockLabel;
	
	public UILabel levelCompleteLabel;
	public UILabel levelCompleteRankTextLabel;
	public UISprite levelCompleteRankSprite;
	
	/// <summary>
	/// Page counters start at -1 so the first load shows page 0. They are set only in Awake, so a
	/// tutorial run again in the same scene goes straight to the start panel.
	/// </summary>
	private int _currentPopup, _powerupTutorial;
	
	/// <summary>
	/// True while the intro plays, so repeated StartGame calls start only one sequence.
	/// </summary>
	private bool _playStartSequence;

	// Use this for initialization
	void Awake() {
		// GameController.Awake calls HideAll through Instance, so this must be set before then.
		instance = this;
		
		_currentPopup = -1;
		_powerupTutorial = -1;
		f16GO.SetActive(false);
		
		_playStartSequence = false;
	}

	private void sizeGuiColliders(GameObject panelRoot) {
		// This is called after a panel is switched on, because GetComponentsInChildren with no
		// arguments only finds components on active objects.
		ResizeNguiCollider[] resizers = panelRoot.GetComponentsInChildren<ResizeNguiCollider>();
		foreach(ResizeNguiCollider rnc in resizers) {
			rnc.Execute();
		}
	}

	public void HideAll() {
		if (tutorialPanel.gameObject.activeSelf) NGUITools.SetActive(tutorialPanel.gameObject, false);
		if (gameUIPanel.gameObject.activeSelf) NGUITools.SetActive(gameUIPanel.gameObject, false);
		if (startGamePanel.gameObject.activeSelf) NGUITools.SetActive(startGamePanel.gameObject, false);
		if (pausedGamePanel.gameObject.activeSelf) NGUITools.SetActive(pausedGamePanel.gameObject, false);
		if (levelFailedPanel.gameObject.activeSelf) NGUITools.SetActive(levelFailedPanel.gameObject, false);
		if (levelPassedPanel.gameObject.activeSelf) NGUITools.SetActive(levelPassedPanel.gameObject, false);
		if (gameCompletePanel.gameObject.activeSelf) NGUITools.SetActive(gameCompletePanel.gameObject, false);
		if (powerupPanel.gameObject.activeSelf) NGUITools.SetActive(powerupPanel.gameObject, false);
	}
	
	public void LoadTutorialPopup() {
		
		// The panel is opened and its colliders sized only on the first call; later calls just
		// change the page.
		if (!tutorialPanel.gameObject.activeSelf) {
			NGUITools.SetActive(tutorialPanel.gameObject, true);
			sizeGuiColliders(tutorialPanel.gameObject);
		}
		
		_currentPopup++;
		if (_currentPopup < titles.Length) {
			titleLabel.text = titles[_currentPopup];
			descriptionLabel.text = descriptions[_currentPopup];
			imageTexture.mainTexture = images[_currentPopup];	
		} else {
			NGUITools.SetActive(tutorialPanel.gameObject, false);
			ShowStartGamePanel((GameController.Instance.LevelNumber + 1).ToString());
		}
		
		// The fourth page gets a different image anchor and size, and these are not put back for
		// later pages.
		if (_currentPopup == 3) {
			GameObject go = imageTexture.gameObject;
			UIAnchor anchor = go.GetComponent<UIAnchor>();
			UIStretch stretch = go.GetComponent<UIStretch>();
			anchor.relativeOffset = new Vector2(0.12f, 0.13f);
			stretch.relativeSize = new Vector2(0.34f, 0.49f);
		}
	}
	
	public void LoadPowerupTutorial() {
		if (!powerupPanel.gameObject.activeSelf) {
			NGUITools.SetActive(powerupPanel.gameObject, true);
			sizeGuiColliders(powerupPanel.gameObject);
		}
		_powerupTutorial++;
		if (_powerupTutorial < powerupTitles.Length) {
			powerupTitleLabel.text = powerupTitles[_powerupTutorial];
			powerupDescriptionLabel.text = powerupDescriptions[_powerupTutorial];
			powerupImageTexture.mainTexture = powerupImages[_powerupTutorial];
		} else {
			NGUITools.SetActive(powerupPanel.gameObject, false);
			ShowStartGamePanel((GameController.Instance.LevelNumber + 1).ToString());
		}
	}
	
	public void ShowStartGamePanel(string levelNumber) {
		// Takes the 1-based level number as text; callers pass LevelNumber + 1.
		levelNumberLabel.text = levelNumber;
		NGUITools.SetActive(startGamePanel.gameObject, true);
		sizeGuiColliders(startGamePanel.gameObject);
	}
	
	public void ShowGameOverPanel(int numberOfKills, int score) {
		NGUITools.SetActive(gameUIPanel.gameObject, false);
		NGUITools.SetActive(levelFailedPanel.gameObject, true);
		levelFailedLabel.text = string.Format(_levelReportStringFormat, numberOfKills, score);
	}
	
	public void ShowGameWinPanel(int numberOfKills, int score, Rank rank, int currentLevel) {
		NGUITools.SetActive(gameUIPanel.gameObject, false);
		levelPassedLabel.text = string.Format(_levelReportStringFormat, numberOfKills, score);
		rankTextLabel.text = rank.toDescription();
		rankSprite.spriteName = rank.toSpriteString();
		// currentLevel is already 1-based, so after level 0 the caller passes 1 and the label
		// reads LEVEL 2 UNLOCKED.
		levelUnlockLabel.text = string.Format(_levelUnlockStringFormat, currentLevel + 1);
		NGUITools.SetActive(levelPassedPanel.gameObject, true);
	}
	
	public void ShowGameCompletePanel(int numberOfKills, int score, Rank rank) {
		NGUITools.SetActive(gameUIPanel.gameObject, false);
		levelCompleteLabel.text = string.Format(_levelReportStringFormat, numberOfKills, score);
		levelCompleteRankTextLabel.text = rank.toDescription();
		levelCompleteRankSprite.spriteName = rank.toSpriteString();
		NGUITools.SetActive(gameCompletePanel.gameObject, true);
	}

	public void StartGame() {
		if (!_playStartSequence) {
			_playStartSequence = true;
			if (startGamePanel.gameObject.activeSelf) NGUITools.SetActive(startGamePanel.gameObject, false);
			if (levelFailedPanel.gameObject.activeSelf) NGUITools.SetActive(levelFailedPanel.gameObject, false);
			if (levelPassedPanel.gameObject.activeSelf) NGUITools.SetActive(levelPassedPanel.gameObject, false);
			if (gameCompletePanel.gameObject.activeSelf) NGUITools.SetActive(gameCompletePanel.gameObject, false);
			NGUITools.SetActive(gameUIPanel.gameObject, true);
			sizeGuiColliders(gameUIPanel.gameObject);
			
			StartCoroutine(PlayStartSequence());
		}
	}
	
	private IEnumerator PlayStartSequence() {
		// Both scene cameras stay off for the three seconds of the intro.
		mainCamera.enabled = false;
		uiCamera.enabled = false;
		
		f16GO.SetActive(true);
		f16Anim.animation.Rewind();
		f16Anim.animation.Play();
		foreach(Animation a in otherAnims) {
			a.Rewind();
			a.Play();
		}
		// WaitForSeconds counts scaled time, so time must run here or the wait below would never
		// end.
		Time.timeScale = 1;
		
		yield return new WaitForSeconds(3f);
		
		f16GO.SetActive(false);
		
		// Time is frozen again until StartLevel finishes its setup and unpauses.
		Time.timeScale = 0;
		mainCamera.enabled = true;
		uiCamera.enabled = true;
		GameController.Instance.StartLevel();
		_playStartSequence = false;
	}
	
	public void OnPauseGame() {
		NGUITools.SetActive(gameUIPanel.gameObject, false);
		NGUITools.SetActive(pausedGamePanel.gameObject, true);
		sizeGuiColliders(pausedGamePanel.gameObject);
		// The panel swap comes first; GameController then stops time and tells the player and
		// enemies.
		GameController.Instance.PauseGame();
	}
	
	public void OnUnpauseGame() {
		NGUITools.SetActive(pausedGamePanel.gameObject, false);
		NGUITools.SetActive(gameUIPanel.gameObject, true);
		sizeGuiColliders(gameUIPanel.gameObject);
		GameController.Instance.UnpauseGame();
	}
	
	public void LoadMainMenu() {
		Destroy(AppManager.Instance.gameObject);
		// Time.timeScale is global and carries over into the next scene, so it is reset to 1
		// before the menu loads.
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}
	
	public void LoadNextLevel() {
		if (levelPassedPanel.gameObject.activeSelf) NGUITools.SetActive(levelPassedPanel.gameObject, false);
		// NextLevel raises the level number and shows the next popup; the level itself starts only
		// from StartGame.
		GameController.Instance.NextLevel();
	}
}
