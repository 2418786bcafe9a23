/*
 * Drives the player ship: each unpaused frame it locks onto enemies inside a narrow cone ahead,
 * and it fires a missile at one locked enemy while the fire joystick is held. It also handles
 * pickups and incoming damage. Awake resets state through Initialize and then leaves the game
 * paused, so Update does no locking or firing until OnUnpauseGame is called. Firing sets
 * _firedMissile, and the fireMissileWithDelay coroutine clears it later, which acts as the reload
 * gate. Health, score and the lock set are shared state that Initialize restores. TakeDamage and
 * the health pickup both refresh the slider from HealthNormalized, and TakeDamage also sets the
 * crack and blood panels from it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The player character class.
public class Player : Character
{
    // Editable constants.
    private const int _fullHealth = 100;
    /// <summary>
    /// Zero-padded to four digits: a score of 700 shows as SCORE: 0700.
    /// </summary>
    private const string _scoreStringFormat = "SCORE: {0:0000}";

    // Singleton instance.
    private static Player instance;
    /// <summary>
    /// Null until this component's Awake has run.
    /// </summary>
    public static Player Instance { get { return instance; } }

    // Editable fields.
    // The joystick the user uses to fire the missiles.
    public Joystick fireJoystick;

    // Edtibable field to display when an enemy has been destroyed.
    public UILabel enemyDestroyedLabel;
    public UITweener enemyDestroyedTweener;

    // Editable field of the health slider.
    public UISlider healthSliderReference;

    // Editable field of the score label.
    public UILabel scoreLabelReference;

    // Edtiable field of the cracked panels.
    public UIPanel leftCracksPanel;
    public UIPanel rightCracksPanel;

    // Editable field for the blood panel.
    public UIPanel bloodPanel;

    // Editable field for missile reload time.
    public UILabel missileReloadLabel;

    // Special effects.
    public GameObject shieldParticle, healthParticle;

    // Sound effects.
    public AudioClip missileFiredSound, warningSound, glassCrackSound, lockedOnSound;

    // Private fields.
    private int _playerHealth;
    /// <summary>
    /// Counts TakeDamage calls since health last dropped; health falls only once this exceeds
    /// _fullHealth.
    /// </summary>
    private int _damage;
    /// <summary>
    /// Lock-on cone half-angle in degrees and maximum lock range, both set in Awake.
    /// </summary>
    private float _targetAngle;
    private float _targetDistance;
    /// <summary>
    /// True from firing until the reload delay ends, which blocks another shot meanwhile.
    /// </summary>
    private bool _firedMissile;
    /// <summary>
    /// Set by the shield pickup for its duration; TakeDamage returns at once while this is true.
    /// </summary>
    private bool _invulnerable;
    private Radar _radar;
    private GameObject _joysticks;
    /// <summary>
    /// Makes GameOver run once, even though TakeDamage can keep being called at zero health.
    /// </summary>
    private bool _lostGame;
    /// <summary>
    /// _playedLockedOnSound limits the lock-on sound to once per five seconds.
    /// </summary>
    private bool _pausedGame, _playedLockedOnSound;

    // Properties.
    public int Score { get; private set; }
    public int EnemiesDowned { get; private set; }
    /// <summary>
    /// Enemies currently inside the lock cone, added to and removed from one by one each frame in
    /// Update.
    /// </summary>
    private HashSet<GameObject> _lockedOnEnemies { get; set; }

	// Use this for initialization
	void Awake ()
    {
        instance = this;

        _targetAngle = 15.0f;
        _targetDistance = 500.0f;
        separationRadius = 100.0f;
        _lockedOnEnemies = new HashSet<GameObject>();
        _radar = gameObject.GetComponent<Radar>();
        // Found by name; pausing and unpausing call SetActive on it, so a missing object fails
        // there.
        _joysticks = GameObject.Find("Dual Joysticks");

        // Deactives all sprites not shown at the beginning of the game.
        if (leftCracksPanel.gameObject.activeSelf)
            NGUITools.SetActive(leftCracksPanel.gameObject, false);

        if (rightCracksPanel.gameObject.activeSelf)
            NGUITools.SetActive(rightCracksPanel.gameObject, false);

        if (bloodPanel.gameObject.activeSelf)
            NGUITools.SetActive(bloodPanel.gameObject, false);

        // Initialize reactivates the panels just hidden but at zero alpha; OnPauseGame then leaves
        // the game paused until OnUnpauseGame.
        Initialize();
        OnPauseGame();
	}

    // Sets all the player fields at the begninning of the game.
    public override void Initialize()
    {
        Score = 0;
        scoreLabelReference.text = string.Format(_scoreStringFormat, Score);
        EnemiesDowned = 0;

        NGUITools.SetActive(enemyDestroyedLabel.gameObject, false);

        _damage = 0;
        _playerHealth = _fullHealth;
        healthSliderReference.value = HealthNormalized;

        // Activate all the panels.
        if (!leftCracksPanel.gameObject.activeSelf)
            NGUITools.SetActive(leftCracksPanel.gameObject, true);

        if (!rightCracksPanel.gameObject.activeSelf)
            NGUITools.SetActive(rightCracksPanel.gameObject, true);

        if (!bloodPanel.gameObject.activeSelf)
            NGUITools.SetActive(bloodPanel.gameObject, true);

        // Panels stay active but fully transparent; TakeDamage raises their alpha as health drops.
        leftCracksPanel.alpha = 0.0f;
        rightCracksPanel.alpha = 0.0f;
        bloodPanel.alpha = 0.0f;

        if (_lockedOnEnemies.Count > 0)
            _lockedOnEnemies.Clear();

        _firedMissile = false;
        _invulnerable = false;
        // Puts the player back at the world origin with no rotation, so a restarted game begins
        // from the same pose.
        transform.position = Vector3.zero;
        transform.rotation = Quaternion.identity;
        _lostGame = false;

        _playedLockedOnSound = false;

        NGUITools.SetActive(missileReloadLabel.gameObject, false);
    }

    public void OnPauseGame()
    {
        _pausedGame = true;
        _radar.enabled = false;
        _joysticks.SetActive(false);
    }

    public void OnUnpauseGame()
    {
        _pausedGame = false;
        _radar.enabled = true;
        _joysticks.SetActive(true);
    }

    // Called when player collides with an object.
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Health"))
        {
            // Adds 20 capped at full, so 90 becomes 100, not 110. At full health the pickup is
            // still destroyed but gives nothing.
            if (_playerHealth < _fullHealth)
            {
                _playerHealth = Mathf.Clamp(_playerHealth + 20, 0, _fullHealth);
                healthSliderReference.value = HealthNormalized;
                StartCoroutine(showGameObjectForDuration(healthParticle, 3.0f));
            }

            Destroy(other.gameObject);
        }

        else if (other.gameObject.CompareTag("Shield"))
        {
            StartCoroutine(showGameObjectForDuration(shieldParticle, 3.0f));
            // The shield grants three seconds of invulnerability alongside its three-second
            // particle effect.
            StartCoroutine(setInvulerabilityForDuration(3.0f));
            Destroy(other.gameObject);
        }
    }

    public override void Update()
    {
        // Don't do updating when the game is paused.
        if (_pausedGame)
            return;

        if (EnemyManager.Instance.enemies != null)
        {
            foreach (GameObject enemy in EnemyManager.Instance.enemies)
            {
                var toEnemyVector = enemy.transform.position - transform.position;
                var angle = Vector3.Angle(transform.forward, toEnemyVector);
                var enemyScript = enemy.GetComponent<Enemy>();

                // Locks when the enemy is under 15 degrees off the forward axis and closer than
                // 500 units. An enemy 400 units away at 10 degrees locks; one 600 units away does
                // not. Otherwise the lock marker is hidden and the enemy leaves the set.
                if (angle < _targetAngle && toEnemyVector.magnitude < _targetDistance)
                {
                    enemyScript.attackable = true;
                    enemyScript.targetLockGO.SetActive(true);
                    _lockedOnEnemies.Add(enemy);
                }

                else
                {
                    enemyScript.attackable = false;
                    enemyScript.targetLockGO.SetActive(false);
                    _lockedOnEnemies.Remove(enemy);
                }
            }
        }

        // The flag stays set for five seconds inside the coroutine, so a held lock replays the
        // sound at most every five seconds.
        if (_lockedOnEnemies.Count > 0 && !_playedLockedOnSound)
            StartCoroutine(PlayLockedOnSound());

        if (!_firedMissile && fireJoystick.IsFingerDown() && _lockedOnEnemies.Count > 0)
        {
            _firedMissile = true;

            // Takes whichever enemy the set enumerates first, not the nearest. It is removed from
            // both the lock set and the manager's enemies, so later frames no longer scan it.
            var target = _lockedOnEnemies.ElementAt(0);
            _lockedOnEnemies.Remove(target);
            EnemyManager.Instance.enemies.Remove(target);

            // The score and kill count are credited at launch, before the missile exists.
            TargetHit(target.GetInstanceID());

            target.GetComponent<Enemy>().CleanUp();

            // Time until the next shot is the fixed one-second wait in the coroutine plus this
            // delay.
            StartCoroutine(fireMissileWithDelay(target, 1.0f));
        }
	}

    IEnumerator PlayLockedOnSound()
    {
        _playedLockedOnSound = true;
        audio.PlayOneShot(lockedOnSound, AppManager.Instance.SoundVolume);
        yield return new WaitForSeconds(5.0f);
        _playedLockedOnSound = false;
    }

    IEnumerator setInvulerabilityForDuration(float duration)
    {
        _invulnerable = true;
        yield return new WaitForSeconds(duration);
        _invulnerable = false;
    }

    IEnumerator showGameObjectForDuration(GameObject go, float duration)
    {
        go.SetActive(true);
        yield return new WaitForSeconds(duration);
        go.SetActive(false);
    }

    IEnumerator fireMissileWithDelay(GameObject target, float delay)
    {
        // Shoot a missile after one second.
        audio.PlayOneShot(missileFiredSound, AppManager.Instance.SoundVolume);
        // The missile is created one second after the launch sound whatever delay is; delay only
        // sets the reload that follows.
        yield return new WaitForSeconds(1.0f);
        MissileManager.Instance.CreateMissile(target);

        NGUITools.SetActive(missileReloadLabel.gameObject, true);
        var tweener = missileReloadLabel.gameObject.GetComponent<UITweener>();
        // Reset before Play restarts the reload animation from its beginning on each shot.
        tweener.Reset();
        tweener.Play();

        yield return new WaitForSeconds(delay);
        // Clearing the flag here is what lets Update fire again.
        _firedMissile = false;
        NGUITools.SetActive(missileReloadLabel.gameObject, false);
    }

    public void ShowEnemyDestroyedConfirmation()
    {
        NGUITools.SetActive(enemyDestroyedLabel.gameObject, true);
        enemyDestroyedTweener.Reset();
        enemyDestroyedTweener.Play();
    }

    protected override void GetNextTarget()
    {
        // Can't do anything.
    }

    // Tells the player an enemy has been hit given the object id.
    public void TargetHit(int objectId)
    {
        EnemiesDowned++;
        AddScore();
    }

    // Damages the player and updates health panels.
    public void TakeDamage(Vector3 enemyPosition)
    {
        if (_invulnerable)
            return;

        // With _fullHealth at 100, the counter must reach 101 before health drops by 5 and the
        // counter resets. Health therefore moves in steps of five, and pickups add 20, so it stays
        // a multiple of five.
        _damage++;

        if (_damage > _fullHealth && _playerHealth > 0)
        {
            _playerHealth -= 5;
            healthSliderReference.value = HealthNormalized;
            audio.PlayOneShot(glassCrackSound, AppManager.Instance.SoundVolume);

            var enemyPlayerVector = enemyPosition - transform.position;
            var normal = Vector3.Cross(transform.forward, enemyPlayerVector);
            // The sign of this dot product gives the side. Positive means the enemy is to the
            // player's right in Unity's left-handed axes, and negative means left. An enemy
            // exactly ahead or behind changes neither panel.
            var crossProduct = Vector3.Dot(normal, transform.up);

            if (crossProduct > 0)
            {
                // Cracks grow twice as fast as health falls: at 80 health the alpha is 0.4, and at
                // 50 or below it is fully opaque.
                rightCracksPanel.alpha = Mathf.Clamp(2.0f * (1 - HealthNormalized), 0.0f, 1.0f);
            }
            else if (crossProduct < 0)
            {
                leftCracksPanel.alpha = Mathf.Clamp(2.0f * (1 - HealthNormalized), 0.0f, 1.0f);
            }

            // Once the player is below a threshold, start bleeding.
            if (HealthNormalized <= 0.2)
            {
                audio.PlayOneShot(warningSound, AppManager.Instance.SoundVolume);
                // Blood fades in over the last fifth of health: 20 health gives 0, 10 gives 0.5,
                // and 0 gives 1.
                bloodPanel.alpha = (0.2f - HealthNormalized) / 0.2f;
            }

            _damage = 0;
        }

        // Checked on every call, including while invulnerable is false but no hit has landed yet,
        // so reaching zero health ends the game on the next call.
        if (!_lostGame && _playerHealth <= 0)
        {
            _lostGame = true;
            GameController.Instance.GameOver();
        }
    }

    // Updates the score.
    private void AddScore()
    {
        // Each kill adds _fullHealth, 100 points, so three kills show SCORE: 0300.
        Score += _fullHealth;
        scoreLabelReference.text = string.Format(_scoreStringFormat, Score);
    }

    /// <summary>
    /// Health as a fraction of full health, from 0 to 1.
    /// </summary>
    private float HealthNormalized { get { return (float)_playerHealth / _fullHealth; } }
}
