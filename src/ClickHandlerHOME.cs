/*
 * Button handlers that load scenes by name; the two home handlers first destroy the persistent
 * AppManager object.
 */
using UnityEngine;

public class ClickHandlerHOME : MonoBehaviour
{
  public void OnClick_STARTGAME()
  {
    Application.LoadLevel("LevelSelect");
  }

  public void OnClick_HUD()
  {
    Application.LoadLevel("HUD");
  }

  public void OnClick_BRIEF()
  {
    Application.LoadLevel("Brief");
  }

  public void OnClick_HOME()
  {
    // Once it is destroyed, the next Instance access builds a fresh AppManager, which reloads
    // settings and progress from disk.
    Destroy(AppManager.Instance.gameObject);
    Application.LoadLevel("Menu");
  }

  public void OnClick_BRIEF_TO_HOME()
  {
    Destroy(AppManager.Instance.gameObject);
    Application.LoadLevel("Menu");
  }

  public void OnClick_SETTINGS()
  {
    Debug.Log("SETTINGS");
  }

  public void OnClick_INFO()
  {
    Debug.Log("INFO");
  }
}
