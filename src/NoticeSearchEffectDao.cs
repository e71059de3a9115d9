using System;
using System.Collections.Generic;

using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// Notice search effect dao.
/// </summary>
public class NoticeSearchEffectDao : AbstractVFSqliteSelectDao<bool>
{
    /// <summary>
    /// key.
    /// </summary>
    private enum Key
    {
        m_notification_effect__body,
    }

    /// <summary>
    /// get notice data.
    /// </summary>
    private NoticeSearchEffect Effect;

    /// <summary>
    /// Param List.
    /// </summary>
    private IList<object> _ParamList = new List<object>();

    /// <summary>
    /// Binds effectId to the single ? in the query. Only the first matching row's body is used, and
    /// it is written into the passed effect object in place.
    /// </summary>
    public NoticeSearchEffectDao(
        IVFResource dbFile,
        Action<bool> callback,
        int effectId,
        NoticeSearchEffect effect)
        : base(dbFile, callback)
    {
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
    `m_notification_effect`.`body` AS `m_notification_effect__body`
FROM `m_notification_effect`
WHERE
        `m_notification_effect`.`m_effect_id` = ?
    AND `m_notification_effect`.`del_flag` = 0";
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
            // With no matching row Text is left untouched and the callback receives false.
            return false;
        }

        // Get notice search effect.
        Effect.Text = new VFMessage(result[0].GetString(Key.m_notification_effect__body));

        return true;
    }
}
