/*
 * Reads the active character-selection screen settings from m_event_chara_select and builds one
 * EventStorySelectionCharaDto from them. Query keeps only rows with del_flag 0 and takes no
 * parameters, so ParamList is an empty list. GetResult passes the records to CreateCharaDto, which
 * returns the DTO for the first non-null record and stops, or returns null when no record
 * qualifies. Image file names become DlTexture objects, with .png added when it is absent, and an
 * empty name leaves the matching property unset.
 */
using System.Collections.Generic;
using LANNEZO.Core;
using LANNEZO.Sqlite;

/// <summary>
/// ユートピア探しイベント選択 キャラ選択テーブルデータアクセスオブジェクトクラス
/// </summary>
public class EventStorySelectionCharaDao : AbstractVFSqliteSelectDao<EventStorySelectionCharaDto>
{
    /// <summary>
    /// DBから取得したデータを格納するKEY名
    /// </summary>
    private enum Key
    {
        /// <summary>
        /// Member names match the column aliases in Query one for one, and GetString looks fields
        /// up by these members, so an alias and its member must be renamed together.
        /// </summary>
        m_event_chara_select__m_event_chara_select_id,             // m_event_chara_select.m_event_chara_select_id        ユートピア探しイベントID
        m_event_chara_select__detail_button_file_name,             // m_event_chara_select.detail_button_file_name        詳細を見るボタンのファイル名
        m_event_chara_select__detail_button_background_file_name,  // m_event_chara_select.detail_button_background_file_name        詳細を見るボタンの背景画像のファイル名
        m_event_chara_select__ok_button_file_name,                 // m_event_chara_select.ok_button_file_name        OKボタンのファイル名
        m_event_chara_select__background_file_name,                // m_event_chara_select.background_file_name       優、コア、エメの背景のファイル名
        m_event_chara_select__selected_frame_file_name,            // m_event_chara_select.selected_frame_file_name       優、コア、エメの選択中フレームのファイル名
        m_event_chara_select__coming_soon_icon_file_name,          // m_event_chara_select.coming_soon_icon_file_name     選択不可のコードのファイル名
        m_event_chara_select__cleared_icon_file_name,              // m_event_chara_select.cleared_icon_file_name     クリア表示のファイル名
        m_event_chara_select__header_text,                         // m_event_chara_select.header_text       ヘッダーテキスト
    }

    /// <summary>
    /// パラメータ無しのリストです。
    /// </summary>
    private List<object> _ParamList = new List<object>();

    /// <summary>
    /// Initializes a new instance of the EventStorySelectionCharaDao class.
    /// </summary>
    /// <param name="dbFile">DBファイル</param>
    /// <param name="callback">コールバック</param>
    public EventStorySelectionCharaDao(IVFResource dbFile, System.Action<EventStorySelectionCharaDto> callback)
        : base(dbFile, callback)
    {
    }

    /// <summary>
    /// 発行クエリを取得します。
    /// </summary>
    /// <value>発行クエリ</value>
    protected override string Query
    {
        get
        {
            // There is no ORDER BY, so when several active rows exist, SQLite decides which comes
            // first and therefore which one CreateCharaDto uses.
            return @"
			SELECT
				`m_event_chara_select`.`m_event_chara_select_id`			AS `m_event_chara_select__m_event_chara_select_id`,
				`m_event_chara_select`.`detail_button_file_name`			AS `m_event_chara_select__detail_button_file_name`,
				`m_event_chara_select`.`detail_button_background_file_name`	AS `m_event_chara_select__detail_button_background_file_name`,
				`m_event_chara_select`.`ok_button_file_name`				AS `m_event_chara_select__ok_button_file_name`,
				`m_event_chara_select`.`background_file_name`				AS `m_event_chara_select__background_file_name`,
				`m_event_chara_select`.`selected_frame_file_name`			AS `m_event_chara_select__selected_frame_file_name`,
				`m_event_chara_select`.`coming_soon_icon_file_name`			AS `m_event_chara_select__coming_soon_icon_file_name`,
				`m_event_chara_select`.`cleared_icon_file_name` 			AS `m_event_chara_select__cleared_icon_file_name`,
				`m_event_chara_select`.`header_text`						AS `m_event_chara_select__header_text`
			FROM
				`m_event_chara_select`
			WHERE
				`m_event_chara_select`.`del_flag` = 0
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
            // This shared empty list matches a query that has no ? placeholders.
            return this._ParamList;
        }
    }

    /// <summary>
    /// 結果を取得します。
    /// </summary>
    /// <returns>result 読み込み結果</returns>
    protected override EventStorySelectionCharaDto GetResult(IList<VFJsonDictionary> result)
    {
        // キャラ選択画面の情報 を取得
        EventStorySelectionCharaDto dto = this.CreateCharaDto(result);

        // The value may be null when the result has no records or only null ones, so code
        // receiving it must check for that.
        return dto;
    }

