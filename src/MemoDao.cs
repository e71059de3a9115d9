/*
 * Loads story memo bodies joined to their index rows, both with del_flag 0, ordered by index
 * sort_number and then memo sort_number. It folds them into MemoPageDto pages. CreateDto walks the
 * ordered rows and starts a new page each time image_file_name differs from the previous row's, so
 * each page holds the bodies of one run of consecutive rows. GetResult copies those pages into the
 * returned list, and ParamList is null because the query binds nothing.
 */
using System;
using System.Collections.Generic;
using System.Text;

using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// メモ用のDao.
/// </summary>
public class MemoDao : AbstractVFSqliteSelectDao<IList<MemoPageDto>>
{
    /// <summary>
    /// key.
    /// </summary>
    private enum Key
    {
        m_story_memo_index__image_file_name,
        m_story_memo_index__color,
        m_story_memo__body
    }

    /// <summary>
    /// constructor.
    /// </summary>
    /// <param name="dbFile">dbファイル</param>
    /// <param name="callback">callback</param>
    public MemoDao(
        IVFResource dbFile,
        Action<IList<MemoPageDto>> callback)
        : base(dbFile, callback)
    {
    }

    /// <summary>
    /// Query.
    /// </summary>
    protected override string Query
    {
        get
        {
            var sql = new StringBuilder();

            // The ORDER BY keeps all memos of one index next to each other, and the grouping in
            // CreateDto depends on that. Without it, one index could split into several pages.
            sql.Append(
                @"
			SELECT 
				`m_story_memo_index`.`m_story_memo_index_id`	AS `m_story_memo_index__m_story_memo_index_id`, 
				`m_story_memo_index`.`image_file_name`			AS `m_story_memo_index__image_file_name`, 
				`m_story_memo_index`.`color`					AS `m_story_memo_index__color`, 
				`m_story_memo_index`.`sort_number`				AS `m_story_memo_index__sort_number`, 
				`m_story_memo`		.`m_story_memo_id`			AS `m_story_memo__m_story_memo_id`, 
				`m_story_memo`		.`m_story_memo_index_id`	AS `m_story_memo__m_story_memo_index_id`, 
				`m_story_memo`		.`body`						AS `m_story_memo__body`, 
				`m_story_memo`		.`sort_number`				AS `m_story_memo__sort_number` 
			FROM 
				`m_story_memo` 
			INNER JOIN 
				`m_story_memo_index` 
				ON ( 
					`m_story_memo_index`.`m_story_memo_index_id` = `m_story_memo`.`m_story_memo_index_id` 
				AND `m_story_memo_index`.`del_flag` = 0 
				) 
			WHERE 
				`m_story_memo`.`del_flag` = 0 
			ORDER BY 
				`m_story_memo_index`.`sort_number` ASC, 
				`m_story_memo`.`sort_number` ASC 
			");

            return sql.ToString();
        }
    }

    /// <summary>
    /// パラメータ設定.
    /// </summary>
    protected override IList<object> ParamList
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// データの設定.
    /// </summary>
    /// <param name="result">SQLでとってきたもの</param>
    /// <returns>列の群れ</returns>
    protected override IList<MemoPageDto> GetResult(IList<VFJsonDictionary> result)
    {
        List<MemoPageDto> memoInfoList = new List<MemoPageDto>();
        memoInfoList.AddRange(CreateDto(result));
        return memoInfoList;
    }

    /// <summary>
    /// dtoの作成.
    /// </summary>
    /// <param name="result">sql結果</param>
    /// <returns>dto</returns>
    private List<MemoPageDto> CreateDto(IList<VFJsonDictionary> result)
    {
        List<MemoPageDto> memoInfoList = new List<MemoPageDto>();
        // Starts as null, so the first row's name is compared with null, and any difference opens
        // the first page.
        String lastImageFileName = null;
        MemoPageDto memo = null;

        foreach (var dataRow in result)
        {
            // Pages break on a change of image_file_name, not of index id. Rows A/x, A/y, B/z give
            // pages [x, y] and [z], and two adjacent indexes with the same image name would form
            // one page.
            if (dataRow.GetString(Key.m_story_memo_index__image_file_name, string.Empty) != lastImageFileName)
            {
                // create info dto.
                if (memo != null)
                {
                    // The finished page is stored before it is replaced, and the last page is
                    // stored after the loop.
                    memoInfoList.Add(memo);
                }

                memo = new MemoPageDto();
                memo.ItemList = new List<string>();
            }
            else
            {
                // On a continuing row of the current page, only its body is added, after passing
                // through StringUtil.ReplaceUserName.
                memo.ItemList.Add(StringUtil.ReplaceUserName(dataRow.GetString(Key.m_story_memo__body, string.Empty)));
                lastImageFileName = dataRow.GetString(Key.m_story_memo_index__image_file_name, string.Empty);
                continue;
            }
            memo.ItemList.Add(StringUtil.ReplaceUserName(dataRow.GetString(Key.m_story_memo__body, string.Empty)));
            // The head color and name sprite come only from the page's first row, and later rows
            // of the page leave them unchanged.
            memo.HeadColor = StringUtil.HexToColor(dataRow.GetString(Key.m_story_memo_index__color, string.Empty));
            // A new VFAtlas is created for every page.
            LANNEZO.Core.VFAtlas atlas = new VFAtlas("MemoAtlas", ResourceDirectory.MemoAtlas);
            var imageFileName = dataRow.GetString(Key.m_story_memo_index__image_file_name, string.Empty);
            // An empty image name leaves NameImage unset.
            if (!string.IsNullOrEmpty(imageFileName))
            {
                memo.NameImage = atlas.GetSprite(imageFileName);
            }
            lastImageFileName = dataRow.GetString(Key.m_story_memo_index__image_file_name, string.Empty);
        }

        // Stores the last page still being built. An empty result never creates one, which gives
        // an empty list.
        if (memo != null)
        {
            memoInfoList.Add(memo);
        }

        return memoInfoList;
    }
}
