/*
 * Logging levels run upward from FINEST at 0 to SEVERE at 6, and the negative values NO_LEVEL and
 * ALWAYS sit outside that range.
 */
namespace ibex4.logging
{
    public enum Level
    {
        NO_LEVEL = -1,
        ALWAYS = -2,

        FINEST = 0,
        FINER = 1,
        FINE = 2,
        CONFIG = 3,
        INFO = 4,
        WARNING = 5,
        SEVERE = 6,
    }
}
