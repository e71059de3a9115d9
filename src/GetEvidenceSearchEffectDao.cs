/*
 * Looks up one m_evidence_effect row by effect id and copies it into the GetEvidenceSearchEffect
 * object the caller passed in, instead of returning a new object. The constructor stores that
 * target and the id. Query and ParamList give the base select class the SQL and the value for its
 * single '?'. GetResult fills the target from the first row, and its bool result tells whether any
 * row was found.
 */
using System;
using System.Collections.Generic;

using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// GetEvidence search effect dao.
/// </summary>
public class GetEvidenceSearchEffectDao : AbstractVFSqliteSelectDao<bool>
{
    /// <summary>
    /// key.
    /// </summary>
    private enum Key
    {
        /// <summary>
        /// Each member must be spelled exactly like a column alias in Query, table and column
        /// joined by two underscores, because rows are read with these members as keys.
        /// </summary>
        m_evidence_effect__m_evidence_effect_id,
        m_evidence_effect__m_evidence_id,
        m_evidence_effect__icon_file_name,
        m_evidence_effect__get_evidence_type,
        m_evidence_effect__auto_close_flag,
    }

    /// <summary>
    /// get evidence data.
    /// </summary>
    private GetEvidenceSearchEffect Effect;

    /// <summary>
    /// Param List.
    /// </summary>
    private IList<object> _ParamList = new List<object>();

    public GetEvidenceSearchEffectDao(
        IVFResource dbFile,
        Action<bool> callback,
        int effectId,
        GetEvidenceSearchEffect effect)
        : base(dbFile, callback)
    {
        // The id is the only parameter and binds to the one '?' in the WHERE clause, which also
        // drops rows whose del_flag is not 0.
        _ParamList.Add(effectId);
        Effect = effect;
    }

    /// <summary>
    /// SQL文.
    /// </summary>
    protected override string Query
    {
        get
        {
            return @"
				SELECT
				    `m_evidence_effect`.`m_evidence_effect_id` 	AS `m_evidence_effect__m_evidence_effect_id`,
				    `m_evidence_effect`.`m_evidence_id`        	AS `m_evidence_effect__m_evidence_id`,
				    `m_evidence_effect`.`icon_file_name`       	AS `m_evidence_effect__icon_file_name`,
				    `m_evidence_effect`.`get_evidence_type` 	AS `m_evidence_effect__get_evidence_type`,
				    `m_evidence_effect`.`auto_close_flag`      	AS `m_evidence_effect__auto_close_flag`
				FROM
				    `m_evidence_effect`
				WHERE
				    `m_evidence_effect`.`m_effect_id` = ?
				AND `m_evidence_effect`.`del_flag` = 0;";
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
    /// <returns>データがあればtrue</returns>
    protected override bool GetResult(IList<VFJsonDictionary> result)
    {
        // Do if exist.
        if (result.Count == 0)
        {
            // With no matching row, the target object is left untouched and false is the result.
            return false;
        }

        // Get evidence search effect.
        Effect.EvidenceId = result[0].GetInt(Key.m_evidence_effect__m_evidence_id);
        // Only the first row is read, even when several rows match the id.
        var iconFileName = result[0].GetString(Key.m_evidence_effect__icon_file_name);
        // ".png" is appended unless the name already contains it anywhere, so "ev_01" becomes
        // "ev_01.png" and "ev_01.png" is kept as is.
        Effect.IconTexture = new DlTexture(iconFileName.Contains(".png") ? iconFileName : iconFileName + ".png");
        // The flag is inverted: auto_close_flag 1 gives IsTapClose false, and 0 gives true.
        Effect.IsTapClose = !result[0].GetBool(Key.m_evidence_effect__auto_close_flag);
        // The stored integer is cast straight to GetEvidenceType, with no range check here.
        Effect.Type = (GetEvidenceType)result[0].GetInt(Key.m_evidence_effect__get_evidence_type);

        return true;
    }
}
