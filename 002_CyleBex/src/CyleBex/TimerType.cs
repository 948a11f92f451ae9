/*
 * Names two timer kinds, Stopwatch and Date; Stopwatch is zero, the default.
 */
namespace CyleBex
{
    public enum TimerType
    {
        Stopwatch,
        Date
    }
}
