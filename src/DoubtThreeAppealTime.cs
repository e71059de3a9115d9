/*
 * Two plain data holders for values fetched from the web. The first carries the setup of an
 * appeal: mission flag, hurdle, question type, file name, body text and a VFJsonArray of choices.
 * The second carries its result: success type, image, comment and icon file names, received
 * amount, random comment and hurdle clear flag.
 */
using LANNEZO.Core;

/// <summary>
/// WEBから取ってきたデータのモデル
/// </summary>
public class DoubtThreeGetAppealInfoDto
{
    public bool MissionFlagFromWeb { get; set; }

    public int MotedoHurdleFromWeb { get; set; }

    public int QuestionTypeFromWeb { get; set; }

    public string SwfFileNameFromWeb { get; set; }

    public string BodyFromWeb { get; set; }

    public VFJsonArray ChoicesInfoFromWeb { get; set; }
}

/// <summary>
/// WEBから取ってきたデータのモデル
/// </summary>
public class DoubtThreeGetResultOfAppealDto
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
