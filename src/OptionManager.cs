/*
 * Holds the game's option settings as 1 for on and 0 for off, and drives the option panel. Each
 * on/off handler sets its field, recolours the button pairs through UpdateOption, forwards the
 * change to SoundManager or GameManager and plays a click sound. The fields reach
 * EncryptedPlayerPrefs only through SaveOption, which CloseOption calls, and come back through
 * LoadOption. A row cursor, posOption, lets UpMenu, DownMenu and ChangeOption work the four rows
 * without touching the buttons.
 */
using UnityEngine;


public class OptionManager : MonoBehaviour
{   
 
	/// <summary>
	/// 1 means on; for optionButton, 1 is the TypeOne layout and 0 is TypeTwo. These starting
	/// values also serve as the fallbacks in LoadOption.
	/// </summary>
	int optionBGM	= 1;
	int optionSFX	= 1;
	int optionWeather = 1;
	int optionButton = 1;
	int optionVibrate=1;

    /// <summary>
    /// OnColor marks the selected button of each on/off pair, and OffColor marks the other one.
    /// </summary>
    Color OnColor = new Color32( 255, 174, 0, 255);
	Color OffColor = new Color32( 98, 95 , 95 , 255 );	

    public GameObject objOptionPanel;

    /// <summary>
    /// Set in Awake, so Instance is null before that and refers to whichever OptionManager woke
    /// last.
    /// </summary>
    private static OptionManager instance;

    /// <summary>
    /// Set to 1 by MovePress and 0 by MoveToggle; it is saved and loaded, but no button pair is
    /// coloured for it.
    /// </summary>
    private int optionMove = 0;

    /// <summary>
    /// Row cursor kept within 0 to 3: music, sound, weather, vibrate, in the order ChangeMenu and
    /// ChangeOption use.
    /// </summary>
    private int posOption = 0;

    public static OptionManager Instance
    {
        get
        {
            return instance;
        }
    }
	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start ()
    {
    }
     
	// Update is called once per frame
	void Update ()
    {

	}

	/// <summary>
	/// The panel is activated first because UpdateOption finds its buttons with GameObject.Find,
	/// which only returns active objects.
	/// </summary>
	public void OpenOption()
	{
        objOptionPanel.SetActive(true);
		UpdateOption ();
	}

	/// <summary>
	/// Toggles only change fields, so closing is where the settings become persistent.
	/// </summary>
	public void CloseOption()
	{
        objOptionPanel.SetActive(false);

        SaveOption();
	}	

	/// <summary>
	/// Sets the field before UpdateOption so the redraw shows the new state.
	/// </summary>
	public void OnBGM()
	{
	    optionBGM = 1;
		UpdateOption();
        SoundManager.Instance.OnBGM();
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
	}
	
	public void OffBGM()
	{
		optionBGM = 0;
		UpdateOption();
        SoundManager.Instance.OffBGM();
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
    }
	
	public void OnSFX()
	{
	    optionSFX = 1;
		UpdateOption();
        SoundManager.Instance.OnSFX();
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
    }
	
	public void OffSFX()
	{
	    optionSFX = 0;
		UpdateOption();
        SoundManager.Instance.OffSFX();
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
    }
	
	public void MovePress()
	{
	    optionMove = 1;
		UpdateOption();
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
    }
	
	public void MoveToggle()
	{
	    optionMove = 0;
		UpdateOption();
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
    }	
	
	public void OnWeather()
	{
		optionWeather = 1;
		UpdateOption();

        // GameManager.Instance is checked because it may be absent, while SoundManager.Instance is
        // used unchecked and must exist.
        if(GameManager.Instance)
		    GameManager.Instance.OnWeather();

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
	}

	public void OffWeather()
	{
	    optionWeather = 0;
		UpdateOption();

        if(GameManager.Instance)
		    GameManager.Instance.OffWeather();

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
	}

	/// <summary>
	/// Apart from the click sound, vibration changes only the stored value and the button colours;
	/// no other manager is notified.
	/// </summary>
	public void OnVibrate()
	{
		optionVibrate = 1;
		UpdateOption();
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
	}
	
	public void OffVibrate()
	{
	    optionVibrate = 0;
		UpdateOption();
        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
	}	

