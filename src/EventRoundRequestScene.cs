/*
 * Shows a cleared-episode screen: a background, a body image that turns to face front while fading
 * in and carries a message naming the episode, and a button that resumes the story. DaoList
 * appends an EventRoundRequestDao whose callback stores the received DTO in Dto, and the panel
 * builders later read that field. CreateBasePanelBuilder adds no children while Dto is null, so
 * the child builders, which read Dto without checks, never run before data arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// 脱出成功表示シーン
/// </summary>
public class EventRoundRequestScene : AbstractVFScene
{
    /// <summary>
    /// Null until the dao callback registered in DaoList assigns it; a later callback replaces it.
    /// </summary>
    private EventRoundRequestDto Dto;

    /// <summary>
    /// DaoListの実装
    /// </summary>
    protected override IList<IVFDao> DaoList
    {
        get
        {
            // The list comes from BannerBuildHelper for the FooterAndroid banner, the same type
            // PanelList shows, and this scene's own dao is appended after it.
            IList<IVFDao> daoList = BannerBuildHelper.GetDaoList(this.AddDaoList,
                BannerType.FooterAndroid
            );

            daoList.Add(
                new EventRoundRequestDao(
                    delegate(EventRoundRequestDto dto)
                    {
                        Dto = dto;
                    }
                )
            );

            return daoList;
        }
    }

    /// <summary>
    /// BGMの実装
    /// </summary>
    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    /// <summary>
    /// PanelListの実装
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>()
            {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(
                    FooterBuildHelper.FooterType.NotStory,
                    FooterBuildHelper.AllButtonsEnableState
                ),
                CreateBasePanelBuilder(),
                BannerBuildHelper.CreateBannerPanel(
                    BannerType.FooterAndroid
                )
            };
        }
    }


    /// <summary>
    /// ベースパネル生成
    /// </summary>
    /// <returns></returns>
    private IVFPanelBuilder CreateBasePanelBuilder()
    {
        VFPanelBuilder panelBuilder = new VFPanelBuilder();
        panelBuilder.NameAndDepth = PanelDepth.Base;
        // Without a DTO the base panel is returned empty, since every child builder dereferences
        // Dto.
        if (Dto == null)
        {
            return panelBuilder;
        }
        panelBuilder.Children.Add(CreateBackgroundBuilder());
        panelBuilder.Children.Add(CreateBodyBuilder());
        panelBuilder.Children.Add(CreateProceedButtonBuilder());
        return panelBuilder;
    }


    /// <summary>
    /// 背景生成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Background;
        builder.Texture = Dto.BackgroundImage;

        return builder;
    }


    /// <summary>
    /// 生成物の本体部分生成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateBodyBuilder()
    {
        // The body starts turned 90 degrees on Y and rotates back to face front over 0.4 seconds
        // while its alpha rises from 0 to 1.
        const float AnimationTime = 0.4F;
        const float DefaultRotationY = 90F;

        // Both locals are captured and shared by the three lambdas below: Update advances them,
        // and the other two only read progressRate.
        float timer = 0F;
        float progressRate = 0F;

        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Body;
        builder.Texture = Dto.BodyImage;

        builder.Position = new VFPosition(0f, 82f, 0f);

        // 最初は正面を向いていないので横に傾ける
        builder.LocalEulerAngles = new Vector3(0f, DefaultRotationY, 0f);

        // メッセージを作る
        builder.Children.Add(CreateCleardMessageLabelBuilder());

        // 正面向きながら徐々にフェードインさせる
        builder.Update += () =>
        {
            // Once progressRate exceeds 1 the timer stops, so progressRate keeps its last value
            // and the other lambdas switch to their finished results.
            if (progressRate > 1F)
            {
                return;
            }

            timer += Time.deltaTime;
            progressRate = timer / AnimationTime;
        };

        builder.UpdateRotation += () =>
        {
            if (progressRate > 1F)
            {
                return Vector3.zero;
            }

            // Each call returns one frame's slice of the turn: at deltaTime 0.02 that is -0.02 *
            // 90 / 0.4 = -4.5 degrees, adding up to about -90 over 0.4 seconds.
            return new Vector3(0f, -Time.deltaTime * DefaultRotationY / AnimationTime, 0f);
        };

        builder.UpdateAlpha += () =>
        {
            if (progressRate > 1F)
            {
                // Before the end, alpha equals progressRate, e.g. 0.1 s in gives 0.25; after it,
                // alpha holds at 1.
                return 1;
            }

            return progressRate;
        };

        return builder;
    }


    /// <summary>
    /// クリアメッセージラベルの生成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateCleardMessageLabelBuilder()
    {
        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ClearedMessage;

        // The first text puts a bracketed colour tag built from Color.black after the episode
        // name, so in NGUI markup the words after the name are drawn black.
        builder.Message = new VFMessage(
            Dto.ClearedEpisodeName +
            "[" + VFStringUtil.ColorToString(Color.black) + "]を" +
            "\nクリアしました！",
            "You've successfully cleared " + Dto.ClearedEpisodeName + " !"
        );

        builder.Position = new VFPosition(0f, 1f, 0f);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 25;
        builder.FontColor = SiteSettings.SiteColorMain;
        builder.Width = 358;
        builder.Height = 200;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 3;
        builder.SpacingY = 6;
        // Long names fit the 358 by 200 box in up to three lines; ShrinkContent scales the text
        // down instead of letting it overflow.
        builder.Overflow = UILabel.Overflow.ShrinkContent;

        return builder;
    }

    /// <summary>
    /// ボタン生成
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateProceedButtonBuilder()
    {
        VFButtonBuilder builder = new VFButtonBuilder();

        builder.NameAndDepth = Depth.ProceedButton;
        builder.Texture = Dto.BackToCharactorSelectionButton;

        builder.SE = ResourceSE.SE_01;

        builder.Position = new VFPosition(0f, -213f, 0f);
        builder.OnClick += delegate()
        {
            StoryManager.ContinueStory();
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        return builder;
    }

    /// <summary>
    /// パネル内の各要素の深さを管理する列挙型
    /// </summary>
    private enum Depth
    {
        Background = 0,
        Body = 1,
        ClearedMessage = 2,
        ProceedButton = 3,
    }
}
