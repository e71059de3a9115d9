/*
 * Starts a selected story through WebCgi.SelectStoryStart and leaves all result parsing to
 * AbstractStoryDao.GetResult.
 */
using System;
using LANNEZO.Core;

public class SelectStoryStartDao : AbstractStoryDao
{
	public SelectStoryStartDao(Action<bool> callback) : base(callback)
	{
	}
	
	protected override IVFCgi Cgi
	{
		get { return WebCgi.SelectStoryStart; }
	}
	
	protected override bool GetResult(VFJsonDictionary result)
	{
		return base.GetResult(result);
	}	
}
