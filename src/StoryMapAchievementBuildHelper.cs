/*
 * Builds the achievement popup for one episode from a StoryMapDoubtDto. The popup is a panel
 * holding a mask and a popup base; the base's children are a close button, an icon, and pairs of
 * labels with a title on the left and a value on the right at a shared height. The static
 * IsDestroy flag connects the parts: Create clears it, the panel's IsDestroy delegate reads it,
 * and the close button sets it. The end-detail button is added only when the dto allows it. On
 * click it stores the episode id in the session and runs an AchievementDao whose result opens the
 * end-detail popup.
 */
using UnityEngine;
using LANNEZO.Core;


//#####################################################################################
// ミルメイク＆次にかけた記録　ビルダー
//#####################################################################################
public static class StoryMapAchievementBuildHelper
{
    /// <summary>
    /// Members are passed to NameAndDepth, and their declaration order gives their numeric values,
    /// from Mask at 0 to EndDetailButton at 10.
    /// </summary>
    private enum Depth
    {
        Mask,
        CloseButton,                 
        PopupBase,
        DoubtNumber,
        Title,
        Score,
        TotalMilumeTitle,
        TotalMilumeScore,
        MotedoTitle,
        MotedoScore,
        EndDetailButton,
    }

    /// <summary>
    /// Shared by every popup this class builds. It is written by Create and by the close button,
    /// and read through the panel's IsDestroy delegate.
    /// </summary>
    private static bool IsDestroy;

    public static void Create(StoryMapDoubtDto dto)
    {
        // The flag is static, so after an earlier popup was closed it is still true. Without this
        // reset, the new panel's IsDestroy delegate would report true from the start.
        IsDestroy = false;

        CreatePopupPanelBuilder(dto).Create();
    }

