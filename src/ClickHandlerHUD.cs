/// <summary>
/// File HUD/ClickHandlerHUD.cs.
/// </summary>

using UnityEngine;

/// <summary>
/// Class <c>ClickHandlerHUD</c>
/// Extends <c>MonoBehaviour</c>
/// Defines all the functions that can be called when user clicks on a button or text.
/// </summary>
public class ClickHandlerHUD : MonoBehaviour 
{
	#region Properties
	
	public GameObject IntroPanel;
	public GameObject hudFamPanel;
	public GameObject hudTestPanel;
	private HUDManager hudmanager;
    private HUDTestManager hudTestManager;
	#endregion
	/// <summary>
	/// Start function is called first at the initialization of the HUD scene GameObjects.
	/// It's usually the case that we initialize a manager, but in here, hudmanager points to an instance
	/// of HUD manager.
	/// </summary>
	private void Start()
	{
		// Both managers are cached once here, so every click handler below relies on Start having
		// run and on both instances already existing at that point.
		hudmanager = HUDManager.Instance;
        hudTestManager = HUDTestManager.Instance;
    }

	#region onClickFunctions


    // onClick event for HOME button
    public void OnClick_HOME()
	{
		// The AppManager object is destroyed before the Menu scene is loaded, so this instance
		// does not carry over into Menu.
		Destroy (AppManager.Instance.gameObject);
		Application.LoadLevel ("Menu");
	}

    public void OnClick_BRIEF()
    {
        Application.LoadLevel("Brief");
    }

    public void OnClick_NEXT()
    {
        IntroPanel.SetActive(false);
        hudFamPanel.SetActive(true);
    }

    // onClick event for Pitchladder HUD familiarization button
    public void OnClick_PITCHLADDER()
	{
		hudmanager.UpdateDisplay ("pitchladder");
	}

    // onClick event for Flight path HUD familiarization button
    public void OnClick_FLIGHTPATH()
    {
        hudmanager.UpdateDisplay("flightpath");
    }

    public void OnClick_LOADFACTOR()
    {
        hudmanager.UpdateDisplay("loadfactor");
    }

    // onClick event for Airspeed HUD familiarization button
    public void OnClick_AIRSPEED()
	{
		hudmanager.UpdateDisplay ("airspeed");
	}
    public void OnClick_MACH()
    {
        hudmanager.UpdateDisplay("mach");
    }

    // onClick event for Heading HUD familiarization button
    public void OnClick_HEADING()
	{
		hudmanager.UpdateDisplay ("heading");
	}
    public void OnClick_BANKANGLE()
    {
        hudmanager.UpdateDisplay("bankangle");
    }
    // onClick event for Altitude HUD familiarization button
    public void OnClick_ALTITUDE()
	{
		hudmanager.UpdateDisplay ("altitude");
	}

    // onClick event for Radio HUD familiarization button
    public void OnClick_RADIO()
    {
        hudmanager.UpdateDisplay("radio");
    }

    public void OnClick_NAVIGATION()
    {
        // The key passed for this button is "navi", not "navigation".
        hudmanager.UpdateDisplay("navi");
    }

    // onClick event for TEST button
    public void OnClick_TEST()
	{
		hudFamPanel.SetActive (false);
		hudTestPanel.SetActive (true);
        // Initialize runs after the test panel is activated.
        hudTestManager.Initialize();
    }
    
    // onCick event for RETRY button on test panel for HUD
    public void OnClick_RETRY()
    {
        // Clears hasStarted before re-initializing. OnClick_TEST calls Initialize without
        // resetting this flag.
        hudTestManager.hasStarted = false;
        hudTestManager.Initialize();
    }

    public void OnClick_HUDFROMTEST()
    {
        // force hide Heading Indicator at the bottom of screen and Bank angle indicator
        // if they arrive to be active during test.
        hudTestManager.Hide();
        // The arrow object is hidden only while showArrow is set, keeping the flag and the
        // object's active state in step.
        if (hudmanager.showArrow) {
            hudmanager.showArrow = false;
            hudmanager.arrow.SetActive(false);
        }
        hudFamPanel.SetActive(true);
        hudTestPanel.SetActive(false);        
    }

    #endregion
}
