/*
 * Holds the editable profile state for the profile popup: the job choices, the selected job and
 * detail, an age, and birth date parts kept as strings.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// プロフィール編集ポップアップのDto
/// </summary>
public class SettingProfileDto
{
    public IList<JobListDto> JobList { get; set; }
    public JobListDto SelectJob { get; set; }
    public string JobDetail { get; set; }
    public int Age { get; set; }
    public string BirthYear { get; set; }
    public string BirthMonth { get; set; }
    public string BirthDay { get; set; }
}