	/// <summary>
	/// UpdateOption draws no pair for the button layout, so only GameManager reacts to this choice.
	/// </summary>
	public void TypeOne()
	{
		optionButton = 1;
		UpdateOption ();

        if(GameManager.Instance)
		    GameManager.Instance.TypeOne();

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
	}

	public void TypeTwo()
	{
		optionButton = 0;
		UpdateOption ();

        if(GameManager.Instance)
		    GameManager.Instance.TypeTwo();

        SoundManager.Instance.Play_Effect_Sound("sfx_se_ui_shop_tab_touch_01");
    }

	/// <summary>
	/// Looks each button up by name on every call, so the named objects must exist and be active.
	/// For each setting, the On button gets OnColor when the value is 1, and the Off button gets it
	/// otherwise.
	/// </summary>
	void UpdateOption()
	{		
		// Music
		if(optionBGM == 1)
		{
			GameObject.Find("BGMOnButton").transform.Find("Background").GetComponent<UISprite>().color = OnColor;
			GameObject.Find("BGMOffButton").transform.Find("Background").GetComponent<UISprite>().color = OffColor;
		}
		else 
		{
			GameObject.Find("BGMOnButton").transform.Find("Background").GetComponent<UISprite>().color = OffColor;
			GameObject.Find("BGMOffButton").transform.Find("Background").GetComponent<UISprite>().color = OnColor;
		}
		
		// Sound FX.
		if(optionSFX == 1)
		{
			GameObject.Find("SFXOnButton").transform.Find("Background").GetComponent<UISprite>().color = OnColor;
			GameObject.Find("SFXOffButton").transform.Find("Background").GetComponent<UISprite>().color = OffColor;
		}
		else 
		{
			GameObject.Find("SFXOnButton").transform.Find("Background").GetComponent<UISprite>().color = OffColor;
			GameObject.Find("SFXOffButton").transform.Find("Background").GetComponent<UISprite>().color = OnColor;
		}

		// Weather		
		if(optionWeather == 1)
		{
			GameObject.Find("WeatherOnButton").transform.Find("Background").GetComponent<UISprite>().color = OnColor;	
			GameObject.Find("WeatherOffButton").transform.Find("Background").GetComponent<UISprite>().color = OffColor;	
		}
		else 
		{
			GameObject.Find("WeatherOnButton").transform.Find("Background").GetComponent<UISprite>().color = OffColor;	
			GameObject.Find("WeatherOffButton").transform.Find("Background").GetComponent<UISprite>().color = OnColor;
		}
		
		// Vibrate	
		if(optionVibrate == 1)
		{
			GameObject.Find("VibrateOnButton").transform.Find("Background").GetComponent<UISprite>().color = OnColor;	
			GameObject.Find("VibrateOffButton").transform.Find("Background").GetComponent<UISprite>().color = OffColor;	
		}
		else 
		{
			GameObject.Find("VibrateOnButton").transform.Find("Background").GetComponent<UISprite>().color = OffColor;	
			GameObject.Find("VibrateOffButton").transform.Find("Background").GetComponent<UISprite>().color = OnColor;
        }
    }

	/// <summary>
	/// Stores all six settings, including optionMove and optionButton, which have no colour pair.
	/// </summary>
	public void SaveOption()
	{
        EncryptedPlayerPrefs.SetInt("optionBGM", optionBGM);
        EncryptedPlayerPrefs.SetInt("optionSFX", optionSFX);
        EncryptedPlayerPrefs.SetInt("optionMove", optionMove);

        EncryptedPlayerPrefs.SetInt("optionWeather", optionWeather);
        EncryptedPlayerPrefs.SetInt("optionButton", optionButton);
        EncryptedPlayerPrefs.SetInt("optionVibrate", optionVibrate);
	}

	/// <summary>
	/// Each current value is the default, so a missing key keeps what the field held (1, or 0 for
	/// optionMove, on a fresh start). Nothing is redrawn or forwarded to SoundManager or
	/// GameManager here; callers must apply the loaded values.
	/// </summary>
	public void LoadOption()
	{
        optionBGM = EncryptedPlayerPrefs.GetInt("optionBGM",optionBGM);
        optionSFX = EncryptedPlayerPrefs.GetInt("optionSFX",optionSFX);
        optionMove = EncryptedPlayerPrefs.GetInt("optionMove", optionMove);

        optionWeather = EncryptedPlayerPrefs.GetInt("optionWeather", optionWeather);
        optionButton = EncryptedPlayerPrefs.GetInt("optionButton", optionButton);
        optionVibrate = EncryptedPlayerPrefs.GetInt("optionVibrate", optionVibrate);
	}

