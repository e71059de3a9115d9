/*
 * Loads the effects of one effect set, chosen by setId, as a list of SearchEffectDto, each holding
 * an effect's id and type. The constructor binds setId to the query's single '?'. GetResult maps
 * every returned row through CreateDto in row order.
 */
using System;
using System.Collections.Generic;

using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// Search effect dao.
/// </summary>
public class SearchEffectListDao : AbstractVFSqliteSelectDao<IList<SearchEffectDto>>
{
    /// <summary>
    /// key.
    /// </summary>
    private enum Key
    {
        m_effect_set__m_effect_set_id,
        m_effect_set__caption,
        m_effect__m_effect_id,
        m_effect__caption,
        m_effect__effect_type,
    }

    /// <summary>
    /// Param List.
    /// </summary>
    private IList<object> _ParamList = new List<object>();

    public SearchEffectListDao(
        IVFResource dbFile,
        Action<IList<SearchEffectDto>> callback,
        int setId)
        : base(dbFile, callback)
    {
        // setId is the only parameter, so the list must hold exactly one value for the one '?'.
        _ParamList.Add(setId);
    }

    /// <summary>
    /// SQL文.
    /// </summary>
    protected override string Query
    {
        get
        {
            // Because the WHERE clause tests m_effect columns, only effects with del_flag 0 in a
            // live set produce rows, one row per effect. Rows are sorted by sort_number, with
            // effect id breaking ties.
            return @"
SELECT
    `m_effect_set`.`m_effect_set_id` AS `m_effect_set__m_effect_set_id`,
    `m_effect_set`.`caption`         AS `m_effect_set__caption`,
    `m_effect`.`m_effect_id`         AS `m_effect__m_effect_id`,
    `m_effect`.`caption`             AS `m_effect__caption`,
    `m_effect`.`effect_type`         AS `m_effect__effect_type`
FROM `m_effect_set`
LEFT JOIN `m_effect`
    ON `m_effect`.`m_effect_set_id` = `m_effect_set`.`m_effect_set_id`
WHERE
        `m_effect`.`m_effect_set_id` = ?
    AND `m_effect_set`.`del_flag` = 0
    AND `m_effect`.`del_flag` = 0
ORDER BY
    `m_effect`.`sort_number` ASC,
    `m_effect`.`m_effect_id` ASC;";
        }
    }

    /// <summary>
    /// paramter setting.
    /// </summary>
    protected override IList<object> ParamList
    {
        get { return _ParamList; }
    }

    /// <summary>
    /// データの設定.
    /// </summary>
    /// <param name="result">SQLでとってきたもの</param>
    /// <returns>演出のリスト</returns>
    protected override IList<SearchEffectDto> GetResult(IList<VFJsonDictionary> result)
    {
        var list = new List<SearchEffectDto>();

        // Search.
        foreach (var record in result)
        {
            // Every row yields one DTO, and an empty result gives an empty list.
            list.Add(CreateDto(record));
        }


        // Return search effect list.
        return list;
    }

    /// <summary>
    /// Create data.
    /// </summary>
    /// <returns>The create data.</returns>
    /// <param name="record">Record.</param>
    private SearchEffectDto CreateDto(VFJsonDictionary record)
    {
        // Only the effect id and effect_type are read, and effect_type is cast straight to
        // SearchEffectType.
        return new SearchEffectDto
        {
            Id = record.GetInt(Key.m_effect__m_effect_id),
            Type = (SearchEffectType)record.GetInt(Key.m_effect__effect_type),
        };
    }
}
