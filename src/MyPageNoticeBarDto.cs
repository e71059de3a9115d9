/*
 * Holds one notice bar entry: its text and the transform of its label.
 */
using UnityEngine;

public class MyPageNoticeBarDto
{
	#region Variable -------------------------------------------------------------------------
	public string NoticeBarLabel
	{
		get;
		set;
	}

	public Transform NoticeTransform
	{
		get;
		set;
	}
	#endregion
}
