/*
 * Builds the story chat footer panel: a tiled background that holds a close button.
 * SessionManager.StoryChatTalk.IsSearch chooses both where the background sits and what a click
 * does: from chat home a click asks before moving to my page, and from a story it goes straight
 * back to the story. DisplayFlag is read on every visibility check, so changing it shows or hides
 * the button without a rebuild. Height records the background's size once the background object
 * exists.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリーチャットトップ画面 : 「閉じる」ボタン生成クラス
/// </summary>
public static class StoryChatCloseBuildHelper
{
    /// <summary>現在表示用高さ</summary>
    public static float Height { get; private set; }

    /// <summary>ボディエリア表示フラグ</summary>
    public static bool DisplayFlag { get; set; }

    /// <summary>
    /// 「閉じる」ボタンのパネルビルダ
    /// </summary>
    public static IVFPanelBuilder CreatePanelBuilder()
    {
        // On the first build after IsInit is cleared, the button starts hidden. Later builds keep
        // whatever DisplayFlag already holds.
        if (!SessionManager.StoryChatTalk.IsInit)
        {
            DisplayFlag = false;
            SessionManager.StoryChatTalk.IsInit = true;
        }

        return new VFPanelBuilder(null)
        {
            NameAndDepth = PanelDepth.StoryChatFooter,
            Children = { CreateBackgroundBuilder() }
        };
    }

    /// <summary>
    /// フッターの背景
    /// </summary>
    /// <returns>x基準ビルダーインターフェイス</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // The callback stores the sprite's actual height once the object is created, so Height
        // stays 0 until the first background has been built.
        var builder = new VFGameObjectBuilder(gameObject =>
        {
            Height = gameObject.GetComponent<UISprite>().localSize.y;
        });
        builder.NameAndDepth = StoryChatDepth.CloseFooterBackground;
        builder.Sprite = StoryChatAtlas.Footer;
        builder.SpriteType = UIBasicSprite.Type.Tiled;

        // チャットホームからの遷移時は背景を画面下端に配置
        if (SessionManager.StoryChatTalk.IsSearch)
        {
            builder.LocalPosition = new VFPosition(VFPositionType.Bottom);
        }
        else
        {
            // When coming from a story, the background sits at a fixed offset instead of being
            // anchored to the bottom edge.
            builder.LocalPosition = new VFPosition(0f, -296.5f, 0f);
        }
        // Width is the display width truncated to an int, so the tiled footer spans the whole
        // screen.
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Children.Add(CreateCloseButtonBuilder());
        return builder;
    }

    /// <summary>
    /// 「閉じる」ボタン生成メソッド
    /// </summary>
    /// <returns>ボタンビルダ</returns>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        // ボタンを有効にするか
        var isEnabled = false;

        // The button is disabled only when coming from chat home while RegStep is below
        // TUTORIAL_TD16. The result is captured once here, so a later RegStep change takes effect
        // only on a rebuild.
        if (!SessionManager.StoryChatTalk.IsSearch)
        {
            // ストーリーからの遷移の場合は有効
            isEnabled = true;
        }
        else if (SessionManager.UserStatus.RegStep >= UStatusRegStep.TUTORIAL_TD16)
        {
            // チュートリアル終了後はボタン有効
            isEnabled = true;
        }
        else
        {
            // チュートリアル時無効
            isEnabled = false;
        }

        var builder = new VFButtonBuilder(null)
        {
            NameAndDepth = StoryChatDepth.CloseButton,
            Sprite = StoryChatAtlas.CloseButton,
            LocalPosition = new VFPosition(-190.0f, 0.0f, 0),
        };
        // IsSearch is read again at click time, unlike isEnabled, which is captured when the
        // button is built.
        builder.OnClick += () =>
        {
            // チャットホームからの遷移はマイページに戻る
            if (SessionManager.StoryChatTalk.IsSearch)
            {
                // 確認ポップアップを開いて一致していたらマイページに
                PopupBuildHelper.CreateCommonYesNoPopup(
                    Message.StoryChatCloseLabel, // 閉じて良いですか
                    PopUpAtlas.ButtonPopupMypage, // マイページへ
                    PopUpAtlas.ButtonPopupContinue, // このまま続ける
                    () =>
                    {
                        // Only the my page choice leaves the screen; the continue choice passes no
                        // callback.
                        SceneMoveUtil.MyPageSceneMove();
                    },
                    null,
                    PopUpAtlas.CommonMaskBackground);
            }
            else
            {
                StoryManager.BackToStory();
            }
        };
        builder.IsEnabled += () =>
        {
            return isEnabled;
        };
        builder.IsVisible += () =>
        {
            return DisplayFlag;
        };
        return builder;
    }

}
