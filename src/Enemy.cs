/*
 * Flies an enemy plane among a list of targets from EnemyManager. Each frame it steers toward the
 * current target and is pushed apart from other enemies and the player. It switches to chasing the
 * player whenever the player comes within a 30° cone ahead of it. Inside a 10° cone it starts a
 * coroutine that damages the player and turns the gun particles on. The pause calls freeze Update.
 * Destroy swaps the model for fractured pieces and unregisters the enemy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy : Character {
  private float actualSensitivity = 0.35f;
  private float originalSensitivity;
  private float targetAngle;
  private float firingAngle;
  private float bufferDistance;
  public ParticleEmitter leftGun;
  public ParticleEmitter rightGun;
  public AudioClip explosionSound;
  public AudioClip gunSound;
  
  internal GameObject targetLockGO;
  private GameObject _model;
  private FracturedObject _fracturedObject;

  private bool _gamePaused;
  private Vector3 relativePos;
  private Quaternion rotationVector;
  private Quaternion rotQ;
  private float yRot;
  private float lastYRot;
  private bool canFireCannons;

  public bool attackable { get; set; }
  public Vector3 currentVelocityVector { get; private set; }
  
  // Use this for initialization
  public override void Initialize()
  {
    // Randomises each plane: sensitivity falls in 0.15–0.55 and speed within ±5 of the inspector
    // value.
    actualSensitivity = Random.Range(actualSensitivity - 0.2f, actualSensitivity + 0.2f);
    originalSensitivity = actualSensitivity;

    speed = Random.Range(speed - 5, speed + 5);
    currentVelocityVector = Vector3.zero;
    targetAngle = 30.0f;
    firingAngle = 10.0f;
    bufferDistance = 10.0f;
    separationRadius = 100.0f;
    attackable = false;
    lockedOnTarget = false;

    targetLockGO = transform.FindChild("Plane Container").gameObject;
    targetLockGO.SetActive(false);

    _model = transform.FindChild("Sukhoi_SU34").gameObject;
    _fracturedObject = gameObject.GetComponentInChildren<FracturedObject>();
    _fracturedObject.gameObject.SetActive(false);

    targets = EnemyManager.Instance.GetTarget(5);

    _gamePaused = false;
    GetNextTarget();
  }

  public void OnPauseGame()
  {
    _gamePaused = true;
  }
  
  public void OnUnpauseGame()
  {
    _gamePaused = false;
  }

  // Update is called once per frame
  public override void Update()
  {
    if(!_gamePaused)
    {
      if(targets == null || targets.Count == 0)
      {
        return;
      }
      UpdateMovement();

      // Places the lock marker 40 units from the plane along the line to the player and turns it
      // to face the player.
      if(attackable)
      {
        Vector3 line = Player.Instance.gameObject.transform.position - this.transform.position;

        targetLockGO.transform.position = this.transform.position + (line.normalized * 40);
        targetLockGO.transform.LookAt(Player.Instance.transform.position);
      }
    }
  }

  // Updates the rotation towards the current target, called from UpdateMovement()
  private void UpdateRotationVector()
  {
    relativePos = currentTarget.transform.position - transform.position;
    rotationVector = Quaternion.LookRotation(relativePos);
  }

  // Update the direction the enemy is facing, called from UpdateMovement()
  private void UpdateRotation()
  {
    rotQ = Quaternion.Lerp(transform.rotation, rotationVector, Time.deltaTime * actualSensitivity);
    transform.rotation = rotQ;

    // Banks the plane by the frame's change in heading, clamped to ±3°: a heading change of 5°
    // gives 3° of roll about world Z.
    yRot = lastYRot - transform.localEulerAngles.y;
    yRot = Mathf.Clamp(yRot, -3, 3);
    transform.Rotate(0,0,yRot,Space.World);

    lastYRot = transform.localEulerAngles.y;
  }
  
  // Update which target the enemy should be aiming towards, called from UpdateMovement()
  private void UpdateTargeting()
  {
    Vector3 line = Player.Instance.transform.position - transform.position;
    float angle = Vector3.Angle(transform.forward, line);

    // Entering the 30° cone makes the player the target, sets lockedOnTarget and raises
    // sensitivity by 0.5 so the plane turns harder. Leaving the cone restores the sensitivity and
    // picks a new target.
    if(angle <= targetAngle)
    {
      if(currentTarget != Player.Instance.gameObject)
      {
        currentTarget = Player.Instance.gameObject;
        lockedOnTarget = true;
        actualSensitivity = actualSensitivity + 0.5f;
      }

      // A burst starts only when none is flagged; any frame that clears canFireCannons lets the
      // running coroutine end within 0.25 s.
      if(angle <= firingAngle && !canFireCannons)
      {
        StartCoroutine(FireCannons());
      }
      else
      {
        canFireCannons = false;
      }
    }
    else
    {
      if(currentTarget == Player.Instance.gameObject)
      {
        actualSensitivity = originalSensitivity;
        lockedOnTarget = false;
        GetNextTarget();
      }
      else
      {
        canFireCannons = false;
      }
    }
  }

  private IEnumerator FireCannons()
  {
    canFireCannons = true;
    Player.Instance.TakeDamage(this.transform.position);
    leftGun.emit = true;
    rightGun.emit = true;
    audio.PlayOneShot(gunSound, AppManager.Instance.SoundVolume);

    // Keeps the emitters on until UpdateTargeting clears the flag; TakeDamage is called once per
    // burst.
    while(canFireCannons)
    {
      yield return new WaitForSeconds(0.25f);
    }

    leftGun.emit = false;
    rightGun.emit = false;
  }

  // Get the velocity vector, called from UpdateMovement()
  private Vector3 GetVelocityVector()
  {
    // Forward speed plus the two push-away vectors, applied by Translate in the plane's own space.
    Vector3 vector = new Vector3(0, 0, speed);
    vector += GetSeparation() + GetSeparationFromPlayer();

    return vector;
  }
  
  private Vector3 GetSeparation()
  {
    Vector3 vector = new Vector3(0f, 0f, 0f);
    foreach(GameObject enemy in EnemyManager.Instance.enemies)
    {
      if(gameObject.GetInstanceID() != enemy.GetInstanceID())
      {
        float distance = Vector3.Distance(enemy.transform.position, gameObject.transform.position);
        if(distance < separationRadius)
        {
          // Closer neighbours weigh more: with a radius of 100, an enemy 50 units away weighs 2
          // and one 25 away weighs 4.
          vector += Vector3.Normalize(gameObject.transform.position - enemy.transform.position) * (separationRadius / distance);
        } 
      }
    }
    // Normalising fixes the push at 20% of speed whatever the number of neighbours; with none in
    // range, it stays zero.
    vector = Vector3.Normalize(vector) * speed * 0.2f;
    
    return vector;
  }
  
  private Vector3 GetSeparationFromPlayer()
  {
    Vector3 vector = new Vector3(0f, 0f, 0f);

    float distance = Vector3.Distance(Player.Instance.transform.position, gameObject.transform.position);
    if(distance < Player.Instance.separationRadius)
    {
      vector += Vector3.Normalize(gameObject.transform.position - Player.Instance.transform.position) * (Player.Instance.separationRadius / distance);
    } 
    vector = Vector3.Normalize(vector) * speed * 0.4f;
    
    return vector;
  }

  // Updates the velocity vector being used, called from Update()
  private void UpdateMovement()
  {
    currentVelocityVector = GetVelocityVector();
    positionVector = currentVelocityVector * Time.deltaTime;
    this.transform.Translate(positionVector);
    
    UpdateRotationVector();
    UpdateRotation();
    UpdateTargeting();
    
    // Once a non-player target is within 10 units, another one is picked.
    if(currentTarget != Player.Instance.gameObject)
    {
      float distance = Vector3.Distance(this.transform.position, currentTarget.transform.position);
      if(distance < bufferDistance)
      {
        GetNextTarget();
      }
    }
  }

  // Updates the target to move towards, called from UpdateMovement()
  protected override void GetNextTarget()
  {
    // Random.Range with integer bounds excludes Count, so the index is 0 to Count-1; it re-rolls
    // until the pick differs from the current target.
    GameObject newTarget = targets[Random.Range(0, targets.Count)];

    while(newTarget == currentTarget)
    {
      newTarget = targets[Random.Range(0, targets.Count)];
    }

    currentTarget = newTarget;
  }

  public void Destroy()
  {
    // A near-zero speed keeps the wreck almost still while the pieces fly and sound plays.
    speed = 0.01f;
    _model.renderer.enabled = false;
    _fracturedObject.gameObject.SetActive(true);
    audio.PlayOneShot(explosionSound, AppManager.Instance.SoundVolume);
    
    foreach(Transform child in _fracturedObject.transform)
    {
      Destroy(child.gameObject, 3.0f);
    }

    _fracturedObject.Explode(transform.position, 100.0f);
    
    targetLockGO.SetActive(false);
    Destroy(gameObject, 3.0f);

    // Unregisters at once, so the other planes' separation loops no longer count this one during
    // the 3 s before it is destroyed.
    EnemyManager.Instance.RemoveEnemy(gameObject.GetInstanceID());
  }
  
  public void CleanUp()
  {
    // Removes the plane after 10 seconds instead of exploding it.
    StartCoroutine(DestroyWithDelay(10.0f));
  }

  private IEnumerator DestroyWithDelay(float delay)
  {
    yield return new WaitForSeconds(delay);
    Destroy(gameObject);
  }
}
