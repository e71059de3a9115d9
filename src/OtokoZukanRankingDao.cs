/*
 * Fetches the collection-book ranking and converts it into an OtokoZukanRankingDto. The DTO holds
 * an update-date label, a list of ranking borders, a list of ranked users and the border id to
 * display. GetResult returns null on a null or empty response. Otherwise it passes the two arrays
 * to GetBorderList and GetUserRankList, and each of those returns null when its array is missing
 * or empty.
 */
using System;
using System.Collections.Generic;
using LANNEZO.Core;

/// <summary>
/// 男図鑑ランキング取得処理の外部から呼び出されるダオです。
/// </summary>
public class OtokoZukanRankingDao : AbstractVFHttpConnectDicDao<OtokoZukanRankingDto>
{
    #region コンストラクタ

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="callback">コールバックメソッド</param>
    public OtokoZukanRankingDao (Action<OtokoZukanRankingDto> callback)
        : base (callback)
    {
    }

    #endregion

    protected override IVFCgi Cgi
    {
        get
        {
            return WebCgi.ZukanRanking;
        }
    }

	/// <summary>
	/// Both indicator properties return true here, whereas PossessionCoinDao returns false for
	/// both.
	/// </summary>
	protected override bool IsShowIndicator {
		get {
			return true;
		}
	}

	protected override bool IsHideIndicator {
		get {
			return true;
		}
		
	}

	protected override OtokoZukanRankingDto GetResult (VFJsonDictionary result)
	{
        if (result == null || result.Count == 0)
        {
            return null;
        }

        OtokoZukanRankingDto dto = new OtokoZukanRankingDto();

        // The label is the RankingUpdateDate message text with the server's date string appended
        // directly; no separator is added here.
        dto.UpdateDate = new VFMessage(Message.RankingUpdateDate.Message + result.GetString(Key.ranking_update_date));

        dto.BorderList = GetBorderList(result.GetJsonArray(Key.border_list));

        dto.UserRankList = GetUserRankList(result.GetJsonArray(Key.rank_list));

        dto.DisplayBorderId = result.GetInt(Key.display_target_range_type);

        return dto;
	}

    /// <summary>
    /// 境目のランキングリストを取得する
    /// </summary>
    private IList<OtokoZukanRankingBorderDto> GetBorderList(VFJsonArray result)
    {
        if (result == null || result.Count == 0)
        {
            return null;
        }

        IList<OtokoZukanRankingBorderDto> borderList = new List<OtokoZukanRankingBorderDto>();

        // A running counter starting at 0 that advances once per border, so SortNumber always
        // equals the element's array index; for example, the third border gets 2.
        int sortNumber = 0;

        for (int i = 0; i < result.Count; i++)
        {
            OtokoZukanRankingBorderDto border = new OtokoZukanRankingBorderDto();
            VFJsonDictionary borderDic = result.GetJsonDic(i);

            border.BorderId = borderDic.GetInt(Key.target_range_type);

            border.BorderBody = new VFMessage(borderDic.GetString(Key.display_text));

            // The scroll position is cast straight from the server's integer into
            // OtokoZukanScene.BorderPositionType, without a range check in this method.
            border.SortNumber = sortNumber;
            
            //スクロールビューポジション
            
            border.ScrollPosition = (OtokoZukanScene.BorderPositionType)borderDic.GetInt(Key.scroll_view_position_type);

            //選択可能であるならtrue
            border.IsSelectable = borderDic.GetBool(Key.selectable_flag);

            borderList.Add(border);

            sortNumber++;
        }

        return borderList;
    }

    /// <summary>
    /// ユーザーのランキングリストを取得する
    /// </summary>
    private List<OtokoZukanRankingUserDto> GetUserRankList(VFJsonArray result)
    {
        if (result == null || result.Count == 0)
        {
            return null;
        }

        List<OtokoZukanRankingUserDto> userList = new List<OtokoZukanRankingUserDto>();

        for (int i = 0; i < result.Count; i++)
        {
            OtokoZukanRankingUserDto user = new OtokoZukanRankingUserDto();
            VFJsonDictionary borderDic = result.GetJsonDic(i);

            user.Rank = borderDic.GetInt(Key.rank);

            // The display text gets the honorific さん appended, so a name A is shown as Aさん; the
            // bare name is passed as the second VFMessage argument.
            user.UserName = new VFMessage (borderDic.GetString(Key.name) + "さん", borderDic.GetString(Key.name));

            user.FilePointAmount = borderDic.GetInt(Key.file_point_amount);

            user.IsMyRank = borderDic.GetBool(Key.myrank_flag);

            // An empty or missing image name falls back to the shared OtokofileQuestion texture,
            // so MyFile is never left unset.
            if (!string.IsNullOrEmpty(borderDic.GetString(Key.my_file_image_name)))
            {
                user.MyFile = new DlTexture(borderDic.GetString(Key.my_file_image_name));
            }
            else
            {
                user.MyFile = OtokoZukanTexture.OtokofileQuestion;
            }

            userList.Add(user);
        }

        return userList;
    }
	
	/// <summary>
    /// JSONキーを定義する列挙型です。
    /// </summary>
    private enum Key
    {
        // 男図鑑ランキング情報

		// ランク
		rank,

        // ポイント
        file_point_amount,

		// 男ファイル画像
        my_file_image_name,

		// ランキング更新日時
        ranking_update_date,

        //表示境目id
        display_target_range_type,

		// 境目リスト
        border_list,

		// 境目ランキング対象範囲タイプ
        target_range_type,

		// 説明表示文言
        display_text,

		// スクロールビュー位置タイプ
        scroll_view_position_type,

		// 選択可キー
        selectable_flag,

		// ランキングリスト
        rank_list,

		// 名称
        name,

		// 自分のランキングかどうか
        myrank_flag
    }
}