	public int GetBGMOption()
    {
		return optionBGM;
	}
	
	public int GetSFXOption()
    {                
		 return optionSFX;
	}
	
	public int GetMoveType()
    {
	    return optionMove;
	}	
	
	public int GetWeatherOption()
	{		
	    return optionWeather;
	}
	
	public int GetButtonOption()
	{
	    return optionButton;
	}
	
	public int GetVibrateOption()
	{
	    return optionVibrate;
    }

    /// <summary>
    /// True while the panel is active, as set by OpenOption and CloseOption.
    /// </summary>
    public bool IsOpend()
    {
        return objOptionPanel.activeSelf;
    }

    /// <summary>
    /// Moves the cursor down and clamps it at 3: from 3 it stays at 3, and ChangeMenu(3) redraws
    /// the same highlight.
    /// </summary>
    public void DownMenu()
    {
        ++posOption;
        if (posOption > 3)
            posOption = 3;

        ChangeMenu(posOption);
    }

    /// <summary>
    /// Mirror of DownMenu, clamped at 0.
    /// </summary>
    public void UpMenu()
    {
        --posOption;
        if (posOption < 0)
            posOption = 0;

        ChangeMenu(posOption);
    }

    /// <summary>
    /// Shows the Texture child under the chosen row's label and hides the other three; a pos
    /// outside 0 to 3 changes nothing. It does not update posOption, so a direct call moves the
    /// highlight but not the row ChangeOption acts on.
    /// </summary>
    public void ChangeMenu(int pos)
    {
        switch(pos)
        {
            case 0:
                GameObject.Find("labelMusic").transform.Find("Texture").gameObject.SetActive(true);
                GameObject.Find("labelSound").transform.Find("Texture").gameObject.SetActive(false);
                GameObject.Find("labelWeather").transform.Find("Texture").gameObject.SetActive(false);
                GameObject.Find("labelVibrate").transform.Find("Texture").gameObject.SetActive(false);
                break;
            case 1:
                GameObject.Find("labelMusic").transform.Find("Texture").gameObject.SetActive(false);
                GameObject.Find("labelSound").transform.Find("Texture").gameObject.SetActive(true);
                GameObject.Find("labelWeather").transform.Find("Texture").gameObject.SetActive(false);
                GameObject.Find("labelVibrate").transform.Find("Texture").gameObject.SetActive(false);
                break;
            case 2:
                GameObject.Find("labelMusic").transform.Find("Texture").gameObject.SetActive(false);
                GameObject.Find("labelSound").transform.Find("Texture").gameObject.SetActive(false);
                GameObject.Find("labelWeather").transform.Find("Texture").gameObject.SetActive(true);
                GameObject.Find("labelVibrate").transform.Find("Texture").gameObject.SetActive(false);
                break;
            case 3:
                GameObject.Find("labelMusic").transform.Find("Texture").gameObject.SetActive(false);
                GameObject.Find("labelSound").transform.Find("Texture").gameObject.SetActive(false);
                GameObject.Find("labelWeather").transform.Find("Texture").gameObject.SetActive(false);
                GameObject.Find("labelVibrate").transform.Find("Texture").gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Acts on the row at posOption: type 0 turns it on and any other value turns it off, so
    /// posOption 2 with type 1 runs OffWeather.
    /// </summary>
    public void ChangeOption(int type)
    {
        switch (posOption)
        {
            case 0:
                if (type == 0)
                    OnBGM();
                else
                    OffBGM();
                break;
            case 1:
                if (type == 0)
                    OnSFX();
                else
                    OffSFX();
                break;
            case 2:
                if (type == 0)
                    OnWeather();
                else
                    OffWeather();
                break;
            case 3:
                if (type == 0)
                    OnVibrate();
                else
                    OffVibrate();
                break;
        }
    }
}
