/*
 * Holds one level's state: a countdown clock, crash, out-of-time and lost-cargo flags, and the
 * parked and connected flags that sensor and guide scripts write each frame. Car reports failures
 * here; each failure stops the clock and arms a delayed restart, while parking arms a delayed move
 * to the next scene after a short crash check. OnGUI draws the clock, parking icons and result
 * messages scaled from a 480×320 layout.
 */
using UnityEngine;
using System.Collections;
public class game : MonoBehaviour
{
	bool restartLevel = false;
	bool nextLevel = false;
	bool setTimer = false;
	float timer = 0;
	public float timerDelay;
	bool runTimer;
	
	//timer
	public float timeLeft;
	int min;
	int sec;
	
	
	//reference to GUIskin
	public GUISkin skin;
	bool outOfTime;
	bool crashed;
	bool cargoLost;
	
	//Game objects
	GameObject trailerObject;
	GameObject carObject;
	[HideInInspector]
	public bool carParked;
	[HideInInspector]
	public bool trailerParked;
	Car carScript;
	bool isTrailer;
	[HideInInspector]
	public bool connected;
	[HideInInspector]
	public bool help;
	/// <summary>
	/// Set by Controller; while true, Update returns at once, freezing the clock, delayed loads,
	/// parking checks and keys.
	/// </summary>
	[HideInInspector]
	public bool isGamePause;
		
	/// <summary>
	/// A MonoBehaviour constructor; it only sets the clock to run.
	/// </summary>
	public game()
	{
		 runTimer = true;
	}
	public void Awake()
	{
		carScript = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();	
	}
	public void Start()
	{
		GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
		if(trailer)
		isTrailer = true;
	}
	// Update is called once per frame
	public void Update ()
	{
		if(isGamePause)
		return;
		
		// Worked from the value before this frame's decrement: 125.7 s gives min 2 and sec 5.
		min = (int)(timeLeft/60);
		sec = (int) (timeLeft%60);
		
		if(runTimer)
		{
			if(timeLeft>0)
			{
			timeLeft -= 1*Time.deltaTime;
			}
			else
			{
				timeLeft = 0;
				// runTimer is cleared inside OutOfTime, so this branch runs once.
				OutOfTime();
			}	
		}
		
		if(setTimer)
		{
			if(timer < timerDelay)
			{
				timer += 1*Time.deltaTime;
			}
			else
			{
				timer = 0;
				
				// After timerDelay seconds, a restart takes priority over advancing.
				if(restartLevel == true)
					RestartLevel();
				else if(nextLevel == true)
					LoadNewLevel();
			}	
		}
		
		// Runs every frame the condition holds, so NextLevel can start several coroutines.
		if(isTrailer)
		{
			if(carParked == true && trailerParked == true)
				NextLevel();	
		}
		else
		{
			// Without a trailer in the scene, the car alone must park.
			if(carParked == true)
			NextLevel();
		}
		
		if(Input.GetKeyDown(KeyCode.R))
		RestartLevel();
		
		
		if (Input.GetKeyUp(KeyCode.F1)){
			if(help)
			help = false;
			else
			help = true;
		}
		
	}
	
	//Called every time the time runs out
	public void OutOfTime()
	{
		outOfTime = true;
		setTimer = true;				
		restartLevel = true;			
		runTimer =false;	
		carScript.OutOfTime();
	}
	
	//Called from Car.cs script everytime cargo collides with another object
	public void CargoLost()
	{
		cargoLost = true;
		setTimer = true;				
		restartLevel = true;
		runTimer = false;		
	}

	//Called from Car.cs script when the car colldies with crash objects
	public void Crashed()
	{
		crashed = true;
		setTimer = true;				
		restartLevel = true;
		runTimer = false;		
	}
	
	//Called when the car is in the parking spot
	public void NextLevel()
	{
		StartCoroutine(NextLevelIE());	
		
	}
	
