/*
 * Reads the sequel event entry status from WebCgi.SequelEventEntryStatus and writes it and the
 * sequel event id into SessionManager. It returns the stored entry status; missing fields store
 * false and 0.
 */
using System;
using LANNEZO.Core;

public class SequelEventEntryDao : AbstractVFHttpConnectDicDao<bool>
{
	private enum JsonKey
	{
		event_entry_status,
		sequel_event_id
	}

	public SequelEventEntryDao (Action<bool> callback) : base(callback,null)
	{
	}

	protected override IVFCgi Cgi {
		get { return WebCgi.SequelEventEntryStatus; }
	}

	protected override bool GetResult (VFJsonDictionary result)
	{
		SessionManager.StoryMap.EventEntryStatus = result.GetBool (JsonKey.event_entry_status, false);
		SessionManager.Story.SequelEventId = result.GetInt(JsonKey.sequel_event_id, 0);
		return SessionManager.StoryMap.EventEntryStatus;
	}
}
