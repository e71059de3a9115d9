/*
 * Data holder for one comment entry: its type, plan, message body, age and job.
 */
using System;
using LANNEZO.Core;

public class CommentInfoDto
{
	public CommentType? Type { get; set; }
	public PlanType? Plan { get; set; }
	public IVFMessage Body { get; set; }
	public int Age { get; set; }
	public string Job { get; set; }

}