	public IEnumerator NextLevelIE()
	{
		// A crash recorded during this half second cancels the clear.
		yield return new WaitForSeconds(0.5f);
		//check if the car did not collide afterwards
		if(crashed  == true)
			yield break;
		
		nextLevel = true;
		setTimer = true;				
		runTimer = false;	
		carScript.Clear();
	}
	//Level restart Function 	
	public void RestartLevel()
	{
		Application.LoadLevel(Application.loadedLevel);
	}	
	
	//when level is cleared	
	public void LoadNewLevel()
	{
		int totalLevels = Application.levelCount;
		int loadedlevel = Application.loadedLevel;
		totalLevels -= 1;
	
		// Wraps to scene 0 after the last: with 5 scenes, index 4 loads 0 and index 2 loads 3.
		if(loadedlevel < totalLevels)
			Application.LoadLevel(loadedlevel+1);
		else
			Application.LoadLevel(0);
	}
	//OnGui function
	public void OnGUI()
	{
		
		GUI.skin = skin;
		string time = FormatTime();
		// Sizes are multiplied by screen/480 and screen/320 so the HUD keeps its proportions.
		GUI.Label(new Rect(Screen.width/2 - 30 * (Screen.width / 480f),5*(Screen.height/320f),80*(Screen.width / 480f),60*(Screen.height/320f)),time,"time");
		
		if(carParked == false)
			GUI.Label(new Rect(Screen.width- 82f * (Screen.width / 480f),Screen.height/2 - 70f*(Screen.height/320f)-2,60f,60f),string.Empty,"cnpark");
		else
			GUI.Label(new Rect(Screen.width- 82f * (Screen.width / 480f),Screen.height/2 - 70f*(Screen.height/320f)-2,60f,60f),string.Empty,"cpark");
		
		if(isTrailer)
		{
			//If connected to trailer
			if(connected)
			{
			if(trailerParked == false)
				GUI.Label(new Rect(Screen.width- 82f * (Screen.width / 480f),Screen.height/2 - 30f*(Screen.height/320f)-2,60f,60f),string.Empty,"tnpark");
			else
				GUI.Label(new Rect(Screen.width- 82f * (Screen.width / 480f),Screen.height/2 - 30f*(Screen.height/320f)-2,60f,60f),string.Empty,"tpark");				
			}	
			//if not connected
			else
			{
			if(trailerParked == false)
				GUI.Label(new Rect(Screen.width- 82f * (Screen.width / 480f),Screen.height/2 - 30f*(Screen.height/320f)-2,60f,60f),string.Empty,"tnpark");
			else
				GUI.Label(new Rect(Screen.width- 82f * (Screen.width / 480f),Screen.height/2 - 30f*(Screen.height/320f)-2,60f,60f),string.Empty,"tpark");	
			}				
		}		
		
		// Only one failure message shows, crash first; the clear message is drawn independently.
		if(crashed)
		GUI.Label(new Rect(Screen.width*3f/8f,Screen.height*2f/5f,Screen.width/4,Screen.height/7),string.Empty,"crashed");
		else if(outOfTime)
		GUI.Label(new Rect(Screen.width/4f,Screen.height*2f/5f,Screen.width/2,Screen.height/7),string.Empty,"outoftime");
		else if(cargoLost)
		GUI.Label(new Rect(Screen.width/4f,Screen.height*2f/5f,Screen.width/2,Screen.height/7),string.Empty,"cargolost");			
		
		if(nextLevel)
		GUI.Label(new Rect(Screen.width*3f/8f,Screen.height*2f/5f,Screen.width/4,Screen.height/7),string.Empty,"clear");
		
		if(help)
		GUI.Label(new Rect(10*Screen.width/480f,10 * Screen.height/320f,470*Screen.width/480f,310*Screen.height/320f),string.Empty,"help");
	}	
	
	public string FormatTime()
	{
		string time = null;
		
		// Pads each part to two digits: min 3 and sec 7 give "03 : 07".
		if(min < 10)
			time = "0" + min.ToString() +" : ";
		else
			time = min.ToString() +" : ";
		if(sec < 10)
			time = time+"0" + sec.ToString() ;
		else
			time = time+"" + sec.ToString() ;
		
		return time;
	}
	

}
