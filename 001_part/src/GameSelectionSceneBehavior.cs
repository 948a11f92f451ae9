using UnityEngine;

[System.Serializable]
public class GameSelectionSceneBehavior : MonoBehaviour
{	
	public void Awake()
	{
		ChristmasMigration.Migrate_Old_Christmas_Player_Prefs_To_Holidays();
		/**
		 * HACK: I do not want this screen to rotate into portrait if autorotation is on in iOS
		 */
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToLandscapeLeft = false;
	}
	
	// Use this for initialization
	public void Start() 
	{
		GameState.game_type = "GameSelection";
		CrossPromo.last_game_played_hack_for_delay = sTools.Get_Pref("last_game_played", "unknown");
		
		GameState.sound_is_on = PlayerPrefs.GetInt("sound_onoff", 1);
		
		GameState.device_generation = sTools.Get_Device_Generation();
		// Menu runs at 30 frames per second; snap speed is per frame, so this also sets its pace.
		Application.targetFrameRate = 30;
		
		AdSystem.enable_banner(AdSystemForSeasons.DEFAULT_BANNER);
		AdSystem.show_banner();

		Debug.Log("----- Main Menu init finished -----");
	}
}
