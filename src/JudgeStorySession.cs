using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// Holds judge-story session state: comments keyed two levels deep and one level deep, the working
/// queue consumed from its head, an effect script file name, and two flags, one toggled by the
/// comment switch popup.
/// </summary>
public class JudgeStorySession
{
	public IDictionary<int, IDictionary<int, IList<JudgeCommentDto>>>	JudgeCommentList			{ get; set; }
	public IDictionary<int, IList<JudgeCommentDto>>						JudgeCommentListSheet		{ get; set; }
	public List<JudgeCommentDto>										CurrentJudgeCommentList		{ get; set; }
	public string														JudgeCommentEffectScriptFileName	{ get; set; }
	public bool															IsCommentStoryAutoFromWeb			{ get; set; }
	public bool															IsJudgeStoryCommentDisplay			{ get; set; }
}
