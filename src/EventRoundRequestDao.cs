/*
 * Builds the round-clear popup data from the round-request response. GetResult returns null for an
 * empty response, and otherwise takes only clear_chapter_name from it. The three images are fixed
 * asset names turned into textures by CreateDlTexture. GetDlTexture is a variant that takes the
 * name from the response and returns null when that name is empty.
 */
using System;
using System.Linq;
using System.Text;
using LANNEZO.Core;

/// <summary>
/// イベントラウンドリクエスト情報取得ＡＰＩ。
/// </summary>
public class EventRoundRequestDao : AbstractVFHttpConnectDicDao<EventRoundRequestDto>
{
    /// <summary>
    /// Constructor。
    /// </summary>
    /// <param name="callback">コールバック</param>
    public EventRoundRequestDao(Action<EventRoundRequestDto> callback) : base(callback) { }

    /// <summary>
    /// URIスキーマ・名称。
    /// </summary>
    protected override IVFCgi Cgi
    {
        get { return WebCgi.EventRoundRequest; }
    }

    /// <summary>
    /// 結果を処理する。
    /// </summary>
    /// <param name="result">結果</param>
    /// <returns>処理結果</returns>
    protected override EventRoundRequestDto GetResult(VFJsonDictionary result)
    {
        // この処理ではラウンドリクエスト情報がないので、処理なしでNULLを返す
        if (result.Count == 0)
        {
            return null;
        }

        EventRoundRequestDto ret = new EventRoundRequestDto
        {
            ClearedEpisodeName = result.GetString(Key.clear_chapter_name, String.Empty),   // リザルト：クリアしたチャプター名
            BackgroundImage = this.CreateDlTexture("bg_event_common"),
            BodyImage = this.CreateDlTexture("bg_event_clear_popup"),
            BackToCharactorSelectionButton = this.CreateDlTexture("button_event_clear_go_chara_select"),
        };

        return ret;
    }

    /// <summary>
    /// DL用テクスチャ情報を取得する。
    /// </summary>
    /// <param name="result">ジェイソンDictionary</param>
    /// <param name="key">キー</param>
    /// <returns>DLテクスチャ情報</returns>
    private DlTexture GetDlTexture(VFJsonDictionary result, Key key)
    {
        // An absent key or empty value gives null instead of a texture named ".png".
        string name = result.GetString(key, String.Empty);
        if (!String.IsNullOrEmpty(name))
        {
            return this.CreateDlTexture(name);
        }

        return null;
    }

    /// <summary>
    /// テクスチャを作成する。
    /// </summary>
    /// <param name="filename">ファイル名</param>
    /// <returns>テクスチャ</returns>
    private DlTexture CreateDlTexture(string filename)
    {
        // The .png suffix is added only when the name does not contain it anywhere:
        // "bg_event_common" becomes "bg_event_common.png", while "a.png" is kept as it is.
        return new DlTexture(filename.Contains(".png") ? filename : filename + ".png");
    }

    /// <summary>
    /// Json解析キー。
    /// </summary>
    enum Key
    {
        clear_chapter_name,         // リザルト：クリアしたチャプター名
    }
}