    private static IVFPanelBuilder CreatePopupPanelBuilder(StoryMapDoubtDto dto)
    {
        var builder = new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.StoryMapPopup,
            Children =
            {
                CreatePopupMaskBuilder(),
                CreatePopupBuilder(dto),
            },
        };
        // The lambda reads the static field each time it is called, so a later click on the close
        // button is seen here.
        builder.IsDestroy += () => IsDestroy;
        return builder;
    }

    /// <summary>
    ///   背景のマスクを作成
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = AchievementDetailAtlas.Mask,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    /// <summary>
    ///   戻るボタンを作成
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = AchievementDetailAtlas.CloseButton,
            Position = new VFPosition(0, -320, 0),
            SE = ResourceSE.SE_02,
        };
        // AddSetting receives the created button object, so the press effect is attached to that
        // object.
        builder.AddSetting += (gameObject) =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };
        builder.OnClick += () =>
        {
            // This only raises the flag; the popup closes through the panel delegate, which now
            // returns true.
            IsDestroy = true;
        };
        return builder;
    }

    /// <summary>
    ///   ポップアップを作成
    /// </summary>
    private static IVFGameObjectBuilder CreatePopupBuilder(StoryMapDoubtDto dto)
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.PopupBase,
            Texture = dto.AchievementPopupImage,
            Animation = new PopupAnimation()
        };

        // Pairs share a Y so that the title and value sit on one line: the point pair at -31, the
        // bonus pair at -61, the Milume pair at -111, and the Motedo pair at -156/-158. Left
        // labels sit near x -28 and are left-aligned; right labels sit at x 80 and are
        // right-aligned.
        builder.Children.Add(CreateCloseButtonBuilder());
        builder.Children.Add(CreateDoubtNumberBuilder(dto.DoubtNumberImage));
        builder.Children.Add(CreateLeftLabelBuilder(Message.DoubtPartMilumeScore, -31));
        builder.Children.Add(CreateRightLabelBuilder(dto.DoubtMilumeScore, -31));
        builder.Children.Add(CreateLeftLabelBuilder(Message.EarlyClearBonus, -61));
        builder.Children.Add(CreateRightLabelBuilder(dto.EarlyClearBonus, -61));
        builder.Children.Add(CreateLeftMilumeLabelBuilder(dto.EpisodeName));
        builder.Children.Add(CreateRightMilumeLabelBuilder(dto.MilumeScore));
        builder.Children.Add(CreateLeftMotedoLabelBuilder(dto.EpisodeName));
        builder.Children.Add(CreateRightMotedoLabelBuilder(dto.MotedoScore));

        // When IsEndInfoEnabled is false, no end-detail button is created at all.
        if (dto.IsEndInfoEnabled)
        {
            builder.Children.Add(CreateEndDetailButton(dto.EpisodeId));
        }

        return builder;
    }

    /// <summary>
    ///   なぞ数アイコン（画像）を作成
    /// </summary>
    private static IVFGameObjectBuilder CreateDoubtNumberBuilder(IVFTexture doubtNumberImage)
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.PopupBase,
            Texture = doubtNumberImage,
            Position = new VFPosition(3, 10, 0),
        };
    }

    /// <summary>
    ///   ミルメイク：なぞ解き数（左側文言）を作成
    /// </summary>
    private static VFLabelBuilder CreateLeftMilumeLabelBuilder(string episodeName)
    {
        // The format string from Message.AchievementDoubtMilume receives the episode name as its
        // first argument. ClampContent cuts off text that does not fit in the 210x200 box.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.TotalMilumeTitle,
            Message = new VFMessage(string.Format(Message.AchievementDoubtMilume.Message, episodeName)),
            Height = 200,
            Width = 210,
            FontSize = 16,
            FontColor = SiteSettings.SiteColorMain,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            Position = new VFPosition(-25, -111, 0)
        };
    }

    /// <summary>
    ///   ミルメイク：なぞ解き数（右側文言）を作成
    /// </summary>
    private static VFLabelBuilder CreateRightMilumeLabelBuilder(IVFMessage message)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Score,
            Message = message,
            Height = 24,
            Width = 80,
            FontSize = 24,
            FontColor = SiteSettings.SiteColorMain,
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,
            Position = new VFPosition(80, -111, 0)
        };
    }

    /// <summary>
    ///   次にかけた記録：もどどスコア（左側文言）を作成
    /// </summary>
    private static VFLabelBuilder CreateLeftMotedoLabelBuilder(string episodeName)
    {
        // No Height is set. With ResizeHeight and MaxLine 2, the label grows to fit at most two
        // lines of the formatted episode text.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.TotalMilumeTitle,
            Message = new VFMessage(string.Format(Message.AchievementDoubtMotedo.Message, episodeName)),
            Width = 200,
            FontSize = 14,
            MaxLine = 2,
            FontColor = StringUtil.HexToColor("#2d5576"),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeHeight,
            Position = new VFPosition(-28, -156, 0)
        };
    }

    /// <summary>
    ///   次にかけた記録：もどどスコア（右側文言）を作成
    /// </summary>
    private static VFLabelBuilder CreateRightMotedoLabelBuilder(IVFMessage message)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Score,
            Message = message,
            Height = 24,
            Width = 80,
            FontSize = 24,
            FontColor = StringUtil.HexToColor("#2d5576"),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,
            Position = new VFPosition(80, -158, 0)
        };
    }

    /// <summary>
    /// 　ポップアップ左用文言
    /// </summary>
    private static VFLabelBuilder CreateLeftLabelBuilder(IVFMessage message, float positionY)
    {
        // The caller passes the same positionY to this method and to CreateRightLabelBuilder, so
        // each title lines up with its value.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Title,
            Message = message,
            Height = 16,
            Width = 200,
            FontSize = 16,
            FontColor = StringUtil.HexToColor("#e856a7"),
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ClampContent,
            Position = new VFPosition(-28, positionY, 0)
        };
    }

    /// <summary>
    /// 　ポップアップ右用文言
    /// </summary>
    private static VFLabelBuilder CreateRightLabelBuilder(IVFMessage message, float positionY)
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Score,
            Message = message,
            Height = 16,
            Width = 80,
            FontSize = 16,
            FontColor = StringUtil.HexToColor("#e856a7"),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent,
            Position = new VFPosition(80, positionY, 0)
        };
    }

    /// <summary>
    /// 　ポップアップ内のエンド詳細ボタン
    /// </summary>
    private static IVFGameObjectBuilder CreateEndDetailButton(int episodeId)
    {
        var builder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.EndDetailButton,
            Sprite = AchievementAtlas.EndDetailButton,
            LocalPosition = new VFPosition(0, -225, 0),
            SE = ResourceSE.SE_01,
        };
        builder.OnClick += () =>
        {
            // The episode id is captured when the button is built. It is written to the session
            // before the AchievementDao is created and executed, and the dto returned by the DAO
            // is handed to EndDetailPopupBuildHelper.Create.
            SessionManager.Story.EpisodeId = episodeId;
            new AchievementDao((dto) => EndDetailPopupBuildHelper.Create(dto)).Execute();
        };
        // This subscribes the method group directly, which has the same effect as the lambda used
        // for the close button.
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        return builder;
    }
}
