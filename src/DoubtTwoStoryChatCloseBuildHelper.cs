/*
 * Builds the footer that closes the doubt-two story chat: a tiled, full-width background strip
 * holding one close button. The first build after the chat session's init flag is cleared hides
 * the footer and sets the flag. After that the static DisplayFlag controls visibility and is read
 * each time IsVisible is called. Whether the chat is in search mode decides both where the footer
 * sits and what the close button does.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

/// <summary>トーク履歴を閉じる地点のフッター生成クラス</summary>
public static class DoubtTwoStoryChatCloseBuildHelper {

    /// <summary>高さ</summary>
    public static float Height { get; private set; }
    /// <summary>表示フラグ</summary>
    public static bool DisplayFlag { get; set; }

    /// <summary>
    /// 構築クラス生成。
    /// </summary>
    /// <returns>The panel builder.</returns>
    public static IVFPanelBuilder CreatePanelBuilder() {

      // Only the first build after initialisation hides the footer; later rebuilds keep whatever
      // DisplayFlag was set to.
      if (! SessionManager.DoubtTwoStoryChatTalk.IsInit) {

            DisplayFlag = false;
            SessionManager.DoubtTwoStoryChatTalk.IsInit = true;
        }
        return new VFPanelBuilder {
            NameAndDepth = PanelDepth.StoryChatFooter,
            Children = { CreateBackgroundBuilder() }
        };
    }

    /// <summary>
    /// オブジェクト生成用構築クラスを返します。
    /// </summary>
    /// <returns>The background builder.</returns>
   private static IVFGameObjectBuilder CreateBackgroundBuilder() {

        // Height is read from the sprite's size once the object exists, so it keeps its previous
        // value until this callback runs.
        var builder = new VFGameObjectBuilder(gameObject => {

            Height = gameObject.GetComponent<UISprite>().localSize.y;
        }) {
            NameAndDepth = StoryChatDepth.CloseFooterBackground,
            Sprite = StoryChatAtlas.Footer,
            SpriteType = UIBasicSprite.Type.Tiled,
            Width = (int)ScreenUtil.DisplayWidth
        };

        // In search the footer is anchored to the screen bottom; otherwise it sits at a fixed y of
        // -296.5.
        if (SessionManager.DoubtTwoStoryChatTalk.IsSearch) {

            builder.LocalPosition = new VFPosition(VFPositionType.Bottom, null, 0f);
        } else {
            builder.LocalPosition = new VFPosition(0f, -296.5f, 0f);
        }

        builder.Children.Add(CreateCloseButtonBuilder());

        return builder;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder() {

        // Worked out once, when the builder is made, so the button's enable state does not follow
        // later RegStep changes until the footer is rebuilt.
        var isEnabled = false;

        // Outside search the button is always enabled. In search it needs RegStep at or past
        // TUTORIAL_TD16.
        if (!SessionManager.DoubtTwoStoryChatTalk.IsSearch) {

            isEnabled = true;
        } else if (SessionManager.UserStatus.RegStep >= UStatusRegStep.TUTORIAL_TD16) {

            isEnabled = true;
        } else {
            isEnabled = false;
        }

        return new VFButtonBuilder {
            NameAndDepth = StoryChatDepth.CloseButton,
            Sprite = StoryChatAtlas.CloseButton,
            LocalPosition = new VFPosition(-190f, 0f, 0f),
            OnClick = () => {

                // In search a yes/no popup asks first: the MyPage choice changes scene and the
                // continue choice has no action. Outside search the button returns to the story
                // directly.
                if (SessionManager.DoubtTwoStoryChatTalk.IsSearch) {
                    PopupBuildHelper.CreateCommonYesNoPopup(
                        Message.StoryChatCloseLabel,
                        PopUpAtlas.ButtonPopupMypage,
                        PopUpAtlas.ButtonPopupContinue, () => {
                            SceneMoveUtil.MyPageSceneMove();
                        }, null,
                        PopUpAtlas.CommonMaskBackground
                    );
                } else {
                    StoryManager.BackToStory();
                }
            },
            IsEnabled = () => {
                return isEnabled;
            },
            IsVisible = () => {
                return DisplayFlag;
            }
        };
    }
}
