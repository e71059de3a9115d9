/*
 * Sends the third part's appeal end and turns the reply into a DoubtThreeGetResultOfAppealDto for
 * the callback: the success type, the motedo gained, the image and comment file names and whether
 * the hurdle was cleared. Building a result also writes the reply's story id to
 * SessionManager.Story.StoryId, so every successful reply changes the session.
 */
using System;
using System.ComponentModel;
using LANNEZO.Core;

public class DoubtThreeGetResultOfAppealDao : AbstractVFHttpConnectDicDao<DoubtThreeGetResultOfAppealDto>
{
    public DoubtThreeGetResultOfAppealDao(Action<DoubtThreeGetResultOfAppealDto> callback)
        : base(callback)
    {
    }
    
    /// <summary>
    /// Both indicator overrides return false, so this request leaves the loading indicator as it
    /// is, like the appeal start request.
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
        get
        {
            return WebCgi.DoubtThreeAppealEnd; 
        }
    }

    protected override DoubtThreeGetResultOfAppealDto GetResult (LANNEZO.Core.VFJsonDictionary result)
    {
    	//このパートをクリアすることで疑惑ごとにon/off状態が変わるコマがあるのでstoryidは必ず取得する
        SessionManager.Story.StoryId = result.GetInt (JsonKey.story_id);
        // Most fields read keys with matching names, but receive_motedo feeds
        // ReceivedMotedoFromWeb and body feeds RandomCommentBodyFromWeb.
        return new DoubtThreeGetResultOfAppealDto ()
        {
            MissionFlagFromWeb = result.GetBool (JsonKey.mission_flag),
            SuccessTypeFromWeb = result.GetInt (JsonKey.success_type),
            CharaImageFileNameFromWeb = result.GetString (JsonKey.chara_image_file_name),
            CommentFileNameFromWeb = result.GetString (JsonKey.comment_file_name),
            ReceivedMotedoFromWeb = result.GetInt (JsonKey.receive_motedo),
            IconFileNameFromWeb = result.GetString (JsonKey.icon_file_name),
            RandomCommentBodyFromWeb = result.GetString (JsonKey.body),
            HurdleClearFlagFromWeb = result.GetBool (JsonKey.hurdle_clear_flag)
        };
    }

	/// <summary>
	/// The members are the keys that GetResult passes to the reply's lookups.
	/// </summary>
	private enum JsonKey
    {
		[Description ("ストーリーID")]
		story_id,
		[Description ("お疲れ様ミッションフラグ")]
		mission_flag,
        [Description ("成功/失敗の別")]
        success_type,
        [Description ("表示するキャラ画像のファイル名")]
        chara_image_file_name,
        [Description ("表示する吹き出し画像のファイル名")]
        comment_file_name,
        [Description ("呼び出したモテ度ハードルジャッジのIDに対する獲得モテ度の値")]
        receive_motedo,
        [Description ("表示する選択肢領域側のキャラアイコンのファイル名")]
        icon_file_name,
        [Description ("ランダムで呼び出されたコメントの本文")]
        body,
		[Description ("モテ度ハードルクリアフラグ")]
		hurdle_clear_flag,
    }
}
