/*
 * Sizes this object's box trigger from the radar's dimensions in screen pixels, projected into
 * world space at the camera's far clip plane.
 */
using UnityEngine;

public class ColliderController : MonoBehaviour {
  private GameController gameController;
  
  // Use this for initialization
  void Start()
  {
    gameController = GameController.Instance;
  }
  
  public void SetCollider()
  {
    Radar radar = this.transform.GetComponent<Radar>();
    // Needs a Radar, a camera and a BoxCollider on this same object; copying y into x makes the
    // box's x and y sizes equal.
    Vector3 boundaryPoint = this.transform.camera.ScreenToWorldPoint(new Vector3(radar.RadarWidth, radar.RadarHeight, this.transform.camera.farClipPlane));
    boundaryPoint.x = boundaryPoint.y;
    BoxCollider col = this.transform.GetComponent<BoxCollider>();
    col.size = boundaryPoint;
  }
  
  void OnTriggerEnter(Collider other)
  {
    if(other.gameObject.tag.Equals("Enemy"))
    {
    }
  }
  
  void OnTriggerExit(Collider other)
  {
    if(other.gameObject.tag.Equals("Enemy"))
    {
    }
  }
}
