/*
 * Keeps the player's volume settings and per-level progress in two XML files under
 * Application.persistentDataPath and exposes them as properties and parallel per-level lists.
 * Awake copies each file from a bundled Resources text asset on first run, loads both documents,
 * fills the lists and starts a persistent music player if none exists. SaveSettings and SaveData
 * change the in-memory values and the loaded XDocument together, then write the whole document
 * back. ResetLevelInfo restores the bundled levels file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

public class AppManager : MonoBehaviour
{
  private static AppManager _instance;
  public static AppManager Instance
  {
    // Reuses a GameObject named "AppManager", adding the component if it lacks one, or creates
    // that object; adding the component runs Awake, which loads the files.
    get
    {
      if(_instance == null)
      {
        GameObject go = GameObject.Find("AppManager");

        if(go != null)
        {
          AppManager appManager = go.GetComponent<AppManager>();
          if(appManager != null)
          {
            _instance = appManager;
          }
          else
          {
            _instance = go.AddComponent<AppManager>();
          }
        }
        else
        {
          GameObject newGO = new GameObject();
          newGO.name = "AppManager";
          _instance = newGO.AddComponent<AppManager>();
        }
      }

      return _instance;
    }
  }

  public int LevelNumber { get; set; }
  public float MusicVolume { get; set; }
  public float SoundVolume { get; set; }

  /// <summary>
  /// Entry i of each list comes from the i-th Level element of levels.xml, in document order.
  /// </summary>
  public List<bool> levelComplete { get; set; }
  public List<int> highscores { get; set; }
  public List<Rank> ranks { get; set; }
  public List<int> kills { get; set; }
  public List<int> timeTaken { get; set; }

  private string _settingsFilePath;
  private string _levelsFilePath;
  private XDocument _settingsDocument;
  private XDocument _levelsDocument;

  void Awake()
  {
    // Keeps this object alive across scene loads so that progress and volumes carry between
    // scenes.
    DontDestroyOnLoad(this.gameObject);

    _settingsFilePath = Path.Combine(Application.persistentDataPath, "settings.xml");
    _levelsFilePath = Path.Combine(Application.persistentDataPath, "levels.xml");

    // Only a missing file is seeded, so saved progress is not overwritten here.
    if(!File.Exists(_settingsFilePath))
    {
      string content = (Resources.Load("settings") as TextAsset).text;
      File.WriteAllText(_settingsFilePath, content);
    }

    if(!File.Exists(_levelsFilePath))
    {
      string content = (Resources.Load("levels") as TextAsset).text;
      File.WriteAllText(_levelsFilePath, content);
    }

    _settingsDocument = XDocument.Load(_settingsFilePath);
    _levelsDocument = XDocument.Load(_levelsFilePath);

    // Each list takes one child per Level, so a Level that lacks, for example, its kills element
    // shifts every later kills entry down one index.
    levelComplete = _levelsDocument.Root.Elements("Levels").Elements("Level").Elements("complete").Select(complete => Convert.ToBoolean(complete.Value)).ToList();
    highscores = _levelsDocument.Root.Elements("Levels").Elements("Level").Elements("highscore").Select(x => int.Parse(x.Value)).ToList();
    // Stored integers are cast straight to Rank; SaveData treats a larger value as a better rank.
    ranks = _levelsDocument.Root.Elements("Levels").Elements("Level").Elements("rank").Select(x => (Rank)(int.Parse(x.Value))).ToList();
    kills = _levelsDocument.Root.Elements("Levels").Elements("Level").Elements("kills").Select(x => int.Parse(x.Value)).ToList();
    timeTaken = _levelsDocument.Root.Elements("Levels").Elements("Level").Elements("timeTaken").Select(x => int.Parse(x.Value)).ToList();

    // The invariant culture matches the format that XElement.SetValue writes in SaveSettings, so
    // "0.5" reads the same under any device locale.
    MusicVolume = float.Parse(_settingsDocument.Root.Element("Volume").Element("Music").Value, CultureInfo.InvariantCulture);
    SoundVolume = float.Parse(_settingsDocument.Root.Element("Volume").Element("Sound").Value, CultureInfo.InvariantCulture);

    GameObject go = GameObject.Find("Music Player");

    if(go == null)
    {
      GameObject musicGO = Instantiate(Resources.Load("Music Player")) as GameObject;
      musicGO.name = "Music Player";

      MusicPlayer.Instance = musicGO.GetComponent<MusicPlayer>();
      // Music plays at 40% of the setting: a MusicVolume of 1 gives an AudioSource volume of 0.4.
      MusicPlayer.Instance.audio.volume = 0.4f * MusicVolume;
      MusicPlayer.Instance.audio.Play();
    }
  }

  public void ResetLevelInfo()
  {
    // Overwrites the saved file with the bundled default, then reloads it and rebuilds all five
    // lists so that memory and disk agree.
    string content = (Resources.Load("levels") as TextAsset).text;
    File.WriteAllText(_levelsFilePath, content);
    _levelsDocument = XDocument.Load(_levelsFilePath);

    levelComplete = _levelsDocument.Root.Elements("Levels").Elements("Level").Elements("complete").Select(complete => Convert.ToBoolean(complete.Value)).ToList();
    highscores = _levelsDocument.Root.Elements("Levels").Elements("Level").Elements("highscore").Select(x => int.Parse(x.Value)).ToList();
    ranks = _levelsDocument.Root.Elements("Levels").Elements("Level").Elements("rank").Select(x => (Rank)(int.Parse(x.Value))).ToList();
    kills = _levelsDocument.Root.Elements("Levels").Elements("Level").Elements("kills").Select(x => int.Parse(x.Value)).ToList();
    timeTaken = _levelsDocument.Root.Elements("Levels").Elements("Level").Elements("timeTaken").Select(x => int.Parse(x.Value)).ToList();
  }
  
  public void SaveSettings(float music, float sound)
  {
    MusicVolume = music;
    SoundVolume = sound;
    MusicPlayer.Instance.audio.volume = 0.4f * MusicVolume;
    MusicPlayer.Instance.audio.Play();

    _settingsDocument.Root.Element("Volume").Element("Music").SetValue(music);
    _settingsDocument.Root.Element("Volume").Element("Sound").SetValue(sound);
    _settingsDocument.Save(_settingsFilePath);
  }

  public void SaveData(int levelNumber, int score, Rank rank, int enemiesDowned, int elapsedTime)
  {
    // The element is matched by its Id attribute, but the lists are indexed by levelNumber, so Id
    // n must be the n-th Level; First throws if no Id matches.
    XElement levelInfo = _levelsDocument.Root.Elements("Levels").Elements("Level").First(arg => arg.Attribute("Id").Value.Equals(levelNumber.ToString()));
    levelInfo.Element("complete").SetValue("true");
    levelComplete[levelNumber] = true;

    // A stat is stored only when it beats the saved best: a larger score, rank or kill count, or a
    // shorter time. A stored time of 90 becomes 75 when elapsedTime is 75, but stays 90 when it is
    // 100.
    if(score > highscores[levelNumber])
    {
      highscores[levelNumber] = score;
      levelInfo.Element("highscore").SetValue(score);
    }

    if(rank > ranks[levelNumber])
    {
      ranks[levelNumber] = rank;
      levelInfo.Element("rank").SetValue((int)rank);
    }

    if(enemiesDowned > kills[levelNumber])
    {
      kills[levelNumber] = enemiesDowned;
      levelInfo.Element("kills").SetValue(enemiesDowned);
    }

    if(elapsedTime < timeTaken[levelNumber])
    {
      timeTaken[levelNumber] = elapsedTime;
      levelInfo.Element("timeTaken").SetValue(elapsedTime);
    }

    _levelsDocument.Save(_levelsFilePath);
  }
}
