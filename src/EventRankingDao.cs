/*
 * Parses the event ranking response into an EventRankingDto for the ranking screen. GetResult
 * returns null for a null or empty response. Otherwise it reads the player's own rank, score and
 * file image, plus the update and announce texts and flags. It then hands the border array to
 * GetBorderList and the user array to GetUserRankList, and both return null instead of an empty
 * list when their array is missing or empty. An empty file image name falls back to
 * OtokoZukanTexture.OtokofileQuestion, both for the player and for each listed user.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LANNEZO.Core;

/// <summary>
/// イベントランキング情報取得ＡＰＩ。
/// </summary>
public class EventRankingDao : AbstractVFHttpConnectDicDao<EventRankingDto>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public EventRankingDao(Action<EventRankingDto> callback) : base(callback) { }

    /// <summary>
    /// URIスキーマ・名称。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventRanking; }
    }

    /// <summary>
    /// インジケータ表示の可否。
    /// </summary>
    protected override Boolean IsShowIndicator
    {
        get { return true; }
    }

    /// <summary>
    /// インジケータ非表示の可否。
    /// </summary>
    protected override Boolean IsHideIndicator
    {
        get { return true; }
    }

    /// <summary>
    /// 結果を処理する。
    /// </summary>
    /// <param name="result">結果</param>
    /// <returns>処理結果</returns>
    protected override EventRankingDto GetResult(VFJsonDictionary result)
    {
        // ランキング値がないので、処理をせずNULLを返す
        if (result == null || result.Count == 0)
        {
            return null;
        }

        var ranking = new EventRankingDto();

        ranking.Rank = result.GetInt(Key.rank, 0); // ランク
        ranking.EventMotedo = result.GetInt(Key.event_motedo_count, 0);   // イベント開始~現在までの集計合計のモテ男コインの値
        // IsMyFileSet starts false and becomes true only when my_file_image_name is non-empty, so
        // it tells callers whether MyFile holds the player's own image or the fallback texture.
        ranking.IsMyFileSet = false;                // 所持確認フラグ初期化
        if (!string.IsNullOrEmpty(result.GetString(Key.my_file_image_name, String.Empty)))
        {
            ranking.IsMyFileSet = true;
            ranking.MyFile = new DlTexture(result.GetString(Key.my_file_image_name, String.Empty));  //自分の所持オトコファイル
        }
        else
        {
            // 取得できない場合にはデフォルトで「？」表示する
            ranking.MyFile = OtokoZukanTexture.OtokofileQuestion;
        }

        // 集計日時
        ranking.UpdateDate = new VFMessage(Message.RankingUpdateDate.Message + result.GetString(Key.ranking_update_date, String.Empty));  //ランキング更新日時
        ranking.IsCalculating = result.GetBool(Key.calculating_flag, false); //集計中か否か

        // 報酬本人確認集計日時取得
        ranking.AnnounceDate = new VFMessage(result.GetString(Key.announce_date, String.Empty));  
        // 報酬本人確認集計中取得
        ranking.IsWithinBonusRange = result.GetBool(Key.within_bonus_range_flag, false);
        
        // ランキング境界リストを作成
        ranking.BorderList = GetBorderList(result.GetJsonArray(Key.border_list));
        // ユーザランク一覧作成
        ranking.UserRankList = GetUserRankList(result.GetJsonArray(Key.rank_list));
        // 自分の表示判定境界線
        ranking.DisplayBorderId = result.GetInt(Key.display_target_range_type, 0);

        return ranking;
    }

    /// <summary>
    /// ランキング境界リストを作成する。
    /// </summary>
    /// <param name="result">Json配列</param>
    /// <returns>ランキング境界 リスト</returns>
    private IList<EventRankingBorderDto> GetBorderList(VFJsonArray result)
    {
        // なにもないのでここでも処理しない
        if (result == null || result.Count == 0)
        {
            return null;
        }

        IList<EventRankingBorderDto> borderDto = new List<EventRankingBorderDto>();
        // sortNum advances once per entry, so SortNumber equals the array index; for example, the
        // third border gets SortNumber 2.
        int sortNum = 0;
        for (int dataCount = 0; dataCount < result.Count; dataCount++)
        {
            EventRankingBorderDto dto = new EventRankingBorderDto();
            VFJsonDictionary jsonDic = result.GetJsonDic(dataCount);
            dto.BorderId = jsonDic.GetInt(Key.target_range_type, 0);
            dto.BorderBody = new VFMessage(jsonDic.GetString(Key.display_text, String.Empty));
            dto.SortNumber = sortNum;
            // The position integer is cast straight to BorderPositionType, with 0 when the key is
            // absent.
            dto.ScrollPosition = (BorderPositionType)jsonDic.GetInt(Key.scroll_view_position_type, 0);

            // 選択可否をセット
            dto.IsSelectable = jsonDic.GetBool(Key.selectable_flag, false);
            borderDto.Add(dto);
            sortNum++;
        }

        return borderDto;
    }

    /// <summary>
    /// ランクユーザー情報リストを作成する。
    /// </summary>
    /// <param name="result">Json配列</param>
    /// <returns>ユーザランクのリスト</returns>
    private IList<EventRankingUserDto> GetUserRankList(VFJsonArray result)
    {
        // なにもないのでここでも処理しない
        if (result == null || result.Count == 0)
        {
            return null;
        }

        IList<EventRankingUserDto> userDto = new List<EventRankingUserDto>();
        for (int dataCount = 0; dataCount < result.Count; dataCount++)
        {
            EventRankingUserDto dto = new EventRankingUserDto();

            VFJsonDictionary jsonDic = result.GetJsonDic(dataCount);

            dto.Rank = jsonDic.GetInt(Key.rank, 0);  // ランク
            // The name is passed twice: the first argument adds the さん suffix and the second is
            // the bare name, so name X gives "Xさん" and "X".
            dto.UserName = new VFMessage(jsonDic.GetString(Key.name, String.Empty) + "さん", jsonDic.GetString(Key.name, String.Empty));  //名前
            dto.EventMotedoScore = jsonDic.GetInt(Key.event_motedo_count, 0);  // モテ男獲得枚数
            // This is the same fallback as for the player's own file: an empty name yields
            // OtokofileQuestion.
            if (!string.IsNullOrEmpty(jsonDic.GetString(Key.my_file_image_name, String.Empty)))
            {
                dto.MyFile = new DlTexture(jsonDic.GetString(Key.my_file_image_name, String.Empty));   //所持オトコファイル
            }
            else
            {
                dto.MyFile = OtokoZukanTexture.OtokofileQuestion;
            }
            dto.IsMyRank = jsonDic.GetBool(Key.myrank_flag, false);    //自分の押下の判定
            dto.PrevBorder = jsonDic.GetInt(Key.prev_border, 0);   //境界ランク（自分よりエリア的に上の境界を指す）

            userDto.Add(dto);
        }
        return userDto;
    }

    /// <summary>
    /// Json解析キー。
    /// </summary>
    enum Key
    {
        /// <summary>
        /// One enum covers three levels: the response itself, each border entry and each user
        /// entry. rank, event_motedo_count and my_file_image_name are read both at the top level
        /// and in user entries.
        /// </summary>
        rank,                 // ランク

        event_motedo_count,          // イベント開始~現在までの集計合計のモテ男コインの値
        my_file_image_name,  //自分の所持オトコファイルファイル名

        ranking_update_date,  //ランキング自動更新日時
        display_target_range_type, //画面表示範囲ID
        calculating_flag, //集計中か否かの判定

        announce_date, // 本人確認時集計日時
        within_bonus_range_flag, // 集計対象範囲か

        border_list,  //次の境界線（より自分に近い方）
        target_range_type,        //境界ID
        display_text,       //境界全体の順位下限
        scroll_view_position_type,   // 一件目はTOP、ラストはBOTTOM、それ以外なし（NON）
        selectable_flag,    //選択可否を示すフラグ

        rank_list,               // ユーザーランキング
        name,              //名前
        myrank_flag,   //自分の押下の判定（true falseで返す）
        prev_border,        // 境界ランク（自分よりエリア的に上の境界を指す）
    }
}
