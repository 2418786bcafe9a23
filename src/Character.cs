using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base for moving agents; subclasses fill in Initialize, Update and GetNextTarget.
/// </summary>
public class Character : MonoBehaviour {
  public float speed;
  [HideInInspector]
  public float separationRadius { get; set; }
  /// <summary>
  /// True while the character is steering at the player instead of waypoints.
  /// </summary>
  public bool lockedOnTarget { get; set; }

  protected List<GameObject> targets;
  protected GameObject currentTarget;
  protected Vector3 positionVector;

  // Use this for initialization
  public virtual void Initialize()
  {

  }

  // Update is called once per frame
  public virtual void Update()
  {
  }

  // Updates the target to move towards
  virtual protected void GetNextTarget()
  {
  }
}
