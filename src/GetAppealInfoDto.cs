/*
 * Carries appeal info fields from a web response, including a mission flag, hurdle, question type
 * and JSON choices.
 */
using UnityEngine;

public class GetAppealInfoDto
{
    public bool MissionFlagFromWeb { get; set; }

    public int MotedoHurdleFromWeb { get; set; }

    public int QuestionTypeFromWeb { get; set; }

    public string SwfFileNameFromWeb { get; set; }

    public string BodyFromWeb { get; set; }

    public LANNEZO.Core.VFJsonArray ChoicesInfoFromWeb { get; set; }
}
