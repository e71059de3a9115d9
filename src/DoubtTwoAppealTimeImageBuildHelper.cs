/*
 * Builds the screen shown after an appeal answer: a character image and a speech bubble loaded
 * from session file names, plus a full-screen tap area. Tapping flags the result animation and
 * this panel for destruction, then builds the result screen. The panel polls the static IsDestroy;
 * after destruction it resets that flag and the Character and Letter references, which the
 * builders fill as their objects are created.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// アピール回答後確認の画面画像のビルドヘルパー
/// </summary>
public class DoubtTwoAppealTimeImageBuildHelper
{
  // キャラ画像自体
  public static GameObject Character;

  // 吹き出しの画像
  public static GameObject Letter;

  public static void Create()
  {
    // Resetting first stops a flag left over from an earlier run from destroying the new panel at
    // once.
    IsDestroy = false;

    Character = null;
    Letter = null;

    CreateAppealTimeImagePanel().Create();
  }

  private static IVFPanelBuilder CreateAppealTimeImagePanel()
  {
    var build = new VFPanelBuilder
    {
        NameAndDepth = PanelDepth.AppealTimeImage
    };

    // キャラ画像
    build.Children.Add(CreateCharaImageBuilder());

    // 吹き出し枠
    build.Children.Add(CreateLetterBuilder());

    // タップ領域
    build.Children.Add(CreateTapToNextAreaBuilder());

    // The panel polls this delegate and is removed once a tap sets IsDestroy to true.
    build.IsDestroy += () => { return IsDestroy; };
    build.AfterDestroy += () => 
    {
      IsDestroy = false;
      Character = null;
      Letter = null;
    };

    return build;
  }

  /* キャラクター画像 */
  private static IVFGameObjectBuilder CreateCharaImageBuilder()
  {
    // Character is assigned from the creation callback, so it stays null until the object exists.
    return new VFGameObjectBuilder(gameObject =>
    {
      Character = gameObject;
    })
    {
      NameAndDepth = Depth.Character,
      Texture = new DlTexture(SessionManager.DoubtTwoAppealTime.CharaImageFileName),
      LocalPosition = new VFPosition(0.0f, 0.0f, 0.0f),
    };
  }

  /* 吹き出し */
  private static IVFGameObjectBuilder CreateLetterBuilder()
  {
    return new VFGameObjectBuilder(gameObject =>
    {
      Letter = gameObject;
      var uiWidget = gameObject.GetComponent<UIWidget>();
      // Uses a bottom-right pivot, and the bubble starts at OffscreenPosition rather than on
      // screen.
      uiWidget.pivot = UIWidget.Pivot.BottomRight;
    })
    {
      NameAndDepth = Depth.Letter,
      Texture = new DlTexture(SessionManager.DoubtTwoAppealTime.CommentFileName),
      LocalPosition = ScreenUtil.OffscreenPosition,
    };
  }

  /* 次の画面へ飛ばすボタン */
  private static IVFGameObjectBuilder CreateTapToNextAreaBuilder()
  {
    var builder = new VFButtonBuilder();
    builder.NameAndDepth = Depth.Button;
    // Sized to the full display and centred, so a tap anywhere on screen triggers OnClick.
    builder.Height = (int)ScreenUtil.DisplayHeight;
    builder.Width = (int)ScreenUtil.DisplayWidth;
    builder.LocalPosition = new VFPosition(VFPositionType.Center);
    builder.OnClick += () =>
    {
      // Sets both destroy flags before the result screen is built.
      DoubtTwoAppealTimeAnimationBuildHelper.IsResultAnimationDestroy = true;
      IsDestroy = true;
      DoubtTwoAppealTimeResultBuildHelper.Create();
    };

    return builder;
  }

  /* パーツの順番(すべて表示順序を決定するためのもの) */
  private enum Depth
  {
    // キャラ
    Character = 0,
    // 吹き出し
    Letter    = Character + 1,
    // 次へ
    TapObject = Letter + 1,
    // ボタン
    Button    = TapObject + 1,
  }

  private static bool IsDestroy { get; set; }
}
