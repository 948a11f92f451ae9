/*
 * Two text-to-speech queue modes; Flush is zero, so it is the default.
 */
using UnityEngine;

public enum TTSQueueMode {
    Flush,
    Add,
}
