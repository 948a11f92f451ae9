using UnityEngine;
using System;

[System.Serializable]
public class Loading : MonoBehaviour 
{
	
	// Use this for initialization
	public void Start()
	{
		// Banner shown by the selection scene is hidden during loading.
		AdSystem.hide_banner();
		
		/**
		 * HACK; I do not want this screen to rotate into its upside-down mode.
		 */
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToLandscapeLeft = false;
		
		// If this key does not exist, that means the player has never saved to disk, so they must be new.
		if (!PlayerPrefs.HasKey("Christmas_total_coins"))
			GameState.set_is_new_player(true);

		/**
		 * I would expect the loading screen to check if there is a saved game. 
		 * Otherwise, they go to the game selection...
		 * Or I have it go to an intro video if the player is new
		 */
		
		GameObject game_selected_go = GameObject.Find("PersistentGameSelected(Clone)");
		PersistentGameSelected observer = game_selected_go ? game_selected_go.GetComponent("PersistentGameSelected") as PersistentGameSelected : null;
		
		if ((! game_selected_go) || (! observer)) 
		{	
			Debug.Log("Could not find GameSelected");
		} 

		// Let listeners react before the scene is replaced; the collection afterwards frees what
		// the old scene left.
		SceneUnloadNotifier.on_scene_unload();
		Application.LoadLevel(observer ? observer.game_selected : "GameSelection");
		GC.Collect();
	}
}