    /// <summary>
    /// EventStorySelectionCharaでデータを作成する。
    /// </summary>
    /// <param name="dataTable">取得したデータ</param>
    /// <returns>EventStorySelectionCharaDto</returns>
    private EventStorySelectionCharaDto CreateCharaDto(IList<VFJsonDictionary> dataTable)
    {
        // The method returns inside the first iteration that meets a non-null record, so later
        // rows are never read; for records [null, A, B] the DTO is built from A and B is ignored.
        foreach (VFJsonDictionary record in dataTable)
        {
            if (record == null)
            {
                // 次のレコードへ
                continue;
            }

            // 返す値を作成する
            EventStorySelectionCharaDto returnDto = new EventStorySelectionCharaDto();

            // 詳細を見るボタンのファイル名
            string detailButtonFile = record.GetString(Key.m_event_chara_select__detail_button_file_name, string.Empty);
            // GetString is given string.Empty as its fallback, and IsNullOrEmpty rejects it, so a
            // blank name leaves DetailButtonFile unset instead of creating a texture for ".png".
            if (!string.IsNullOrEmpty(detailButtonFile))
            {
                // The extension check uses Contains, not EndsWith: "btn_detail" becomes
                // "btn_detail.png", while "btn_detail.png", or any name with .png anywhere inside
                // it, is kept unchanged.
                returnDto.DetailButtonFile = new DlTexture(detailButtonFile.Contains(".png") ? detailButtonFile : detailButtonFile + ".png");
            }

            // 詳細を見るボタンの背景画像のファイル名
            string detailButtonBackgroundFile = record.GetString(Key.m_event_chara_select__detail_button_background_file_name, string.Empty);
            if (!string.IsNullOrEmpty(detailButtonBackgroundFile))
            {
                returnDto.DetailButtonBackgroundFile = new DlTexture(detailButtonBackgroundFile.Contains(".png") ? detailButtonBackgroundFile : detailButtonBackgroundFile + ".png");
            }

            // OKボタンのファイル名
            string okButtonFile = record.GetString(Key.m_event_chara_select__ok_button_file_name, string.Empty);
            if (!string.IsNullOrEmpty(okButtonFile))
            {
                returnDto.OkButtonFile = new DlTexture(okButtonFile.Contains(".png") ? okButtonFile : okButtonFile + ".png");
            }

            // 優、コア、エメの背景のファイル名
            string backgroundFile = record.GetString(Key.m_event_chara_select__background_file_name, string.Empty);
            if (!string.IsNullOrEmpty(backgroundFile))
            {
                // The background uses the same empty check and .png rule as the other images. Each
                // of the seven image fields is handled on its own, so one missing name does not
                // affect the others.
                returnDto.BackgroundFile = new DlTexture(backgroundFile.Contains(".png") ? backgroundFile : backgroundFile + ".png");
            }

            // 優、コア、エメの選択中フレームのファイル名
            string selectedFrameFile = record.GetString(Key.m_event_chara_select__selected_frame_file_name, string.Empty);
            if (!string.IsNullOrEmpty(selectedFrameFile))
            {
                returnDto.SelectedFrameFile = new DlTexture(selectedFrameFile.Contains(".png") ? selectedFrameFile : selectedFrameFile + ".png");
            }

            // 選択不可のコードのファイル名
            string comingSoonIconFile = record.GetString(Key.m_event_chara_select__coming_soon_icon_file_name, string.Empty);
            if (!string.IsNullOrEmpty(comingSoonIconFile))
            {
                returnDto.ComingSoonIconFile = new DlTexture(comingSoonIconFile.Contains(".png") ? comingSoonIconFile : comingSoonIconFile + ".png");
            }

            // クリア表示のファイル名
            string clearedIconFile = record.GetString(Key.m_event_chara_select__cleared_icon_file_name, string.Empty);
            if (!string.IsNullOrEmpty(clearedIconFile))
            {
                returnDto.ClearedIconFile = new DlTexture(clearedIconFile.Contains(".png") ? clearedIconFile : clearedIconFile + ".png");
            }

            // ヘッダーテキスト
            returnDto.HeaderText = record.GetString(Key.m_event_chara_select__header_text, string.Empty);

            // The DTO is returned as soon as it is filled, which limits the result to the first
            // usable record. HeaderText is a plain string, not a texture, and falls back to
            // string.Empty rather than null.
            return returnDto;
        }

        // 有効なレコードがなければnullを返す
        return null;
    }
}
