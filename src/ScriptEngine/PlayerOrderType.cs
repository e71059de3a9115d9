/*
 * Player orders: NONE at zero or NEXT at one.
 */
namespace ScriptEngine
{
    public enum PlayerOrderType
    {
        NONE = 0,
        NEXT = 1
    }
}
