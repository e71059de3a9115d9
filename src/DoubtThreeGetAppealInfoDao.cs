/*
 * Requests the third part's appeal start and packs the reply into one DoubtThreeGetAppealInfoDto
 * for the callback: the mission flag, the motedo hurdle, the question type, the SWF file name, the
 * body and the choices.
 */
using System;
using System.ComponentModel;
using LANNEZO.Core;

/// <summary>
/// 疑惑Ⅲ「ここが見せどころ」パート
/// 「良かったところ」或いは「おかしいところ」を問う選択肢群を表示する
/// </summary>
public class DoubtThreeGetAppealInfoDao : AbstractVFHttpConnectDicDao<DoubtThreeGetAppealInfoDto>
{
    public DoubtThreeGetAppealInfoDao(Action<DoubtThreeGetAppealInfoDto> callback)
        : base(callback)
    {
    }

	/// <summary>
	/// Both indicator overrides return false, so this request neither shows nor hides the loading
	/// indicator.
	/// </summary>
	protected override bool IsShowIndicator
	{
    	get
		{
			return false; 
		}
	}
    
    protected override bool IsHideIndicator
	{
    	get
		{
			return false; 
		}
	}
    
	protected override IVFCgi Cgi
	{
		get {
			return WebCgi.DoubtThreeAppealStart; 
		}
	}

    /// <summary>
    /// The choice array is handed over as the reply gives it, not parsed here.
    /// </summary>
    protected override DoubtThreeGetAppealInfoDto GetResult (LANNEZO.Core.VFJsonDictionary result)
    {
        return new DoubtThreeGetAppealInfoDto ()
        {
        	MissionFlagFromWeb = result.GetBool (JsonKey.mission_flag),
            MotedoHurdleFromWeb = result.GetInt (JsonKey.motedo_hurdle),
            QuestionTypeFromWeb = result.GetInt (JsonKey.question_type),
            SwfFileNameFromWeb = result.GetString (JsonKey.swf_file_name),
            BodyFromWeb = result.GetString (JsonKey.body),
            ChoicesInfoFromWeb = result.GetJsonArray (JsonKey.choice)
        };
    }

	/// <summary>
	/// The members are the keys that GetResult passes to the reply's lookups.
	/// </summary>
	private enum JsonKey
    {
		[Description ("お疲れ様ミッションフラグ")]
		mission_flag,
        [Description ("今回のモテ度ハードル")]
        motedo_hurdle,
        [Description ("質問タイプ")]
        question_type,
        [Description ("表示するSWFファイル名")]
        swf_file_name,
        [Description ("本文")]
        body,
        [Description ("選択肢群")]
        choice,
    }
}
