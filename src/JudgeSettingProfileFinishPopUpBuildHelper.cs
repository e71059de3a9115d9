/*
 * Builds the popup shown once profile settings are finished. Create stores the given profile in a
 * static field, then CreatePanel assembles a panel holding a screen mask and an animated
 * background. The background carries a charm image, a close button, and labels for the job, birth
 * year, month, day and age, all read from that stored profile. A static IsDestroy flag is reset to
 * false when the panel is built and reported through the panel's IsDestroy callback. The close
 * button sets the flag to true and moves to the JudgeCommentSend scene.
 */
using UnityEngine;
using LANNEZO.Core;

public static class JudgeSettingProfileFinishPopUpBuildHelper
{
    /// <summary>
    /// Each builder takes one of these members as its NameAndDepth. All five text labels share the
    /// Label member.
    /// </summary>
    private enum Depth
    {
        Mask,
        PopupBackground,
        Charm,
        OKButton,
        CloseButton,
        RandomButton,
        ItemBackground,
        PleaseInputText,
        InputBackground,
        JobInfoInput,
        Label,
    }

    /// <summary>
    /// Shared by the panel's IsDestroy callback and the close button's click handler.
    /// </summary>
    static bool IsDestroy = false;

    /// <summary>
    /// Null until Create runs. Every label builder dereferences it while building, so calling them
    /// before Create throws a NullReferenceException.
    /// </summary>
    static SettingProfileDto Profile = null;
    #region Create

    public static void Create(SettingProfileDto profile)
    {
        //プロフィール設定完了ポップアップ作成
        Profile = profile;
        // Runs after Profile is assigned, because the label builders read Profile while this tree
        // is being constructed.
        IVFPanelBuilder settingProfileFinishBuilder = CreatePanel();
        settingProfileFinishBuilder.Create();
    }

    /// <summary>
    /// パネル構成
    /// </summary>
    static IVFPanelBuilder CreatePanel()
    {
        VFPanelBuilder builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.CommentSendPopUp;
        builder.Children.Add(CreateMaskBuilder());
        builder.Children.Add(CreateProfileEditBackground());
        // Reset here so that a panel built after an earlier popup was closed does not start out
        // already reporting true.
        IsDestroy = false;
        // The lambda reads the static field each time it is called, so the true written later by
        // the close button is seen.
        builder.IsDestroy += () => { return IsDestroy; };
        return builder;
    }

