/*
 * Loads all active evidence rows from m_story_evidence in sort_number order and maps each row to
 * an EvidenceDto. ParamList returns null, because the query has no placeholders. GetResult copies
 * the list from CreateDto. CreateDto turns six image file names into DlTexture objects, adding
 * .png when it is absent, and copies the name, caption, selectable flag and sort number. Hint is
 * an empty message unless the row has an image file name and the build is a debug build outside
 * the Actual environment; in that case Hint shows the evidence name with a debug prefix.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// 証拠テーブル Dao
/// </summary>
public class EvidenceDao : AbstractVFSqliteSelectDao<IList<EvidenceDto>>
{
    /// <summary>
    /// DBから取得したデータを格納するKEY名
    /// </summary>
    private enum Key
    {
        /// <summary>
        /// Member names match the aliases in Query, which are not always the column names:
        /// m_story_evidence__bar_image_filename is the alias for the column
        /// evidence_bar_image_filename, so a rename must follow the alias.
        /// </summary>
        m_story_evidence__m_story_evidence_id,		            // m_story_evidence.m_story_evidence_id		                    証拠ID
        m_story_evidence__name,			                        // m_story_evidence.name	                                    証拠の名前
        m_story_evidence__selectable_flag,                      // m_story_evidence.selectable_flag                             選択可能フラグ
        m_story_evidence__caption,                              // m_story_evidence.caption                                     選択肢の画面で出すキャプション
        m_story_evidence__image_file_name,                      // m_story_evidence.image_file_name	                            証拠のおおきい画像のファイル名
        m_story_evidence__bar_image_filename,	                // m_story_evidence.bar_image_filename	                        バーの画像のファイル名
        m_story_evidence__small_icon_file_name,	                // m_story_evidence.small_icon_file_name	                    証拠の回収時に出る証拠の小さい画像のファイル名
        m_story_evidence__big_icon_file_name,	                // m_story_evidence.big_icon_file_name	                        証拠タブで出る証拠の大きい画像のファイル名
        m_story_evidence__expand_image,		                    // m_story_evidence.expand_image	                            証拠の画像(Expand、証拠アイコンをタップして表示される画像)のファイル名
        m_story_evidence__unreleased_icon_file_name,            // m_story_evidence.unreleased_icon_file_name	                開放されていない証拠のアイコンのファイル名
        m_story_evidence__hint,                                 // m_story_evidence.hint		                                証拠タブに記述されるテキスト
        m_story_evidence__sort_number                           // m_story_evidence.sort_number		                            ソート順
    }

    /// <summary>
    /// Initializes a new instance of the EvidenceDao class.
    /// </summary>
    /// <param name="dbFile">DBファイル</param>
    /// <param name="callback">コールバック</param>
    public EvidenceDao(IVFResource dbFile, System.Action<IList<EvidenceDto>> callback)
        : base(dbFile, callback)
    {
    }

    /// <summary>
    /// SQUERY文を返す
    /// </summary> 
	/// <returns>SQUERY文</returns> 
    protected override string Query
    {
        get
        {
            // 証拠テーブルから抽出
            return @"
			SELECT
			    `m_story_evidence`.`m_story_evidence_id`         AS `m_story_evidence__m_story_evidence_id`,
			    `m_story_evidence`.`name`                        AS `m_story_evidence__name`,
			    `m_story_evidence`.`selectable_flag`             AS `m_story_evidence__selectable_flag`,
			    `m_story_evidence`.`caption`                     AS `m_story_evidence__caption`,
			    `m_story_evidence`.`image_file_name`             AS `m_story_evidence__image_file_name`,
				`m_story_evidence`.`evidence_bar_image_filename` AS `m_story_evidence__bar_image_filename`,
			    `m_story_evidence`.`small_icon_file_name`        AS `m_story_evidence__small_icon_file_name`,
			    `m_story_evidence`.`big_icon_file_name`          AS `m_story_evidence__big_icon_file_name`,
			    `m_story_evidence`.`expand_image`                AS `m_story_evidence__expand_image`,
			    `m_story_evidence`.`unreleased_icon_file_name`   AS `m_story_evidence__unreleased_icon_file_name`,
			    `m_story_evidence`.`hint`                        AS `m_story_evidence__hint`,
			    `m_story_evidence`.`sort_number`                 AS `m_story_evidence__sort_number`
			FROM
			    `m_story_evidence`
			WHERE
			    `m_story_evidence`.`del_flag` = 0
			ORDER BY
			    `m_story_evidence`.`sort_number` ASC
			";
        }
    }

    /// <summary>
    /// Gets パラメータリストを取得します。
    /// </summary>
    /// <value>パラメータリスト</value>
    protected override IList<object> ParamList
    {
        get
        {
            // This returns null rather than an empty list, since the query binds no values.
            return null;
        }
    }

    /// <summary>
    /// 結果を取得します。
    /// </summary>
    /// <returns>result 読み込み結果</returns>
    protected override IList<EvidenceDto> GetResult(IList<VFJsonDictionary> result)
    {
        // 証拠マスタの結果を取得
        List<EvidenceDto> list = new List<EvidenceDto>();
        list.AddRange(this.CreateDto(result));

        return list;
    }

    /// <summary>
    /// 証拠台帳の一覧を取得する。
    /// </summary>
    /// <returns>証拠の一覧</returns>
    private List<EvidenceDto> CreateDto(IList<VFJsonDictionary> result)
    {
        List<EvidenceDto> resultList = new List<EvidenceDto>();

        // Null records are skipped and add nothing, so the result can be shorter than the record
        // count.
        foreach (VFJsonDictionary record in result)
        {
            EvidenceDto resultDto = new EvidenceDto();

            // レコードがなければ次へ
            if (record == null)
            {
                continue;
            }

            // 証拠コードを取り出す
            resultDto.EvidenceId = record.GetInt(Key.m_story_evidence__m_story_evidence_id);

            // 証拠の名前を取り出す
            resultDto.Name = record.GetString(Key.m_story_evidence__name);

            // 証拠バーの画像を取り出す
            string boardIconString = record.GetString(Key.m_story_evidence__bar_image_filename);
            // GetString has no fallback argument here, and IsNullOrEmpty covers both null and "",
            // so either value leaves EvidenceBarIcon unset.
            if (!string.IsNullOrEmpty(boardIconString))
            {
                // Contains, rather than EndsWith, decides the extension: "bar_01" becomes
                // "bar_01.png", and "bar_01.png" is used unchanged.
                resultDto.EvidenceBarIcon = new DlTexture(boardIconString.Contains(".png") ? boardIconString : boardIconString + ".png");
            }

            // 証拠の小さいアイコンを取り出す
            string smallIconString = record.GetString(Key.m_story_evidence__small_icon_file_name);
            if (!string.IsNullOrEmpty(smallIconString))
            {
                resultDto.SmallIcon = new DlTexture(smallIconString.Contains(".png") ? smallIconString : smallIconString + ".png");
            }

            // 証拠の大きい画像を取り出す
            string largeIconString = record.GetString(Key.m_story_evidence__big_icon_file_name);
            if (!string.IsNullOrEmpty(largeIconString))
            {
                resultDto.LargeIcon = new DlTexture(largeIconString.Contains(".png") ? largeIconString : largeIconString + ".png");
            }

            // 証拠の画像(Expand)を取り出す
            string expandString = record.GetString(Key.m_story_evidence__expand_image);
            if (!string.IsNullOrEmpty(expandString))
            {
                resultDto.ExpandImage = new DlTexture(expandString.Contains(".png") ? expandString : expandString + ".png");
            }

            // 開放されていない証拠のアイコンのファイル名
            string defaultSmallIconString = record.GetString(Key.m_story_evidence__unreleased_icon_file_name);
            if (!string.IsNullOrEmpty(defaultSmallIconString))
            {
                resultDto.DefaultSmallIcon = new DlTexture(defaultSmallIconString.Contains(".png") ? defaultSmallIconString : defaultSmallIconString + ".png");
            }

            // 対応するFragmentの画像のファイル名
            string imageFileName = record.GetString(Key.m_story_evidence__image_file_name);
            // imageFileName is kept in a local because the debug hint check below reuses it, so
            // the Image texture and the hint condition both depend on this column.
            if (!string.IsNullOrEmpty(imageFileName))
            {
                resultDto.Image = new DlTexture(imageFileName.Contains(".png") ? imageFileName : imageFileName + ".png");
            }

            // 選択肢の画面で出すキャプション
            resultDto.Caption = record.GetString(Key.m_story_evidence__caption);

            // 選択可能フラグ
            resultDto.Select = record.GetBool(Key.m_story_evidence__selectable_flag);

            // ヒントを空で初期化する。
            resultDto.Hint = new VFMessage(string.Empty);

            // 証拠ファイルが空文字で無く、デバッグ環境であればヒント情報追加
            if (!string.IsNullOrEmpty(imageFileName) && VFSettingManager.Config.Environment != VFEnvironment.Actual && VFSettingManager.Config.IsDebug)
            {
                // The debug hint applies only when all three conditions hold. For example, with
                // IsDebug true, a non-Actual environment, image "ev_01" and name "Key", Hint
                // becomes "[Debug]:Key". In the Actual environment, Hint stays empty whatever
                // IsDebug says.
                resultDto.Hint = new VFMessage("[Debug]:" + record.GetString(Key.m_story_evidence__name));
            }

            // ソート順を取り出す。
            resultDto.SortNumber = record.GetInt(Key.m_story_evidence__sort_number);

            // リストに追加
            resultList.Add(resultDto);
        }

        // The order matches the query rows, with the lowest sort_number first.
        return resultList;
    }
}
