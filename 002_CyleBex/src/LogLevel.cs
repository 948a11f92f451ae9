/*
 * LogLevel runs from LogVerbose (zero) up to LogNone; CompareType names five comparison kinds.
 */
using UnityEngine;

public enum LogLevel {
    LogVerbose,
    LogDebug,
    LogWarning,
    LogError,
    LogNone
}

public enum CompareType {
    Equal,
    GreaterThan,
    GreaterThanOrEqual,
    LessThan,
    LessThanOrEqual
}
