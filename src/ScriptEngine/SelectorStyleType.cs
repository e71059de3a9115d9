/*
 * Selector styles numbered 0 to 3: DEFAULT, then confirm, image and animation.
 */
namespace ScriptEngine
{
    public enum SelectorStyleType
    {
        DEFAULT = 0,
        WITH_CONFIRM = 1,
        IMAGE = 2,
        ANIMATION = 3
    }
}
