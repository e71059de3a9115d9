/*
 * Builds the header panel for the story SNS screen from SessionManager.StorySns.CurrentSceneDto.
 * CreatePanelBuilder is the only public entry: it reads the scene's Type, HeaderTitle and BaseFlag
 * to choose which child builders to add, and each private Create method returns one configured
 * builder. The buttons pass navigation to StorySnsMoveHelper, so the header keeps no state of its
 * own between builds.
 */
using System;
using UnityEngine;
using LANNEZO.Core;

public static class StorySnsHeaderBuildHelper
{
    private enum Depth
    {
        DisplayBackground,
        FriendBaseBackground,
        HeaderBackground,
        HeaderFriendButton,
        HeaderBackButton,
        HeaderHomeButton,
        HeaderTitleLabel
    }

    public const float Height = 55.0f;

    /// <summary>
    /// Static readonly, so it is computed once from ScreenUtil.BodyAreaTop when the class is first
    /// used and does not follow later changes to that value; with the 55 band height, a BodyAreaTop
    /// of 400 gives 345.
    /// </summary>
    public static readonly float BottomPositionY =
        ScreenUtil.BodyAreaTop - Height;


    public static IVFPanelBuilder CreatePanelBuilder()
    {
        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background
        };
        // A timeline-link scene gets the sliced friend background in place of the plain display
        // background, so exactly one full-screen background is added.
        if (SessionManager.StorySns.CurrentSceneDto.Type == StorySnsType.TimelineLink)
            panelBuilder.Children.Add(CreateTimelineLinkBackgroundBuilder());
        else
            panelBuilder.Children.Add(CreateDisplayBackgroundBuilder());
        panelBuilder.Children.Add(CreateHeaderBackgroundBuilder());
        // The title is optional, and CreateHeaderTitleLabelBuilder reads HeaderTitle.Message, so
        // it is only called when HeaderTitle is set.
        if (SessionManager.StorySns.CurrentSceneDto.HeaderTitle != null)
            panelBuilder.Children.Add(CreateHeaderTitleLabelBuilder());
        // Base scenes show only the friend button, and every other scene gets back and home
        // buttons; the two sets are never shown together.
        if (SessionManager.StorySns.CurrentSceneDto.BaseFlag)
            panelBuilder.Children.Add(CreateHeaderFriendButtonBuilder());
        else
        {
            panelBuilder.Children.Add(CreateHeaderBackButtonBuilder());
            panelBuilder.Children.Add(CreateHeaderHomeButtonBuilder());
        }
        return panelBuilder;
    }

    private static IVFGameObjectBuilder CreateDisplayBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.DisplayBackground,
            Sprite = StorySnsAtlas.Background,
            Width = (int) ScreenUtil.DisplayWidth,
            Height = (int) ScreenUtil.DisplayHeight
        };
        return builder;
    }

    /// <summary>
    /// Sliced sprite stretched to the display width, centred 26 below BodyAreaTop, the same Y as
    /// the title label so the text sits in the band.
    /// </summary>
    private static IVFGameObjectBuilder CreateHeaderBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.HeaderBackground,
            Sprite = StorySnsAtlas.HeaderBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = (int) ScreenUtil.DisplayWidth,
            LocalPosition = new VFPosition(0,
                ScreenUtil.BodyAreaTop - 26, 0)
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateHeaderTitleLabelBuilder()
    {
        // The user name is substituted before the bold tags are added, so the tags wrap the final
        // text; the label is one line and resizes freely.
        var message = StringUtil.ReplaceUserName(SessionManager.StorySns.CurrentSceneDto.HeaderTitle.Message);
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.HeaderTitleLabel,
            Message = new VFMessage(StringUtil.AddBoldTags(message)),
            Font = ResourceFont.MainFont,
            FontSize = 20,
            FontColor = Color.white,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ResizeFreely,
            LocalPosition = new VFPosition(0,
                ScreenUtil.BodyAreaTop - 26, 0)
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateHeaderFriendButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.HeaderFriendButton,
            Sprite = StorySnsAtlas.HeaderButtonFriend,
            AddSetting = gameObject =>
            {
                // Tints the created UIButton gray on hover and press; the back and home buttons
                // repeat the same setup.
                var component = gameObject.GetComponent<UIButton>();
                component.hover = Color.gray;
                component.pressed = Color.gray;
            },
            LocalPosition = new VFPosition(198, 329, 0)
        };
        builder.OnClick += () =>
        {
            // Does nothing when the current scene has no timeline; otherwise it opens a
            // timeline-link scene for that same timeline with the friend title, through ToLink.
            if (SessionManager.StorySns.CurrentSceneDto.TimelineId != null)
            {
                var sceneDto = new StorySnsSceneDto
                {
                    HeaderTitle = Message.StorySnsFriend,
                    Type = StorySnsType.TimelineLink,
                    TimelineId = SessionManager.StorySns.CurrentSceneDto.TimelineId
                };
                StorySnsMoveHelper.ToLink(sceneDto);
            }
        };
        return builder;
    }

    private static IVFGameObjectBuilder CreateHeaderBackButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.HeaderBackButton,
            Sprite = StorySnsAtlas.HeaderButtonBack,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(-205, 329, 0),
            AddSetting = gameObject =>
            {
                var component = gameObject.GetComponent<UIButton>();
                component.hover = Color.gray;
                component.pressed = Color.gray;
            }
        };
        // Back pops the scene history, while home resets it; both are done in StorySnsMoveHelper.
        builder.OnClick += () => StorySnsMoveHelper.ToBack();
        return builder;
    }

    private static IVFGameObjectBuilder CreateHeaderHomeButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.HeaderHomeButton,
            Sprite = StorySnsAtlas.HeaderButtonHome,
            LocalPosition = new VFPosition(201, 329, 0),
            AddSetting = gameObject =>
            {
                var component = gameObject.GetComponent<UIButton>();
                component.hover = Color.gray;
                component.pressed = Color.gray;
            }
        };
        builder.OnClick += () => StorySnsMoveHelper.ToHome();
        return builder;
    }

    /// <summary>
    /// Full-display sliced background at the origin, built without a box collider, used only for
    /// timeline-link scenes.
    /// </summary>
    private static IVFGameObjectBuilder CreateTimelineLinkBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FriendBaseBackground,
            Sprite = StorySnsAtlas.FrinendBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = (int) ScreenUtil.DisplayWidth,
            Height = (int) ScreenUtil.DisplayHeight,
            LocalPosition = new VFPosition(0, 0, 0),
            HasBoxCollider = false
        };
        return builder;
    }
}
