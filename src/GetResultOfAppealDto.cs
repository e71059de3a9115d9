/*
 * Holds one appeal result from a web response: success type, image and comment file names, motedo
 * received and hurdle-clear flag.
 */
using UnityEngine;

/// <summary>
/// アピールタイム
/// </summary>
public class GetResultOfAppealDto
{
    public bool MissionFlagFromWeb { get; set; }

    public int SuccessTypeFromWeb { get; set; }

    public string CharaImageFileNameFromWeb { get; set; }

    public string CommentFileNameFromWeb { get; set; }

    public int ReceivedMotedoFromWeb { get; set; }

    public string IconFileNameFromWeb { get; set; }

    public string RandomCommentBodyFromWeb { get; set; }

    public bool HurdleClearFlagFromWeb { get; set; }
}
