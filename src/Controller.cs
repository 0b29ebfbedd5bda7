/*
 * Connects the on-screen UI to the car, camera orbit and game scripts: button handlers write Car's
 * moveSpeed, turnDirection and hookClick and toggle pause, help and sound. Start scales the panels
 * for the screen, restores the saved volume and finds the scripts. It then either shows the start
 * menu with the game paused or, after an in-game restart, goes straight to play. It also
 * initializes three ad SDKs and shows an interstitial at start and on pause.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
 
 public GameObject panelMove;
 public GameObject panelTurn;
 public GameObject panelCameraRotation;
 public GameObject panelStartMenu;
 public GameObject panelHelp;
 public GameObject SoundButton;
 public GameObject PanelRestart;
 public GameObject RestartButton;
 public GameObject AnchorVision;
 [HideInInspector]
 public Texture soundOnTexture;
 [HideInInspector]
 public Texture soundOffTexture;
 [HideInInspector]
 public Texture pauseTexture;
 [HideInInspector]
 public Texture continueTexture; 
 Car carScript;	
 MouseOrbit camScript;
 game gameScript;
 bool isSoundOn;
 [HideInInspector]
 public bool isGamePause;
 /// <summary>
 /// Static so the value survives the scene reload in YesClick; the next Controller's Start reads it
 /// to skip the start menu, then clears it.
 /// </summary>
 [System.NonSerialized]
 [HideInInspector]
 public static bool isRestart = false;
	 
	 public void Start () 
	 {
	 	SetControlsScale();
		Application.targetFrameRate = 60;
		
		soundOnTexture = Resources.Load( "Textures/soundToggle", typeof( Texture ) ) as Texture;
		soundOffTexture = Resources.Load("Textures/soundToggleOnMute",typeof(Texture))as Texture;
		pauseTexture = Resources.Load("Textures/pause",typeof(Texture))as Texture;
		continueTexture = Resources.Load("Textures/Continue",typeof(Texture))as Texture;
		 	
		if(SoundButton!=null)	
		{
		// Volume is stored as a string; if it can't be parsed the volume defaults to 1, and only
		// exactly 1 counts as sound on.
		float sound = 0;
		
		//get value of sound from preferences
		if(!float.TryParse(PlayerPrefs.GetString("CarPKAudioMuted"),out sound))
		sound = 1;
		
		//check and set the status of the button
		AudioListener.volume = sound;
		isSoundOn = (sound== 1f)?true:false;
		Texture tex = (sound!=1f)? soundOffTexture:soundOnTexture;
		SoundButton.GetComponent<UITexture>().mainTexture = tex;
		}	
	 	
		// These lookups must come before OnEnableControls below, which writes to the game script.
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		camScript = GameObject.Find("MainCamera").GetComponent<MouseOrbit>();
		gameScript = GameObject.FindGameObjectWithTag("game").GetComponent<game>();
		 
		//enablecontrols
		
		if(isRestart == false)
		{
			OnEnableControls(false);
			RestartButton.SetActive(false);
		}	
		else
		{
			isRestart = false;
			OnPlayClick();
		}
		
		PanelRestart.SetActive(false);
		ChartBoostAndroid.init ("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
		ChartBoostAndroid.cacheInterstitial ("default");
		ChartBoostAndroid.cacheMoreApps ();
	 	
		
		//initialize the applovin ads sdk
		AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");			
		AppLovin.InitializeSdk();
	 
		HeyzapAds.start(HeyzapAds.FLAG_NO_OPTIONS);
		
    	// Fetches a fresh interstitial each time one is hidden, so ShowAd can find one ready.
    	HeyzapAds.setDisplayListener((string adState, string adTag) => {
        if (adState == "hide") {
			HZInterstitialAd.fetch("ads");
        }
    	});
	
		//fetch ad from heyzap
		
		HZInterstitialAd.fetch("ads");
		ShowAd();
	}					
	 
	 
	 
	 //this function sets the scale of all the controls for different mobile's resolution
	 public void SetControlsScale()
	 {
	 	// Panels are laid out for 480×320, so on a 960×640 screen both factors are 2 and each
	 	// listed panel doubles in x and y; the start menu's position is scaled too.
	 	float xScale = Screen.width/480f;
		float yScale = Screen.height/320f;
		//			
		Vector3 temp = panelMove.transform.localScale;
		panelMove.transform.localScale = new Vector3(temp.x *xScale,
													 temp.y *yScale,
													 temp.z);
	
		
		temp = panelTurn.transform.localScale;
		panelTurn.transform.localScale = new Vector3(temp.x *xScale,
													 temp.y *yScale,
													 temp.z);
		
		temp = panelStartMenu.transform.localScale;
		panelStartMenu.transform.localScale = new Vector3(temp.x *xScale,
													 temp.y *yScale,
													 temp.z);
													 
		temp = panelStartMenu.transform.localPosition;
		panelStartMenu.transform.localPosition = new Vector3(temp.x *xScale,
													 temp.y *yScale,
													 temp.z);
													 
		temp = panelHelp.transform.localScale;
		panelHelp.transform.localScale = new Vector3(temp.x *xScale,
													 temp.y *yScale,
													 temp.z);
		temp = PanelRestart.transform.localScale;
		PanelRestart.transform.localScale = new Vector3(temp.x *xScale,
													 temp.y *yScale,
													 temp.z);
		temp = AnchorVision.transform.localScale;
		AnchorVision.transform.localScale = new Vector3(temp.x *xScale,
													 temp.y *yScale,
													 temp.z);
	 }
	 
	 //enable/disable panel controls
	 public void OnEnableControls(bool isEnable)
	 {
	 	panelMove.SetActive(isEnable);
		panelTurn.SetActive(isEnable);
		panelCameraRotation.SetActive(isEnable);
		// Disabling controls also pauses the game script, whose Update then stops the clock and
		// level checks.
		gameScript.isGamePause = !isEnable;
	 }
	 
	 // Update is called once per frame
	public void Update () 
	{
		
	}
	 
//move car
	public void OnMoveForwardClick()
	{
		// moveSpeed stays at ±1 until the matching release handler sets it to 0; Car scales it by
		// maxTorque.
		carScript.moveSpeed = 1;
		camScript.SetRotation = 1;
	}
	
	
	public void OnMoveForwardRelease()
	{
		carScript.moveSpeed = 0;
	}
	
	public void OnMoveBackwardClick()
	{
		camScript.SetRotation = 1;
		carScript.moveSpeed = -1;
	}
	
	public void OnMoveBackwardRelease()
	{
		carScript.moveSpeed = 0;
	}
	
	
//Turn car	
	public void OnTurnRightClick()
	{
		carScript.turnDirection = 1f;
	}
	
	public void OnTurnRightRelease()
	{
		
		// Releasing a turn only stops the ramp; Car keeps the current steer angle.
		carScript.turnDirection = 0f;
	}
	
	public void OnTurnLeftdClick()
	{
		carScript.turnDirection = -1f;
	}	
	
	public void OnTurnLeftRelease()
	{
		carScript.turnDirection = 0f;
	}

//Connect/Disconnect 	
	public void OnHookClick()
	{
		// Car.Update consumes this flag on its next frame.
		carScript.hookClick = true;
	}
	
//switch camera	
	public void OnSwitchVisionClick()
	{
		camScript.switchVision = 1;
	}
	
//Help Button	
	public void OnHelpClick()
	{
		gameScript.help = !gameScript.help;
	}
	
//Play Button

	public void OnPlayClick()
	{
		panelStartMenu.SetActive(false);
		OnEnableControls(true);
		RestartButton.SetActive(true);
		
	}
	

//Mute/unmute
	public void OnSoundMuteClick()
	{
		isSoundOn = !isSoundOn;
		AudioListener.volume = (isSoundOn == false)? 0:1; 
		Texture tex = (isSoundOn == false)? soundOffTexture:soundOnTexture;
		SoundButton.GetComponent<UITexture>().mainTexture = tex;
		// Saved as the volume's string form so Start can parse it back.
		PlayerPrefs.SetString("CarPKAudioMuted",AudioListener.volume.ToString());
	}
	
//Pause	
	public void OnPauseClick()
	{
		// Pausing shows the restart panel, disables controls and shows an ad; unpausing reverses
		// the first two.
		isGamePause = !isGamePause;
		PanelRestart.SetActive(isGamePause);
		OnEnableControls(!isGamePause);
		if(isGamePause == true)
		ShowAd();
		
	}
	

	public void OnMoreGameClick()
	{
		ShowMoreApps();
	}	
	public void YesClick()
	{
		// Reloading the current scene reruns every Start; the static flag tells Controller to
		// resume play.
		isRestart = true;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	
	
	public void ShowAd()
	{
		
		// Prefers the interstitial cached under the "ads" tag and otherwise falls back to the
		// other SDK's interstitial.
		if(HZInterstitialAd.isAvailable("ads"))				
 			HZInterstitialAd.show("ads");
		else
		AppLovin.ShowInterstitial(); 	
	}
	
	public void ShowMoreApps()
	{
		if(HZInterstitialAd.isAvailable("ads"))				
 			HZInterstitialAd.show("ads");
		else
		AppLovin.ShowInterstitial(); 		
	}	
	
}