    /// <summary>
    /// ポップアップ周りを黒くするやつ
    /// </summary>
    /// <returns>The mask builder.</returns>
    static IVFGameObjectBuilder CreateMaskBuilder()
    {
        // Sized from ScreenUtil's mask dimensions. The sliced sprite type lets one small sprite
        // stretch to that size.
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0, 0, 0),
            Sprite = PopUpAtlas.CommonMaskBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth,
        };
    }

    /// <summary>
    /// ポップアップ表示
    /// </summary>
    /// <returns>The profile finish edit background.</returns>
    static VFGameObjectBuilder CreateProfileEditBackground()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.PopupBackground,
            Texture = JudgeCommentSendTexture.ProfileFinishPopUpBackground,
            Position = new VFPosition(0, 26, 0),
            Animation = new PopupAnimation(),
            Children = {
                CreateCharmObjectBuilder(),
                CreateCloseButton(),
                CreateJobLabelBuilder(),
                CreateBirthYearLabelBuilder(),
                CreateBirthMonthLabelBuilder(),
                CreateBirthDayLabelBuilder(),
                CreateAgeLabelBuilder()
            }
        };
    }

    /// <summary>
    /// ダークナイトの画像作成
    /// </summary>
    /// <returns>The charm object builder.</returns>
    static IVFGameObjectBuilder CreateCharmObjectBuilder()
    {
        // The callback receives the created GameObject. Setting the pivot to Top makes the y of
        // 238 mark the image's top edge rather than its centre.
        return new VFGameObjectBuilder(gameObject =>
       {
           UIWidget widget = gameObject.GetComponent<UIWidget>();
           widget.pivot = UIWidget.Pivot.Top;
       })
        {
            NameAndDepth = Depth.Charm,
            Sprite = PopUpAtlas.ObjectPopupCharmKnigtLeft,
            Position = new VFPosition(-147.5f, 238, 0),
            Animation = new CharmRightAnimation(),
        };
    }

    /// <summary>
    /// 年生まれのラベル作成
    /// </summary>
    /// <returns>The birth year label builder.</returns>
    static IVFGameObjectBuilder CreateBirthYearLabelBuilder()
    {
        // The year, month and day labels share y = 145 at x = -88, -16 and 48. Right alignment
        // keeps the digits flush against a fixed edge whatever their length.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(Profile.BirthYear),
            FontSize = 25,
            Position = new VFPosition(-88, 145, 0),
            FontColor = SiteSettings.SiteColorMain,
            Width = 70,
            Height = 25,
            Alignment = NGUIText.Alignment.Right,
        };
    }

    /// <summary>
    /// 月生まれラベルの作成
    /// </summary>
    /// <returns>The birth month label builder.</returns>
    static IVFGameObjectBuilder CreateBirthMonthLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(Profile.BirthMonth),
            FontSize = 25,
            Position = new VFPosition(-16, 145, 0),
            FontColor = SiteSettings.SiteColorMain,
            Width = 50,
            Height = 25,
            Alignment = NGUIText.Alignment.Right,
        };
    }

    /// <summary>
    /// 日生まれラベルの作成
    /// </summary>
    /// <returns>The birth day label builder.</returns>
    static IVFGameObjectBuilder CreateBirthDayLabelBuilder()
    {
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(Profile.BirthDay),
            FontSize = 25,
            Position = new VFPosition(48, 145, 0),
            FontColor = SiteSettings.SiteColorMain,
            Width = 50,
            Height = 25,
            Alignment = NGUIText.Alignment.Right,
        };
    }

    /// <summary>
    /// 年齢ラベルの作成
    /// </summary>
    /// <returns>The age label builder.</returns>
    static IVFGameObjectBuilder CreateAgeLabelBuilder()
    {
        // Unlike the other labels, this one sets LocalPosition instead of Position. Age is
        // converted to text with ToString before it is wrapped in a VFMessage.
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(Profile.Age.ToString()),
            FontSize = 25,
            LocalPosition = new VFPosition(-36, 10, 0),
            FontColor = SiteSettings.SiteColorMain,
            Width = 66,
            Height = 25,
            Alignment = NGUIText.Alignment.Right,
        };
    }

    /// <summary>
    /// 職業テキスト表示
    /// </summary>
    /// <returns>The job label builder.</returns>
    static IVFGameObjectBuilder CreateJobLabelBuilder()
    {
        VFLabelBuilder JobLabelBuilder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
        };
        // A typed job detail takes priority. If JobDetail is null or "", the name of the selected
        // job is shown instead.
        if (!string.IsNullOrEmpty(Profile.JobDetail))
        {
            JobLabelBuilder.Message = new VFMessage(Profile.JobDetail);
        }
        else
        {
            JobLabelBuilder.Message = new VFMessage(Profile.SelectJob.JobName);
        }
        JobLabelBuilder.FontSize = 25;
        JobLabelBuilder.Position = new VFPosition(0, -75, 0);
        JobLabelBuilder.FontColor = SiteSettings.SiteColorMain;
        JobLabelBuilder.Width = 300;
        JobLabelBuilder.Height = 25;
        return JobLabelBuilder;
    }
    #endregion
    #region Button

    /// <summary>
    /// 閉じるボタン
    /// </summary>
    /// <returns>The close button.</returns>
    static VFButtonBuilder CreateCloseButton()
    {
        VFButtonBuilder closeButtonBuilder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
            Position = new VFPosition(0, -250, 0),
            SE = ResourceSE.SE_02,
        };
        // Adds a scale-up effect while the button is pressed.
        closeButtonBuilder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        closeButtonBuilder.OnClick += () =>
        {
            // The flag is set before the scene move so that the panel's IsDestroy callback reports
            // true from then on.
            IsDestroy = true;
            Scene.JudgeCommentSend.Move();
        };
        return closeButtonBuilder;
    }
    #endregion
}
