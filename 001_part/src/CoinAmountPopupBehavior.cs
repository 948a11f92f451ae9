/*
 * Shows a running total of coins received in the attached TextMesh. The text is cleared five
 * seconds after the last addition.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CoinAmountPopupBehavior
		:MonoBehaviour {

	private int amountOfCoins;
	private float timeSincePopup;

	public virtual void DisplayPopup (int coinCount) {
	Debug.Log("Display popup has been called with: " + coinCount.ToString() + " coins.");
	GameState.sound_script.play_menu_sfx("sell");
	// Amounts add up while the text is showing: calls with 10 and then 5 within five seconds
	// display "+15".
	amountOfCoins += coinCount;

	TextMesh popup = gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
	if (Application.loadedLevelName == "GameSelection") popup.text = "+" + amountOfCoins.ToString() +" coins\nreceived!";
	else popup.text = "+" + amountOfCoins.ToString() + " coins received!";

	timeSincePopup = Time.time;
	}
	
public virtual void Update () {
	// After the five seconds pass, this runs every frame, blanking the text and zeroing the total
	// so the next popup starts fresh.
	if (Time.time - timeSincePopup > 5) {
		TextMesh popup = gameObject.GetComponent(typeof(TextMesh)) as TextMesh;
		popup.text = String.Empty;
		amountOfCoins = 0;
	}
}

public virtual void Main () {
}
}
