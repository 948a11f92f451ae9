/*
 * Plays one-shot sound effects through a single AudioSource, choosing the clip by a string name
 * from clips assigned on the component. Awake publishes the instance through
 * GameState.sound_script so other code can reach it. Callers pick a method by category (menu,
 * collision or character) and pass a name. Each play method first checks GameState.sound_is_on and
 * does nothing when it is 0. A name that matches no branch also plays nothing. Because PlayOneShot
 * is used, effects overlap instead of cutting each other off.
 */
using System;
using UnityEngine;



[Serializable]
public class Sound : MonoBehaviour 
{
//---------------------------------------
// Vars

	public AudioSource AUDIO_SOURCE; 

	/// <summary>
	/// These three variants are picked at random by play_collision_sfx when the name is "new_coin".
	/// </summary>
	public AudioClip SFX_COIN_DROP_1;
	public AudioClip SFX_COIN_DROP_2;
	public AudioClip SFX_COIN_DROP_3;

	public AudioClip SFX_SELL;
	

	public AudioClip SFX_BARRIERS; 
	public AudioClip SFX_CREATE_SPECIAL_COIN;
	public AudioClip SFX_COIN_SIDE_DROP;
	public AudioClip SFX_GIANT_COIN_FALLING; 
	public AudioClip SFX_GIANT_COIN_LANDING;		
	public AudioClip SFX_NEW_COIN_LANDING_A;
	public AudioClip SFX_NEW_COIN_LANDING_B;
	public AudioClip SFX_NEW_COIN_LANDING_C;
	public AudioClip SFX_MANY_COINS_CLANGING;
	public AudioClip SFX_MAX_COINS_PLACED;
	public AudioClip SFX_NEW_PRIZE_APPEARS;
 
	public AudioClip SFX_CANT_SELL;

	public AudioClip SFX_COIN_REGENERATING;
	public AudioClip SFX_PRIZE_RECIEVED;

	public AudioClip SFX_COLLECTION_RELOCKED;
	public AudioClip SFX_GUTTER_PRIZE;
	public AudioClip SFX_COLLECTION_UNLOCKED;

	public AudioClip SFX_BLIZZARD;
	public AudioClip SFX_SLEIGH_BELLS;

//---------------------------------------

	public virtual void Awake()
	{
		// Set in Awake, so scene objects that read GameState.sound_script in their own Start find
		// it already assigned. If several Sound components exist, the last one to wake replaces
		// the others.
		GameState.sound_script = this;

	}

	public virtual void Start()
	{
	}


//-----------------------------------------------

	public virtual void play_menu_sfx(String name_string)
	{
		// Only the value 0 counts as off, so any nonzero value lets sound play.
		if (GameState.sound_is_on == 0)
			return;

		// Matching is exact and case-sensitive. A null or unknown name falls through every branch
		// and plays nothing.
		if(name_string == "sell") 
			AUDIO_SOURCE.PlayOneShot(SFX_SELL); 
		
		else if(name_string  == "max_coins_placed") 
			AUDIO_SOURCE.PlayOneShot(SFX_MAX_COINS_PLACED); 

		else if(name_string == "cant_sell") 
			AUDIO_SOURCE.PlayOneShot(SFX_CANT_SELL); 

		else if(name_string == "collection_relocked")		
			AUDIO_SOURCE.PlayOneShot(SFX_COLLECTION_RELOCKED);

		else if(name_string ==	"collection_unlocked")  
			AUDIO_SOURCE.PlayOneShot(SFX_COLLECTION_UNLOCKED); 

		else if(name_string == "sleigh_bells") 
			AUDIO_SOURCE.PlayOneShot(SFX_SLEIGH_BELLS);	

	}

	public virtual void play_collision_sfx(String name_string)
	{
		if (GameState.sound_is_on == 0)
			return;

		
		if(name_string == "new_coin")
		{
			// With int arguments Random.Range excludes the upper bound, so this gives 1, 2 or 3
			// with equal odds, and one of the three branches below always matches.
			int which_sfx_i = UnityEngine.Random.Range(1,4);

			if(which_sfx_i == 1) 
				AUDIO_SOURCE.PlayOneShot(SFX_COIN_DROP_1); 

			else if(which_sfx_i == 2) 
				AUDIO_SOURCE.PlayOneShot(SFX_COIN_DROP_2); 

			else if(which_sfx_i == 3) 
				AUDIO_SOURCE.PlayOneShot(SFX_COIN_DROP_3);
		}

		else if(name_string == "coin_side_drop") 
			AUDIO_SOURCE.PlayOneShot(SFX_COIN_SIDE_DROP); 

		else if(name_string == "giant_coin_landing") 
			AUDIO_SOURCE.PlayOneShot(SFX_GIANT_COIN_LANDING); 

		else if(name_string ==	"many_coins_clanging") 
			AUDIO_SOURCE.PlayOneShot(SFX_MANY_COINS_CLANGING); 

		else if(name_string == "new_coin_landing_a") 
			AUDIO_SOURCE.PlayOneShot(SFX_NEW_COIN_LANDING_A); 

		else if(name_string == "new_coin_landing_b") 
			AUDIO_SOURCE.PlayOneShot(SFX_NEW_COIN_LANDING_B); 

		else if(name_string == "new_coin_landing_c") 
			AUDIO_SOURCE.PlayOneShot(SFX_NEW_COIN_LANDING_C);

	}

	public virtual void play_character_sfx(String name_string)
	{
		if (GameState.sound_is_on == 0)
			return;

		// Names are matched the same exact way as in the other play methods, so callers must pass
		// these strings character for character.
		if(name_string == "barriers") 
			AUDIO_SOURCE.PlayOneShot(SFX_BARRIERS); 

		else if(name_string == "create_special_coin") 
			AUDIO_SOURCE.PlayOneShot(SFX_CREATE_SPECIAL_COIN); 

		else if(name_string == "giant_coin_falling") 
			AUDIO_SOURCE.PlayOneShot(SFX_GIANT_COIN_FALLING); 

		else if(name_string == "new_prize_appears") 
			AUDIO_SOURCE.PlayOneShot(SFX_NEW_PRIZE_APPEARS); 

		else if(name_string == "coin_regenerating") 
			AUDIO_SOURCE.PlayOneShot(SFX_COIN_REGENERATING);

		else if(name_string == "prize_recieved") 
			AUDIO_SOURCE.PlayOneShot(SFX_PRIZE_RECIEVED);		

		else if(name_string ==  "gutter_prize") 
			AUDIO_SOURCE.PlayOneShot(SFX_GUTTER_PRIZE); 

		else if(name_string == "blizzard") 
			AUDIO_SOURCE.PlayOneShot(SFX_BLIZZARD);
	}


	public virtual void play_death_sfx(String name_string)
	{
		if (GameState.sound_is_on == 0)
			return;

		if(name_string == String.Empty)
		{
		}
	}


	public virtual void Main(){}

}
