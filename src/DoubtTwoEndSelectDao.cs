/*
 * Turns the end-select response into an EndSelectDto, or into null when the response has no
 * entries. The top image file name is built from the episode id, and the explanation image is
 * chosen by achievement rank. CreateEndDto then builds one EndDto per end_list entry, in sorted
 * key order. Each end's name starts with the episode name held in SessionManager.Story, followed
 * by a line break and the end's label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using LANNEZO.Core;

/// <summary>
/// エンド選択画面用Dao
/// </summary>
public class DoubtTwoEndSelectDao : AbstractVFHttpConnectDicDao<EndSelectDto> {
	public DoubtTwoEndSelectDao(Action<EndSelectDto> callback)
		: base(callback)
	{
	}

	protected override IVFCgi Cgi
	{
		get
		{
			return WebCgi.EpilogueSelect;
		}
	}

    protected override EndSelectDto GetResult (LANNEZO.Core.VFJsonDictionary result)
    {
    	// An empty dictionary returns null before any field is read, so the receiver of the result
    	// must handle null.
    	if (result.Count == 0) {
    		return null;
    	}
    	EndSelectDto dto = new EndSelectDto ();
    	// エピソード情報
    	dto.TopImage = new DlTexture (string.Format ("bar_achievement_endselect_{0}.png", result.GetInt (Key.episode_id)));
    	// アチーブメントランクに合った説明文を生成
    	switch (result.GetInt (Key.achievement_rank)) {
    		// Only rank S gets its own title image; A, B, C and any other value all share the abc
    		// image.
    		case (int)AchievementRank.S:
    			dto.ExplainImage = new DlTexture ("d2_object_achievement_endselect_title_s.png");
    			break;
    		case (int)AchievementRank.A:
    		case (int)AchievementRank.B:
    		case (int)AchievementRank.C:
    		default:
    			dto.ExplainImage = new DlTexture ("d2_object_achievement_endselect_title_abc.png");
    			break;
    	}
    	// エンド情報
    	VFJsonDictionary endList = result.GetJsonDic (Key.end_list);
    	dto.EndList = new List<EndDto> ();
    	// end_list must be present in a non-empty response, because it is iterated without a null
    	// check.
    	foreach (string key in endList.SortedKeys) {
    		dto.EndList.Add (CreateEndDto (endList.GetJsonDic (key)));
    	}
    	return dto;
    }


	/// <summary>
	/// レスポンスのJsonからエピローグ選択画面で使う情報を生成
	/// </summary>
	/// <returns>エピローグ選択画面で使うDto</returns>
	/// <param name="dic">レスポンスのJson</param>
	private EndDto CreateEndDto (VFJsonDictionary dic)
	{
		EndDto dto = new EndDto ();
		// ストーリーID
		dto.StoryId = dic.GetInt (Key.story_id);

        // エンドの名前の生成 
        dto.EndName = SessionManager.Story.EpisodeName + "\n";

		// For an episode named "X" and a true-end type, EndName becomes "X\nTRUE END"; an unknown
		// type leaves it as "X\n" with both images unset.
		switch (dic.GetInt (Key.epilogue_type)) {
			case (int)EpilogueType.TrueEnd:
				dto.ButtonImage = new DlTexture ("button_achievement_endselect_true.png");
				dto.EndExplainImage = new DlTexture ("d2_object_achievement_endselect_text_true.png");
                dto.EndName += "TRUE END";
				break;
			case (int)EpilogueType.SecretEnd:
				dto.ButtonImage = new DlTexture ("button_achievement_endselect_secret.png");
				dto.EndExplainImage = new DlTexture ("d2_object_achievement_endselect_text_secret.png");
                dto.EndName += "SECRET END";
				break;
			case (int)EpilogueType.LoveEnd:
				dto.ButtonImage = new DlTexture ("button_achievement_endselect_love.png");
				dto.EndExplainImage = new DlTexture ("d2_object_achievement_endselect_text_love.png");
                dto.EndName += "LOVE END";
				break;
            case (int)EpilogueType.DameoEnd:
                dto.ButtonImage = new DlTexture ("d2_button_achievement_endselect_damember.png");
                dto.EndExplainImage = new DlTexture ("d2_object_achievement_endselect_text_damember.png");
                dto.EndName += "DUMBASS END";
                break;
			default:
				break;
		}
		// 解放フラグ
		dto.IsRelease = dic.GetBool (Key.end_release_flag);
		// クリアフラグ
		dto.IsClear = dic.GetBool (Key.end_clear_flag);
		return dto;
	}

    /// <summary>
    /// レスポンスのJsonキー
    /// </summary>
    private enum Key
    {
        [Description("エピソードID")]
        episode_id,
        [Description("アチーブメントランク")]
        achievement_rank,
        [Description("エンド一覧")]
        end_list,
        [Description("ストーリーID")]
        story_id,
        [Description("ストーリー名")]
        story_name,
        [Description("エピローグタイプ")]
        epilogue_type,
        [Description("エンドリリースフラグ")]
        end_release_flag,
        [Description("エンドクリアフラグ")]
        end_clear_flag
    }
}
