/*
 * Acts as a text-driven player for the game's scenes, and Start must run before any Do, because
 * Start fills Engine's scene table and loads Menu. Each Do call parses one input line and sends
 * the matching NGUI-style messages or control values to a named object. After each action it runs
 * one frame through Frame, which runs a second frame when the scene changed. Screen reads the live
 * object list and the GUI draw list into text lines, and the remaining helpers find objects, parse
 * numbers and format output.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Does what Unity's player does: loads the scenes that Scenes builds, runs the frames and hands the user's input to the scripts.
public static class Host {
	public static void Start() {
		// Engine is reset before the scene table is filled and Menu is loaded.
		Engine.Reset();
		UnityEngine.Screen.width = 1024;
		UnityEngine.Screen.height = 768;
		// Each key is a name that Application.LoadLevel receives, as the Menu load below shows,
		// and each value is the Scenes method that builds that scene.
		Engine.scenes["Menu"] = Scenes.Menu;
		Engine.scenes["LevelSelect"] = Scenes.LevelSelect;
		Engine.scenes["DogFightingDemo"] = Scenes.DogFightingDemo;
		Engine.scenes["HUD"] = Scenes.HUD;
		Engine.scenes["Brief"] = Scenes.Brief;
		Application.LoadLevel("Menu");
		Frame();
	}

	// One command: press, drag, slide and stick then run a frame.
	public static void Do(string line) {
		// A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps,
		// so "  press  Start  OnClick " gives three words and a blank line returns with no output.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		int n = w.Length;
		if (n == 0) {
			return;
		}
		float x = 0, y = 0;
		GameObject go;
		switch (w[0]) {
		case "press":
			if (n < 3) {
				break;
			}
			// The object name is every word between the command and the last word, joined with
			// single spaces, so "press Start Button OnClick" sends OnClick to "Start Button".
			go = Find(string.Join(" ", w, 1, n - 2));
			if (go != null) {
				go.SendMessage(w[n - 1]);
				Frame();
			}
			return;
		case "drag":
			// Drag takes exactly two words after the command, so neither name can contain a space.
			if (n != 3) {
				break;
			}
			go = Find(w[1]);
			GameObject area = Find(w[2]);
			if (go != null && area != null) {
				// The order matters: DragDropItemTest saves its place and becomes held only on a
				// press, moves only while held, and goes back to its place on the release after
				// the drop.
				go.SendMessage("OnPress", true);
				// The drag delta is the world offset from the object to the area, with z dropped;
				// an object at (10,0,5) and an area at (40,20,0) give (30,20).
				go.SendMessage("OnDrag", (Vector2)(area.transform.position - go.transform.position));
				area.SendMessage("OnDrop", go);
				go.SendMessage("OnPress", false);
				Frame();
			}
			return;
		case "slide":
			// The value is the last word and must parse with the invariant culture, as in "slide
			// musicVolumeSlider 0.5".
			if (n < 3 || !Number(w[n - 1], out x)) {
				break;
			}
			go = Find(string.Join(" ", w, 1, n - 2));
			if (go != null) {
				UISlider slider = go.GetComponent<UISlider>();
				if (slider == null) {
					Print(go.name + " is no slider");
					return;
				}
				slider.value = x;
				Frame();
			}
			return;
		case "stick":
			// "stick NAME up" lifts the finger, and otherwise the last two words are x and y;
			// "stick up" alone has too few words and falls through to the unknown-command message.
			bool up = n >= 3 && w[n - 1] == "up";
			if (!up && (n < 4 || !Number(w[n - 2], out x) || !Number(w[n - 1], out y))) {
				break;
			}
			// The name drops the trailing "up" or the two numbers, so "stick control Joystick 0.5
			// -1" names "control Joystick" and touches at (0.5,-1).
			go = Find(string.Join(" ", w, 1, n - (up ? 2 : 3)));
			if (go != null) {
				Joystick stick = go.GetComponent<Joystick>();
				if (stick == null) {
					Print(go.name + " is no joystick");
					return;
				}
				if (up) {
					stick.Lift();
				} else {
					stick.Touch(new Vector2(x, y));
				}
				Frame();
			}
			return;
		case "wait":
			if (n != 2 || !Number(w[1], out x)) {
				break;
			}
			// Wait passes the number straight to Engine.Run and prints nothing; it gets no extra
			// frame on a scene change.
			Engine.Run(x);
			return;
		case "screen":
			if (n != 1) {
				break;
			}
			foreach (string s in Screen()) {
				Print(s);
			}
			return;
		}
		// Every break lands here: a wrong word count or a number that does not parse is reported
		// the same way as an unknown command.
		Print("unknown command: " + line.Trim());
	}

	// What the player's screen shows: the scene, each active widget with its tint, each locked button, the radar's blips, the audio playing and the last sound effects.
	public static List<string> Screen() {
		List<string> lines = new List<string> { Application.loadedLevelName };
		List<string> audio = new List<string>();
		List<string> sounds = new List<string>();
		Radar radar = null;
		// Objects inactive in the hierarchy are skipped, so children of a hidden panel never
		// appear.
		foreach (GameObject go in Engine.Objects) {
			if (!go.activeInHierarchy) {
				continue;
			}
			UIPanel panel = go.GetComponent<UIPanel>();
			UILabel label = go.GetComponent<UILabel>();
			UISlider slider = go.GetComponent<UISlider>();
			UISprite sprite = go.GetComponent<UISprite>();
			UITexture texture = go.GetComponent<UITexture>();
			AudioSource source = go.GetComponent<AudioSource>();
			UIWidget widget = go.GetComponent<UIWidget>();
			UIImageButton button = go.GetComponent<UIImageButton>();
			// The tint stays empty for pure white or for an object with no widget, and it is
			// appended only to label, sprite and texture lines.
			string tint = "";
			if (widget != null && !widget.color.Equals(Color.white)) {
				tint = " colour " + F(widget.color.r) + " " + F(widget.color.g) + " " + F(widget.color.b) + " " + F(widget.color.a);
			}
			if (panel != null) {
				lines.Add(go.name + ": panel alpha " + F(panel.alpha));
			}
			if (label != null) {
				// Newlines are escaped so that each label stays on one output line, and a null
				// text prints as an empty string.
				lines.Add(go.name + ": \"" + (label.text ?? "").Replace("\n", "\\n") + "\"" + tint);
			}
			if (slider != null) {
				lines.Add(go.name + ": slider " + F(slider.value));
			}
			if (sprite != null) {
				lines.Add(go.name + ": sprite " + sprite.spriteName + tint);
			}
			if (texture != null) {
				lines.Add(go.name + ": texture " + (texture.mainTexture != null ? texture.mainTexture.name : "none") + tint);
			}
			if (button != null && !button.isEnabled) {
				lines.Add(go.name + ": button off");
			}
			// If several active objects carry a Radar, the last one in Engine.Objects is the one
			// whose blips are listed.
			if (go.GetComponent<Radar>() != null) {
				radar = go.GetComponent<Radar>();
			}
			if (source != null && source.isPlaying) {
				audio.Add("audio " + go.name + ": " + (source.clip != null ? source.clip.name : "none") + " at " + F(source.volume));
			}
			if (source != null && source.lastOneShot != null) {
				sounds.Add("sound " + go.name + ": " + source.lastOneShot.name + " at " + F(source.lastOneShotVolume));
			}
		}
		if (radar != null) {
			// Only rectangles drawn with the radar's blip texture count, so the radar's own
			// background is excluded; each position is the rectangle's top-left corner.
			foreach (KeyValuePair<Rect, Texture> draw in GUI.draws) {
				if (draw.Value == radar.blipTexture) {
					lines.Add("radar blip at (" + F(draw.Key.x) + ", " + F(draw.Key.y) + ")");
				}
			}
		}
		// Audio lines and then sound lines come after all widget lines, whatever order the objects
		// are in.
		lines.AddRange(audio);
		lines.AddRange(sounds);
		return lines;
	}

	// One frame; when it loads a scene, one more, so the scene's scripts have started before the user acts.
	static void Frame() {
		string scene = Application.loadedLevelName;
		Engine.Frame();
		// The names are compared, so reloading the scene that is already loaded gets no second
		// frame.
		if (Application.loadedLevelName != scene) {
			Engine.Frame();
		}
	}

	static GameObject Find(string name) {
		// An active object so named, else a hidden one, as a button reaches its target either way.
		GameObject go = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
		if (go == null) {
			// Find returns null after this message, and each caller then returns without running a
			// frame.
			Print("no object " + name);
		}
		return go;
	}

	static bool Number(string s, out float value) {
		// The invariant culture makes "0.5" parse the same on any machine locale.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	static string F(float value) {
		// Two decimals with the invariant culture, so 0.333 prints as "0.33" and 1 prints as
		// "1.00".
		return value.ToString("0.00", CultureInfo.InvariantCulture);
	}

	static void Print(string line) {
		Engine.Out.WriteLine(line);
	}
}
