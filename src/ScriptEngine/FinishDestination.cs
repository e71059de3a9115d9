/*
 * Five finish destinations numbered 0 to 4, with DEFAULT as zero.
 */
namespace ScriptEngine
{
    public enum FinishDestination
    {
        DEFAULT = 0,
        HOME = 1,
        SELECT = 2,
        STORY_SELECT = 3,
        EXTRA_SELECT = 4
    }
}
