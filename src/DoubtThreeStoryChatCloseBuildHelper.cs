/*
 * Builds the story chat close footer: a tiled background bar holding a close button. The
 * background writes its sprite height into Height when created. The button's enabled state is
 * fixed when its builder is made. Its visibility follows DisplayFlag on every check, and the panel
 * builder clears that flag only on the first call.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ストーリーチャットのCloseパネルビルダー
/// </summary>
public static class DoubtThreeStoryChatCloseBuildHelper
{
    /// <summary>
    /// フッターの高さ
    /// </summary>
    public static float Height { get; private set; }
    
    /// <summary>
    /// 表示フラグ
    /// </summary>
    public static bool DisplayFlag { get; set; }
    
    /// <summary>
    /// ビルダー生成
    /// </summary>
    /// <returns>ビルダー</returns>
    public static IVFPanelBuilder CreatePanelBuilder()
    {
        //初回は表示しない
        if (SessionManager.DoubtThreeStoryChatTalk.IsInit == false)
        {
            // Only while IsInit is false is the button hidden here; later calls leave DisplayFlag
            // as set elsewhere.
            DisplayFlag = false;
            SessionManager.DoubtThreeStoryChatTalk.IsInit = true;
        }

        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.StoryChatFooter,
            Children =
            {
                CreateBackgroundBuilder()
            }
        };
    }

    /// <summary>
    /// 背景用ビルダー生成
    /// </summary>
    /// <returns>背景用ビルダー</returns>
    private static IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // Height changes only when the GameObject is created, taken from the sprite's local
        // height; until then it keeps its previous value.
        VFGameObjectBuilder builder = new VFGameObjectBuilder(
            gameObject => Height = gameObject.GetComponent<UISprite>().localSize.y);

        builder.NameAndDepth = StoryChatDepth.CloseFooterBackground;
        builder.Sprite = StoryChatAtlas.Footer;
        builder.SpriteType = UIBasicSprite.Type.Tiled;
        //3章戻るボタン検索時下に移動
        if (SessionManager.DoubtThreeStoryChatTalk.IsSearch)
        {
            builder.LocalPosition = new VFPosition(VFPositionType.Bottom);
        }
        else
        {
            builder.LocalPosition = new VFPosition(0.0f, -296.5f, 0.0f);
        }
        
        // The cast truncates, so a display width of 640.7 gives 640.
        builder.Width = (int)ScreenUtil.DisplayWidth;
        builder.Children.Add(CreateCloseButtonBuilder());

        return builder;
    }

    /// <summary>
    /// クローズボタン生成
    /// </summary>
    /// <returns>クローズボタン</returns>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
		// Enablement is decided once and captured by IsEnabled below. Outside search it is true;
		// during search it is true only when RegStep is at least 160. A later RegStep change takes
		// effect only after a rebuild.
		bool isEnabled = false;
		
		//リセマラ後は押せるように制御
		if (SessionManager.DoubtThreeStoryChatTalk.IsSearch == false)
		{
			isEnabled = true;
		}
		else if ((int)SessionManager.UserStatus.RegStep >= 160) //3章検索着信
		{
			isEnabled = true;
		}
		else
		{
			isEnabled = false;
		}
		
		VFButtonBuilder closeButton = new VFButtonBuilder();
		closeButton.NameAndDepth = StoryChatDepth.CloseButton;
		closeButton.Sprite = StoryChatAtlas.CloseButton;
		closeButton.LocalPosition = new VFPosition(-190.0f, 0.0f, 0.0f);
		closeButton.OnClick += () =>
		{
			//3章検索着信Closeボタン押されたら
			if (SessionManager.DoubtThreeStoryChatTalk.IsSearch)
					{
						// IsSearch is read again at click time. During search a yes/no popup
						// appears: its first callback moves to the my page scene, and its second
						// is null.
						PopupBuildHelper.CreateCommonYesNoPopup(Message.StoryChatCloseLabel, PopUpAtlas.ButtonPopupMypage, PopUpAtlas.ButtonPopupContinue, () =>
						{
							SceneMoveUtil.MyPageSceneMove();
						},null, PopUpAtlas.CommonMaskBackground);
					}
					else
			{
				StoryManager.BackToStory();
			}
		};

		closeButton.IsEnabled += () => isEnabled;
		closeButton.IsVisible += () => DisplayFlag;

		return closeButton ;
    }
}
