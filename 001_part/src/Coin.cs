/*
 * Gives each coin its landing sounds, effects and physics tweaks. The first hit on the floor, the
 * plow or another coin plays a landing effect. That hit sets touched_down, so later collisions are
 * ignored. The coroutines raise drag or particle emission for a while, then put back the saved
 * values after waits, and they stop early if the coin was destroyed. m_is_flat_on_ground is
 * written from outside and read back through Is_Lying_Flat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Coin
        :MonoBehaviour {

    /// <summary>
    /// Type 9 takes the giant-landing path in OnCollisionEnter and is the only type that stays
    /// enabled in Start. Type 0 may roll for silver conversion in the Valentines game type.
    /// </summary>
    public int m_coin_type;
    public virtual void Set_Coin_Type (int type_number) {
        m_coin_type = type_number;
    }
    
    /// <summary>
    /// Zero until the first qualifying collision. Any nonzero value makes OnCollisionEnter return
    /// at once, so the landing effects play at most once for each coin.
    /// </summary>
    public int touched_down;
    
    public ParticleEmitter EMITTER_FX;
    
    public Collider COLLIDER;
    public virtual void Set_Coin_Dynamic_Friction (float dynamic_friction) {
        COLLIDER.material.dynamicFriction = dynamic_friction;
    }

    /// <summary>
    /// Holds drag at 15 for one second, then restores the value read on entry. The restore is
    /// skipped if the rigidbody is gone by then.
    /// </summary>
    public virtual IEnumerator Temporary_Drag_Increase () {
        float original_drag = rigidbody.drag;
        rigidbody.drag = 15;
        yield return new WaitForSeconds(1);
        if (rigidbody)
            rigidbody.drag = original_drag;
    }

    public virtual void Silver_Coin_Collection_Bonus () {
        // The float overload gives a continuous roll. For example, with a chance of 0.25, a roll
        // of 0.2 converts the coin and a roll of 0.3 does not.
        float probability_for_silver_coin = UnityEngine.Random.Range(0, 1f);
        if (probability_for_silver_coin < CollectionBonus.Get_Chance_To_Change_To_Silver())
            StartCoroutine(GameState.spawner_script.Convert_Coin_To_Special(gameObject, GameState.Silver_Coin_Index, true));
    }

    public virtual void OnCollisionEnter (Collision collision) {
        if (touched_down != 0)
            return;

        // Looking up a Coin lets a landing on another coin count as touchdown, along with the two
        // objects matched by name.
        Coin c = (Coin) collision.gameObject.GetComponent(typeof(Coin));
        if (collision.gameObject.name == "MBP_Floor"
         || collision.gameObject.name == "Plow"
         || c) {
            if (m_coin_type == 9) {
                StartCoroutine(Giant_Coin_Landing());
            }
            else {
                // The integer overload excludes the upper bound, so the result is 1, 2 or 3, which
                // picks one of three sounds with equal odds.
                int sound_randomizer = UnityEngine.Random.Range(1, 4);
                if (sound_randomizer == 1)
                    GameState.sound_script.play_collision_sfx("new_coin_landing_a");
                else if (sound_randomizer == 2)
                    GameState.sound_script.play_collision_sfx("new_coin_landing_b");
                else
                    GameState.sound_script.play_collision_sfx("new_coin_landing_c");
            }

            if (m_coin_type == 0
             && GameState.game_type == "Valentines")
                Silver_Coin_Collection_Bonus();
            
            touched_down = 1;
        }
    }
    
    /// <summary>
    /// Drag goes up by 2, plus 1 more for bonus coins, and emission is fixed at 30 for one second.
    /// After that the extra drag is taken off, and 0.4 seconds later the saved emission range is
    /// put back.
    /// </summary>
    public virtual IEnumerator Arrive_From_Shower (bool bonus_coin) {
        Rigidbody my_rigid = rigidbody;
        my_rigid.drag += 2;
        if (bonus_coin)
            my_rigid.drag += 1;

        EMITTER_FX.emit = true;
        EMITTER_FX.useWorldSpace = true;

        float previous_minEmissions = EMITTER_FX.minEmission;
        float previous_maxEmissions = EMITTER_FX.maxEmission;
        EMITTER_FX.minEmission = 30;
        EMITTER_FX.maxEmission = 30;
        yield return new WaitForSeconds(1);

        // Ends the coroutine if the coin was destroyed during the wait.
        if (this == null) yield break;

        if (EMITTER_FX)
            EMITTER_FX.emit = false;

        if (my_rigid)
            my_rigid.drag -= 2;

        if (bonus_coin)
            my_rigid.drag -= 1;

        yield return new WaitForSeconds(.4f);

        if (this == null) yield break;

        if (EMITTER_FX)
            EMITTER_FX.minEmission = previous_minEmissions;

        if (EMITTER_FX)
            EMITTER_FX.maxEmission = previous_maxEmissions;
    }

    public virtual IEnumerator Sparkle () {
        EMITTER_FX.emit = true;
        yield return new WaitForSeconds(2);
        if (this == null) yield break;
        if (EMITTER_FX) EMITTER_FX.emit = false;
    }

    public virtual void Start () {
        // Every type except 9 disables this component as soon as it starts.
        if (m_coin_type != 9) {
            enabled = false;
        }

        if (rigidbody) {
            // Interpolation is turned on only when the shared flag equals 1.
            if (ABVariables.use_interpolation == 1) rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
            rigidbody.useConeFriction = false;
        }
    }

    public virtual bool Is_Silver_Coin () {
        return m_coin_type == GameState.Silver_Coin_Index;
    }

    public virtual bool Is_Red_Coin () {
        return m_coin_type == 2;
    }

    public bool m_is_flat_on_ground;
    public virtual bool Is_Lying_Flat () {
        return m_is_flat_on_ground;
    }

    /// <summary>
    /// Sets touched_down by itself as well, and plays a second sound half a second after the first.
    /// </summary>
    public virtual IEnumerator Giant_Coin_Landing () {
        StartCoroutine(GameState.spawner_script.Earthquake());
        GameState.sound_script.play_collision_sfx("giant_coin_landing");
        touched_down = 1;
        yield return new WaitForSeconds(.5f);
        GameState.sound_script.play_collision_sfx("many_coins_clanging");
    }

    public virtual void Main () {
    }
}
