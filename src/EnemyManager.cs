/*
 * Keeps the scene's enemies and their waypoint objects as a singleton.
 * InitializeAndCreateFirstWave clears what a previous level left, scatters new waypoints and
 * spawns a first wave around the player. After that, Update tops the list back up one enemy at a
 * time, each after a one-second wait, whenever respawning is on and the count is below minEnemy.
 * Enemies ask GetTarget for random waypoints, and pause and unpause calls are passed on to each
 * enemy's Enemy component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyManager : MonoBehaviour {
	//Key Variables
	private static EnemyManager instance;
	public static EnemyManager Instance {
		get { return instance; }
	}
	
	public List<GameObject> targets { get; private set; }
	public List<GameObject> enemies { get; private set; }
	
	public bool debug = false;
	public float fieldWidth = 300f;
	public int numberOfWaypoints = 0;
	public GameObject enemyPrefab;
	
	/// <summary>
	/// Starts false, so Update does not touch the enemies list until a wave has been created and
	/// the list exists.
	/// </summary>
	private bool _respawningEnemies = false;
	
	/// <summary>
	/// Set while an AddEnemies coroutine is pending, so Update starts at most one top-up at a time.
	/// </summary>
	private bool _addingEnemies = false;
	private int minEnemy = 5, maxEnemy = 5;
	
	//Unity Functions
	void Awake() {
		instance = this;
	}
	
	void Update() {
		SpawnEnemies();
	}
	
	//Enemy Spawning Functions
	public void InitializeAndCreateFirstWave(int numberOfEnemies, bool respawningEnemies, bool randomRange) {
		RemoveAll();
		
		CreateField();
		
		_respawningEnemies = respawningEnemies;
		
		if (randomRange) {
			minEnemy = numberOfEnemies - 5;
			maxEnemy = numberOfEnemies + 5;		
		} else {
			minEnemy = numberOfEnemies;
			maxEnemy = numberOfEnemies;
		}
		// Unity's integer Random.Range excludes its upper bound but returns the lower one when
		// both are equal. A fixed count of 15 gives exactly 15, while a random range around 15
		// gives 10 to 19.
		CreateEnemies(Random.Range(minEnemy, maxEnemy));
		
		// Cleared so that a flag left over from the previous level cannot hold back top-ups.
		_addingEnemies = false;
	}
	
	//Add new enemies, if needed.
	private void SpawnEnemies() {
		//If we are spawning enemies and the number of enemies is too few, spawn more
		if (_respawningEnemies && enemies.Count < minEnemy && !_addingEnemies) {
			_addingEnemies = true;
			StartCoroutine(AddEnemies(1, 1f));
		}
	}
	
	//Spawn a wave of enemies.
	private IEnumerator AddEnemies(int number, float delay) {
		yield return new WaitForSeconds(delay);
		
		for (int i = 0; i < number; i++) {
			// Spawn points lie at ground height, anywhere in a 2000-unit square centred on the
			// player's x and z.
			Vector3 startPosition = new Vector3(
				Random.Range(Player.Instance.transform.position.x - 1000, Player.Instance.transform.position.x + 1000), 0,
				Random.Range(Player.Instance.transform.position.z - 1000, Player.Instance.transform.position.z + 1000));
			GameObject newEnemy = Instantiate(enemyPrefab, startPosition, Quaternion.identity) as GameObject;
			newEnemy.name = "Enemy_" + i;
			enemies.Add(newEnemy);
			Enemy enemy = newEnemy.GetComponent(typeof(Enemy)) as Enemy;
			enemy.Initialize();
		}
		_addingEnemies = false;
	}
	
	//Create the initial wave of enemies.
	private void CreateEnemies(int count) {
		//Initialize Enemies
		enemies = new List<GameObject>();
		for (int i = 0; i < count; i++) {
			Vector3 startPosition = new Vector3(
				Random.Range(Player.Instance.transform.position.x - 1000, Player.Instance.transform.position.x + 1000), 0,
				Random.Range(Player.Instance.transform.position.z - 1000, Player.Instance.transform.position.z + 1000));
			GameObject go = Instantiate(enemyPrefab, startPosition, Quaternion.identity) as GameObject;
			go.name = "Enemy_" + i;
			enemies.Add(go);
			Enemy enemy = go.GetComponent(typeof(Enemy)) as Enemy;
			enemy.Initialize();
		}
	}
	
	//Enemy AI Code
	public List<GameObject> GetTarget(int count) {
		//Ensure that we don't send the enemy to the target they already have
		int newTarget, oldTarget = 0;
		List<GameObject> retVal = new List<GameObject>();
		// Each draw repeats until it differs from the previous index, and that index starts at 0.
		// So the first waypoint returned is never targets[0], and no two in a row are the same.
		// targets needs at least two entries for the loop to end.
		for (int i = 0; i < count; i++) {
			newTarget = Random.Range(0, targets.Count);
			while (newTarget == oldTarget) {
				newTarget = Random.Range(0, targets.Count);
			}
			oldTarget = newTarget;
			retVal.Add(targets[newTarget]);
		}
		return retVal;
	}
	
	//Create the field of enemy waypoints
	public void CreateField() {
		//Initialize Targets
		targets = new List<GameObject>();
		for (int i=0; i<numberOfWaypoints; i++) {
			GameObject t;
			if (debug) {
				t = GameObject.CreatePrimitive(PrimitiveType.Sphere);
				t.transform.localScale *= 4;
			} else {
				t = new GameObject();
			}
			
			t.name = "EnemyTarget_" + i;
			// With fieldWidth 300, the points fill a sphere of radius 300 centred at (0, 150,
			// 150).
			t.transform.position = Random.insideUnitSphere * fieldWidth + new Vector3(0, fieldWidth/2, fieldWidth/2);
			targets.Add(t);
			
			t.transform.parent = this.transform;
		}
	}
	
	public void OnPauseGame() {
		if (enemies != null) {
			foreach (GameObject e in enemies) {
				Enemy enemyComponent = e.GetComponent<Enemy>();
				enemyComponent.OnPauseGame();
			}
		}
	}
	
	public void OnUnpauseGame() {
		if (enemies != null) {
			foreach (GameObject e in enemies) {
				Enemy enemyComponent = e.GetComponent<Enemy>();
				enemyComponent.OnUnpauseGame();
			}
		}
	}
	
	public void RemoveEnemy(int targetID) {
		Player.Instance.ShowEnemyDestroyedConfirmation();
		// A win is only reported once the list is empty, and GameWin ignores calls once its level
		// has stopped running.
		if (enemies.Count == 0) {
			GameController.Instance.GameWin();
		}
	}
	
	public void RemoveEnemies() {
		if (enemies != null) {
			foreach (GameObject f in enemies) {
				Destroy(f);
			}
			enemies.Clear();
		}
	}
	
	/// <summary>
	/// Unlike RemoveEnemies, this also destroys the waypoints. Destroy takes effect at the end of
	/// the frame, but the lists are cleared at once, so counts read zero right away.
	/// </summary>
	public void RemoveAll() {
		if (enemies != null) {
			foreach (GameObject f in enemies) {
				Destroy(f);
			}
			enemies.Clear();
		}
		if (targets != null) {
			foreach (GameObject t in targets) {
				Destroy(t);
			}
			targets.Clear();
		}
	}
}
