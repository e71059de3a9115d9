/// <summary>
/// SetBackupAttribute takes a path and returns without doing anything.
/// </summary>
public static class NoBackUpHelper
{
    public static void SetBackupAttribute(string path)
    {
    }
}
