/*
 * Drives an info panel about HUD symbols, in which Start maps each of ten string keys to a
 * texture, a description, a label height and a button index. UpdateDisplay shows one key's entry
 * and, on its first visit, greys that key's button area and records the key. ShowButtons and
 * HideButtons then toggle only the recorded buttons, plus an arrow once all ten keys are recorded.
 * Other scripts reach it through the static Instance set in Awake, and Start must run before
 * UpdateDisplay. Update clears the intro label some seconds after its typewriter stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HUDManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake; with several instances, the last one to wake is kept.
	/// </summary>
	private static HUDManager instance;
	Dictionary<string,Texture2D> textureDictionary;
	Dictionary<string,string> labelDictionary;
	Dictionary<string,float> labelSizeDictionary;
	Dictionary<string,int> buttonIndexDictionary;
	/// <summary>
	/// Holds the keys already shown through UpdateDisplay; only key presence and Count are used,
	/// never the bool.
	/// </summary>
	Dictionary<string,bool> activatedButtonDictionary;
	/// <summary>
	/// Copy of the ten keys, so a random key can be picked by index.
	/// </summary>
	List<string> keyList;
	
	public UILabel uilabelIntro;
	public TypewriterEffect typewriterEffectIntro;
	/// <summary>
	/// Both arrays are indexed by the values in buttonIndexDictionary, so each needs at least ten
	/// elements in that key order.
	/// </summary>
	public GameObject[] buttonObjectArray;
	public GameObject[] buttonAreaArray; 
	/// <summary>
	/// Needs ten textures, ordered to match the keys added in Start.
	/// </summary>
	public Texture2D[] popupTextures;
	public UITexture uitexture;
	public UILabel uilabel;
	public UIStretch uistretch;
	public TypewriterEffect typewriterEffect;
	public GameObject arrow;
	public bool showArrow = true;
	
	float instructionDuration = 3f;
	float buttonAnimDuration = 2f;
	
	/// <summary>
	/// Set once every key has been visited; nothing shown clears it.
	/// </summary>
	bool allOpened = false;
	
	public static HUDManager Instance{
		get{
			return instance;
		}
	}
	
	public void Awake(){
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		textureDictionary = new Dictionary<string, Texture2D>();
		textureDictionary.Add("pitchladder", popupTextures[0]);
		textureDictionary.Add("flightpath", popupTextures[1]);
		textureDictionary.Add("loadfactor", popupTextures[2]);
		textureDictionary.Add("airspeed", popupTextures[3]);
		textureDictionary.Add("mach", popupTextures[4]);
		textureDictionary.Add("heading", popupTextures[5]);
		textureDictionary.Add("bankangle", popupTextures[6]);
		textureDictionary.Add("altitude", popupTextures[7]);
		textureDictionary.Add("radio", popupTextures[8]);
		textureDictionary.Add("navi", popupTextures[9]);
		
		labelDictionary = new Dictionary<string, string>();
		labelDictionary.Add("pitchladder","PITCH LADDER \nDisplays the aircraft's pitch/longitudinal axis relative to the ground level expressed in degrees at 5 degree intervals. It's also used as an artificial horizon.");
		labelDictionary.Add("flightpath", "FLIGHT PATH \nThe flight path marker FPM is the circle with 2 representative \"wings and a vertical tail\". It looks like an aircraft from behind. The FPM is used to display the direction the aircraft is actually travelling, that is the velocity vector of the aircraft.");
		labelDictionary.Add("loadfactor", "LOAD FACTOR \nThe number of \"Gs\" the aircraft is experiencing, where 1 G is 1 unit of gravitational force while standing on the ground.");
		labelDictionary.Add("airspeed", "AIRSPEED \nThe indicated airspeed of the aircraft expressed in Knots - nautical miles per hour.");
		labelDictionary.Add("mach", "MACH \nThe speed relative to the local speed of sound, where Mach 1 means the aircraft is flying at the speed of sound.");
		labelDictionary.Add("heading", "HEADING \nThe magnetic compass heading of the aircraft.");
		labelDictionary.Add("bankangle", "BANK ANGLE \nThe angle between the lateral axis (wings) of an aircraft in flight and the horizontal.");
		labelDictionary.Add("altitude", "ALTITUDE \nThe height of the aircraft above mean sea level expressed in feet.");
		labelDictionary.Add("radio", "RADAR ALTIMETER \nThe altitude of the aircraft above the ground over which it's flying.");
		labelDictionary.Add("navi", "NAVIGATION \nSteering between checkpoints.");
		
		labelSizeDictionary = new Dictionary<string, float>();
		// Relative label heights for uistretch; the longer flight path text gets the largest, 0.2.
		labelSizeDictionary.Add("pitchladder",0.15f);
		labelSizeDictionary.Add("flightpath",0.2f);
		labelSizeDictionary.Add("loadfactor",0.12f);
		labelSizeDictionary.Add("airspeed",0.12f);
		labelSizeDictionary.Add("mach",0.12f);
		labelSizeDictionary.Add("heading",0.075f);
		labelSizeDictionary.Add("bankangle",0.12f);
		labelSizeDictionary.Add("altitude",0.12f);
		labelSizeDictionary.Add("radio", 0.12f);
		labelSizeDictionary.Add("navi",0.075f);
		
		buttonIndexDictionary = new Dictionary<string, int>();
		buttonIndexDictionary.Add("pitchladder", 0);
		buttonIndexDictionary.Add("flightpath", 1);
		buttonIndexDictionary.Add("loadfactor", 2);
		buttonIndexDictionary.Add("airspeed", 3);
		buttonIndexDictionary.Add("mach", 4);
		buttonIndexDictionary.Add("heading", 5);
		buttonIndexDictionary.Add("bankangle", 6);
		buttonIndexDictionary.Add("altitude", 7);
		buttonIndexDictionary.Add("radio", 8);
		buttonIndexDictionary.Add("navi", 9);
		
		keyList = new List<string>(buttonIndexDictionary.Keys);
		
		activatedButtonDictionary = new Dictionary<string, bool>();
	}
	
	void Update(){
		if ( typewriterEffectIntro != null && uilabelIntro != null){
			// Fires once the intro typewriter has finished and text remains; ClearText then
			// empties the label after instructionDuration, 3 s.
			if(!typewriterEffectIntro.isWriting && uilabelIntro.text != string.Empty){
				StartCoroutine(ClearText());
			}
		}
	}
	
	IEnumerator ClearText(){
		yield return new WaitForSeconds(instructionDuration);
		uilabelIntro.text = string.Empty;
	}
	
	IEnumerator AnimateButtonArea(){
		// Draws random keys until it finds one not yet visited. That area is only reset, after 2
		// s, if its TweenAlpha is already running.
		string randomKey = keyList[Random.Range(0, keyList.Count)];
		while(activatedButtonDictionary.ContainsKey(randomKey)){
			randomKey = keyList[Random.Range(0, keyList.Count)];
		}
		GameObject currentArea = buttonAreaArray[buttonIndexDictionary[randomKey]];
		TweenAlpha tweenAlphaScript = currentArea.GetComponent<TweenAlpha>();
		
		if (tweenAlphaScript.enabled){
			yield return new WaitForSeconds(buttonAnimDuration);
			
			tweenAlphaScript.enabled = false;
			tweenAlphaScript.Reset();
		}
	
	}
	
	IEnumerator HighlightButtonArea(){
		// Flashes each area in turn for buttonAnimDuration, so ten areas take about 20 s. Each
		// tween is reset after its turn.
		foreach(GameObject area in buttonAreaArray){
			TweenAlpha tweenAlphaScript = area.GetComponent<TweenAlpha>();
			tweenAlphaScript.enabled = true;
			
			yield return new WaitForSeconds(buttonAnimDuration);
			
			tweenAlphaScript.enabled = false;
			tweenAlphaScript.Reset();
		}
	}
	
	public void UpdateDisplay(string key){
		// Each lookup throws KeyNotFoundException for a key outside the ten. The label is emptied
		// so the typewriter's text starts fresh.
		uitexture.mainTexture = textureDictionary[key];
		uilabel.text = string.Empty;
		uistretch.relativeSize.y = labelSizeDictionary[key];
		typewriterEffect.mText = labelDictionary[key];
		
		if (!activatedButtonDictionary.ContainsKey(key)){
			activatedButtonDictionary.Add(key,true);
			
			// Grey is set on the sprite and on all three button states, so hovering or pressing
			// cannot bring back the original colour.
			Color newColor = Color.gray;
			GameObject currentArea = buttonAreaArray[buttonIndexDictionary[key]];
			currentArea.GetComponent<UISprite>().color = newColor;
			UIButton currentButton = currentArea.GetComponent<UIButton>();
			currentButton.defaultColor = newColor;
			currentButton.hover = newColor;
			currentButton.pressed = newColor;
			
			// Count reaches ten only after every key is visited once, because repeat visits skip
			// this block.
			if (activatedButtonDictionary.Count == buttonIndexDictionary.Count){
				allOpened = true;
			}
		}
	}
	
	public void ShowButtons(){
		// Only visited keys get their button back; for example, after visiting "mach" and "navi",
		// indices 4 and 9 are shown.
		foreach(KeyValuePair<string,bool> pair in activatedButtonDictionary){
			buttonObjectArray[buttonIndexDictionary[pair.Key]].SetActive(true);
		}
		if (showArrow && allOpened){
			arrow.SetActive(true);
		}
	}
	
	public void HideButtons(){
		for(int i = 0; i < buttonObjectArray.Length; i++){
			buttonObjectArray[i].SetActive(false);
		}
		if (showArrow && allOpened){
			arrow.SetActive(false);
		}
		
		// Cuts the intro short by emptying the label at once instead of waiting for ClearText.
		if ( typewriterEffectIntro != null && uilabelIntro != null){
			if(uilabelIntro.text != string.Empty){
				typewriterEffectIntro.isWriting = false;
				uilabelIntro.text = string.Empty;
			}
		}
	}
	
}
