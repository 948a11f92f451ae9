/*
 * Names where a banner ad sits; Bottom is zero, so it is the default.
 */
using UnityEngine;

public enum AdSystemBannerPosition
{
    Bottom = 0,
    Top = 1
}
