/*
 * Runs a quiz in which the player drags labels onto HUD symbol areas, and each correct drop fires
 * a missile at one of up to five animated enemy planes. On first use, Initialize resets the
 * counters, shuffles label positions and spawns three enemies. DragDropSurfaceTest reports results
 * through Correct and Wrong, which track streaks and misses and show the end panel after TOTAL
 * correct answers. Enemies live in a fixed five-slot array, and TestYourselfTarget frees a slot
 * through RemoveEnemy when hit. Show and Hide pause and resume the quiz, remembering which enemies
 * were mid-animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One label placement: its sprite, the screen side it anchors to, and relative offsets for the
/// button and its label.
/// </summary>
class Button
{
	public string spriteName;
	public UIWidget.Pivot labelPivot;
	public UIAnchor.Side side;
	public Vector2 buttonOffset;
	public Vector2 labelOffset;
	public Button ( string name, UIWidget.Pivot p, UIAnchor.Side s, Vector2 bOffset, Vector2 lOffset)
	{
		spriteName		= name;
		labelPivot		= p;
		side			= s;
		buttonOffset	= bOffset;
		labelOffset		= lOffset;
	}
}

public class HUDTestManager : MonoBehaviour {
	
	private static HUDTestManager instance;
	
	public UILabel					textLabel;
	public TypewriterEffect			typewriterEffect;
	
	public GameObject[]				dropAreaArray;
	public GameObject[]				dragDropItemArray;
	
	public TweenOffset				missedLabelOffset;
	public TweenAlpha				missedLabelAlpha;
	
	public GameObject				foregroundPanel;
	public TweenOffset				foregroundPanelOffset;
	
	public GameObject				activePanel;
	public GameObject				endPanel;
	public UILabel					endLabel;
	
	float	planeAnimationDuration		= 2f;
	float	instructionDuration			= 2f;
	float	firingAnimationDuration		= 2f;
	
	List<Button> buttonPositions;
	
	
	public GameObject enemyPrefab;
	
	/// <summary>
	/// One slot per clip: slot i plays "PlaneAnim" + i, so there are five clips, PlaneAnim0 to
	/// PlaneAnim4.
	/// </summary>
	int		numOfAnim	= 5;
	/// <summary>
	/// After a correct answer, one or two enemies spawn if fewer than minEnemy remain. TOTAL is the
	/// number of correct answers that ends a round.
	/// </summary>
	int 	minEnemy	= 2;
	int		TOTAL		= 10;
	
	GameObject[]		enemyArray;
	/// <summary>
	/// Set by Hide for enemies that were mid-animation, so that Show restarts them.
	/// </summary>
	bool[]				enemyAnimationStatus;
	TestYourselfMissileManager	missileManager;
	
	/// <summary>
	/// Number of live enemies; CreateEnemy raises it and RemoveEnemy lowers it.
	/// </summary>
	int	enemyCount;
	int	longestStreak;
	int	currentStreak;
	int	misses;
	int answered;
	
	bool isPrevAnsCorrect = false;
	
	/// <summary>
	/// While this is false, Initialize resets the round; once it is true, Initialize only calls
	/// Show.
	/// </summary>
	public bool hasStarted = false;
	/// <summary>
	/// CreateEnemy spawns only while this is true.
	/// </summary>
	bool inTestYourself = true;
	
	public static HUDTestManager Instance{
		get{
			return instance;
		}
	}
	
	public void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		enemyArray = new GameObject[numOfAnim];
		enemyAnimationStatus = new bool[numOfAnim];
		for (int i = 0; i < numOfAnim; i++){
			enemyArray[i] = null;
			enemyAnimationStatus[i] = false;
		}
		missileManager = TestYourselfMissileManager.Instance;
		
	}
	
	public void Initialize(){
		if (!hasStarted){
			// Turn on activePanel to start game
			if (!activePanel.activeSelf){
				NGUITools.SetActive(activePanel, true);
			}
			if (endPanel.activeSelf){
				NGUITools.SetActive(endPanel, false);
			}
			foreach(GameObject go in dragDropItemArray){
				NGUITools.SetActive(go,true);
			}
			
			
			// Initialize variables
			enemyCount	= 0;
			longestStreak = 0;
			// The streak starts at 1, and the first correct answer keeps it there because
			// isPrevAnsCorrect is false; three correct answers in a row give 1, 2, 3.
			currentStreak = 1;
			misses = 0;
			answered = 0;
			isPrevAnsCorrect = false;
			// shuffle buttons
			MakeButtonPositionList();
			MixButtons();
			// Start Instruction Text
			StartInstructionText();
			
			// Emptying all five slots first leaves room for the three enemies CreateEnemy is about
			// to add.
			ClearEnemy();
			// Start PlaneAnimation
			StartCoroutine(CreateEnemy(3));
			
			hasStarted = true;
		}
		
		Show();
	}
	
	void MakeButtonPositionList(){
		buttonPositions = new List<Button>();
		// Seven left-side slots and three right-side ones; the right side mirrors the x offsets
		// with negative values.
		buttonPositions.Add(new Button("button_HUD_left_pressed", UIWidget.Pivot.Left, 	UIAnchor.Side.Left, 	new Vector2(0.11f,-0.01f), new Vector2( 0.05f, 0f)));
		buttonPositions.Add(new Button("button_HUD_left_pressed", UIWidget.Pivot.Left, 	UIAnchor.Side.Left, 	new Vector2(0.11f,-0.28f), new Vector2( 0.05f, 0f)));	
		buttonPositions.Add(new Button("button_HUD_left_pressed", UIWidget.Pivot.Left, 	UIAnchor.Side.Left, 	new Vector2(0.11f, 0.17f), new Vector2( 0.05f, 0f)));
		buttonPositions.Add(new Button("button_HUD_left_pressed", UIWidget.Pivot.Left, 	UIAnchor.Side.Left, 	new Vector2(0.11f,-0.19f), new Vector2( 0.05f, 0f)));
		buttonPositions.Add(new Button("button_HUD_left_pressed", UIWidget.Pivot.Left, 	UIAnchor.Side.Left, 	new Vector2(0.11f, 0.08f), new Vector2( 0.05f, 0f)));
		buttonPositions.Add(new Button("button_HUD_left_pressed", UIWidget.Pivot.Left, 	UIAnchor.Side.Left, 	new Vector2(0.11f,-0.1f),  new Vector2( 0.05f, 0f)));
		buttonPositions.Add(new Button("button_HUD_left_pressed", UIWidget.Pivot.Left, 	UIAnchor.Side.Left, 	new Vector2(0.11f, 0.26f), new Vector2( 0.05f, 0f)));
		buttonPositions.Add(new Button("button_HUD_right_pressed", UIWidget.Pivot.Right,UIAnchor.Side.Right, 	new Vector2(-0.11f,-0.01f),  new Vector2(-0.05f, 0f)));
		buttonPositions.Add(new Button("button_HUD_right_pressed", UIWidget.Pivot.Right,UIAnchor.Side.Right, 	new Vector2(-0.11f,-0.19f),  new Vector2(-0.05f, 0f)));
		buttonPositions.Add(new Button("button_HUD_right_pressed", UIWidget.Pivot.Right,UIAnchor.Side.Right, 	new Vector2(-0.11f,-0.1f),  new Vector2(-0.05f, 0f)));
	}
	
	void MixButtons(){
		foreach( GameObject go in dragDropItemArray){
			// Removing each picked entry stops two labels from sharing a slot, so there can be at
			// most ten items. Each item needs a child named "Label" with UILabel and UIAnchor
			// components.
			Button newButtonPosition = buttonPositions[UnityEngine.Random.Range(0,buttonPositions.Count)];
			buttonPositions.Remove(newButtonPosition);
			
			GameObject labelGO = go.transform.FindChild("Label").gameObject;
			labelGO.GetComponent<UILabel>().pivot = newButtonPosition.labelPivot;
			labelGO.GetComponent<UIAnchor>().side = newButtonPosition.side;
			labelGO.GetComponent<UIAnchor>().relativeOffset = newButtonPosition.labelOffset;
			go.GetComponent<UISprite>().spriteName = newButtonPosition.spriteName;
			go.GetComponent<UIAnchor>().side = newButtonPosition.side;
			go.GetComponent<UIAnchor>().relativeOffset = newButtonPosition.buttonOffset;
			
		}
	}
	
	public IEnumerator CreateEnemy(int numOfenemy){
		if (inTestYourself){
			for (int i = 0; i < numOfenemy; i++){
				// Retries random slots until it finds a free one, so numOfenemy must not exceed
				// the number of free slots.
				int randomAnim = UnityEngine.Random.Range(0, enemyArray.Length);
				while(enemyArray[randomAnim] != null){
					randomAnim = UnityEngine.Random.Range(0, enemyArray.Length);
				}
				enemyArray[randomAnim] = Instantiate(enemyPrefab) as GameObject;
				enemyArray[randomAnim].animation.Play("PlaneAnim" + randomAnim);
				enemyCount ++;
			}
		}
		
		// This wait only delays the coroutine's own end; the enemies are already spawned.
		yield return new WaitForSeconds (planeAnimationDuration);
	}
	
	void StartInstructionText(){
		typewriterEffect.mText = "Drag and drop the correct label to each HUD symbol.";
	}
	
	void Update(){
		if ( typewriterEffect != null && textLabel != null){
			if(!typewriterEffect.isWriting && textLabel.text != string.Empty){
				// Same pattern as HUDManager, with instructionDuration at 2 s.
				StartCoroutine(ClearText());
			}
		}
		
	}
	
	IEnumerator ClearText(){
		yield return new WaitForSeconds(instructionDuration);
		textLabel.text = string.Empty;
	}
	
	public void ShowAreas(){
		Color newColor = Color.white;
		// Alpha 0.4 shows the drop areas and alpha 0 hides them; they stay in place and active
		// either way.
		newColor.a = 0.4f;
		foreach(GameObject go in dropAreaArray){
			go.GetComponent<UISprite>().color = newColor;
		}
	}
	
	public void HideAreas(){
		Color newColor = Color.white;
		newColor.a = 0f;
		foreach(GameObject go in dropAreaArray){
			go.GetComponent<UISprite>().color = newColor;
		}
	}
	
	public void EnableDrag(){
		foreach( GameObject go in dragDropItemArray){
			go.GetComponent<DragDropItemTest>().enabled = true;
		}
		foreach(GameObject go in dropAreaArray){
			go.GetComponent<DragDropSurfaceTest>().enabled = true;
		}
	}
	
	public void DisableDrag(){
		foreach(GameObject go in dropAreaArray){
			go.GetComponent<DragDropSurfaceTest>().enabled = false;
		}
		foreach( GameObject go in dragDropItemArray){
			go.GetComponent<DragDropItemTest>().enabled = false;
		}
	}
	
	public void Correct(){
		// The foreground panel stays hidden while the missile flies; FireAnimation brings it back
		// unless the round ends.
		foregroundPanel.SetActive(false);
		StartCoroutine(FireAnimation());
		
	}
	
	IEnumerator FireAnimation(){
		
		// Retries random slots until it finds an occupied one, so at least one live enemy must
		// exist.
		GameObject target = enemyArray[UnityEngine.Random.Range(0,enemyArray.Length)];
		while( target == null){
			target = enemyArray[UnityEngine.Random.Range(0,enemyArray.Length)];
		}
		missileManager.target = target;
		missileManager.Fire();
		
		yield return new WaitForSeconds (firingAnimationDuration);
		
		
		answered++;
		
		// Only a correct answer that follows another correct answer extends the streak.
		if (isPrevAnsCorrect){
			currentStreak++;
		}
		
		isPrevAnsCorrect = true;
		
		// Only correct answers count towards TOTAL, so a round always needs ten correct drops.
		if ( answered == TOTAL){
			ShowEnd();
		}
		else {
			if (enemyCount < minEnemy){
				// Random.Range(1,3) with int arguments gives 1 or 2.
				StartCoroutine(CreateEnemy(UnityEngine.Random.Range(1,3)));
			}
			foregroundPanel.SetActive(true);
		}
	}
	public void Wrong(){
		
		isPrevAnsCorrect = false;
		
		// Saves the best run before resetting; for example, correct, correct, wrong stores 2.
		if (currentStreak > longestStreak){
			longestStreak = currentStreak;
		}
		currentStreak = 1;
		
		// Drops are ignored until MissedAnimation re-enables them after instructionDuration.
		DisableDrag();
		
		StartCoroutine(MissedAnimation());
	}
	
	IEnumerator MissedAnimation(){
		
		// tween missed
		misses++;
		// Resetting before PlayForward makes the tweens replay from the start on every miss.
		missedLabelOffset.Reset();
		missedLabelAlpha.Reset();
		missedLabelOffset.PlayForward();
		missedLabelAlpha.PlayForward();
		
		yield return new WaitForSeconds(instructionDuration);
		EnableDrag();
	}
	
	void ShowEnd(){
		ClearEnemy();
		// Folds in the final run, since no Wrong call follows the last correct answer.
		if (currentStreak > longestStreak){
			longestStreak = currentStreak;
		}
		endLabel.text = "Longest Streak: " + longestStreak + "\n\nTotal misses: " + misses;
		activePanel.SetActive(false);
		endPanel.SetActive(true);
	}
	
	public void RemoveEnemy(GameObject enemy){
		for(int i = 0; i < enemyArray.Length; i++){
			// Matches by instance ID and clears only the first match; an object not in the array
			// changes nothing.
			if(enemyArray[i] != null && enemy.GetInstanceID() == enemyArray[i].GetInstanceID()){
				enemyArray[i] = null;
				enemyCount --;
				break;
			}
		}
	}
	
	public void Show(){
		inTestYourself = true;
		typewriterEffect.Toggle();
		
		foregroundPanel.SetActive(true);
		
		for (int i = 0; i < enemyArray.Length; i++){
			if (enemyArray[i] != null){
				enemyArray[i].SetActive(true);
				// Restarts the clip from the beginning rather than resuming where Hide stopped it.
				if (enemyAnimationStatus[i]){
					enemyArray[i].animation.Play("PlaneAnim" + i );
					enemyAnimationStatus[i] = false;
				}
			}
		}
		
		// Makes sure there is something to fire at after returning; Range(1,3) spawns 1 or 2
		// enemies.
		if (enemyCount == 0){
			
			StartCoroutine(CreateEnemy(UnityEngine.Random.Range(1,3)));
		}
	}
	
	public void Hide(){
		inTestYourself = false;
		typewriterEffect.Toggle();
		
		foregroundPanel.SetActive(false);
		
		for (int i = 0; i < enemyArray.Length; i++){
			if (enemyArray[i] != null ){
				// Records playing animations before deactivating, since Show uses these flags to
				// replay them.
				if (enemyArray[i].animation.isPlaying){
					enemyAnimationStatus[i] = true;
				}
				enemyArray[i].SetActive(false);
			}
		}
	}
	
	void ClearEnemy(){
		for (int i = 0; i < enemyArray.Length; i++){
			if(enemyArray[i] != null){
				Destroy(enemyArray[i]);
			}
			// Leaves enemyCount alone; Initialize zeroes it separately.
			enemyArray[i] = null;
		}
	}
	
}
