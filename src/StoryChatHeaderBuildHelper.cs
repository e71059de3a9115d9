/*
 * Builds the story chat header panel. It is a sliced bar across the base width, placed at the top
 * of the body area, holding a centered, bold, single-line title. Any caller-supplied buttons are
 * added as extra children after the title.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリーチャットタイトル生成ヘルパー
/// </summary>
public static class StoryChatHeaderBuildHelper
{
    /// <summary>
    /// ヘッダーの高さ
    /// </summary>
    public const int HeaderHeight = 53;

    /// <summary>
    /// ストーリーチャットトップヘッダー生成メソッド
    /// </summary>
    /// <param name="headerTitle">ヘッダータイトル</param>
    /// <param name="headerOptionList">ヘッター領域のボタン一覧</param>
    public static IVFPanelBuilder CreateHeaderPanel(IVFMessage headerTitle, System.Collections.Generic.IList<IVFGameObjectBuilder> headerOptionList = null)
    {
        // The panel uses the Control depth. The option list defaults to null, so callers can pass
        // only a title.
        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.Control,
            Children = { CreateHeaderBarBuilder(headerOptionList, headerTitle) }
        };
    }

    /// <summary>
    /// ヘッダーの背景生成ビルダ作成メソッド
    /// </summary>
    /// <param name="headerOptionList">ヘッダー領域のボタン郡リスト</param>
    /// <param name="headerTitle">ヘッダータイトル</param>
    private static IVFGameObjectBuilder CreateHeaderBarBuilder(System.Collections.Generic.IList<IVFGameObjectBuilder> headerOptionList, IVFMessage headerTitle)
    {
        // The bar's center sits half its height below BodyAreaTop. Since 53 / 2 is integer
        // division, the offset is 26, not 26.5.
        var headerBarBuilder = new VFGameObjectBuilder(null)
        {
            NameAndDepth = StoryChatDepth.HeaderBar,
            Sprite = StoryChatAtlas.Header,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = VFSettingManager.Config.BaseWidth,
            Height = HeaderHeight,
            LocalPosition = new VFPosition(0f, ScreenUtil.BodyAreaTop - HeaderHeight / 2),
        };

        // タイトル文字列生成
        headerBarBuilder.Children.Add(CreateHeaderLabel(headerTitle));

        // ヘッダーオプションボタン
        if (headerOptionList != null && headerOptionList.Count > 0)
        {
            // A null or empty list adds nothing. Any buttons follow the title label in child
            // order.
            headerBarBuilder.Children.AddRange(headerOptionList);
        }

        return headerBarBuilder;
    }

    /// <summary>
    /// ヘッダータイトル文字列生成ビルダ作成メソッド
    /// </summary>
    /// <param name="headerTitle">ヘッダータイトル</param>
    private static IVFGameObjectBuilder CreateHeaderLabel(IVFMessage headerTitle)
    {
        // Width is fixed at the base width, and ResizeHeight lets the label's height follow its
        // text, which MaxLine caps at one line.
        return new VFLabelBuilder(null)
        {
            NameAndDepth = StoryChatDepth.HeaderLabel,
            Message = StringUtil.AddBoldTags(headerTitle),
            Font = ResourceFont.MainFont,
            FontSize = 20,
            FontColor = Color.white,
            Width = VFSettingManager.Config.BaseWidth,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ResizeHeight,
        };
    }
}
