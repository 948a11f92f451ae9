/*
 * Three Tapjoy view kinds; OFFERWALL is zero, so it is the default.
 */
using UnityEngine;

public enum TapjoyViewType {
    OFFERWALL,
    FULL_SCREEN_AD,
    VIDEO_AD
}
