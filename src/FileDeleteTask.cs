using System;
using LANNEZO.Core;

/// <summary>
/// Deletes one downloaded file in the background and reports the resource and whether the delete
/// went through. A file that is already gone counts as deleted.
/// </summary>
public class FileDeleteTask : AbstractVFAsyncTask
{
    private DeleteResource Resource;
    private Action<DeleteResource, bool> CallbackMethod;
    private bool Result;

    public FileDeleteTask(DeleteResource resource, Action<DeleteResource, bool> callback = null)
    {
        Resource = resource;
        CallbackMethod = callback;
    }

    protected override void DoInBackground()
    {
        try
        {
            Resource.Delete();
            Result = true;
        }
        catch (Exception e)
        {
            VFDebug.LogError("Delete failed : " + Resource.FileName, e);
            Result = false;
        }
    }

    protected override bool OnPostExecute()
    {
        if (CallbackMethod != null)
        {
            CallbackMethod(Resource, Result);
        }
        return Result;
    }
}
