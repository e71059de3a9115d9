/*
 * Error responses NONE, RETRY and FINISH, valued 0 to 2.
 */
namespace ScriptEngine
{
    public enum ErrorActionType
    {
        NONE = 0,
        RETRY = 1,
        FINISH = 2
    }
}
