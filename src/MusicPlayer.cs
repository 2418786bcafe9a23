/*
 * Persistent music source; its Instance is set in Awake, or by AppManager right after
 * instantiating it.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
  private static MusicPlayer _instance;
  public static MusicPlayer Instance
  {
    get { return _instance; }
    set { _instance = value; }
  }

  void Awake()
  {
    DontDestroyOnLoad(this.gameObject);
    _instance = this;
  }
}
