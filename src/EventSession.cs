/*
 * Holds mutable event state: the open and entry flags, current, closed and confirmed event ids,
 * the end date as a string, and a texture list.
 */
using LANNEZO.Core;

using System.Collections.Generic;

public class EventSession
{
	public bool IsEventOpen
	{
		get; set;
	}

	public int EventId
	{
		get; set;
	}
	
	public int CloseEventId
	{
		get; set;
	}
	
	public bool IsEventSceneDisplay
	{
		get; set;
	}
	
	public string EventEndDate
	{
		get; set;
	}
	
	public bool EventEntryStatus
	{
		get; set;
	}
	
	public bool EntryExecuteFlag
	{
		get; set;
	}
	
	public int ConfirmEventId
	{
		get; set;
	}
	
	/// <summary>
	/// Stays null until something assigns a list.
	/// </summary>
	public List<IVFTexture> TextureList
	{
		get; set;
	}
	
	public bool EventStartFlag
	{
		get; set;
	}
	
	public bool IsEventFileDeleted
	{
		get; set;
	}
}
