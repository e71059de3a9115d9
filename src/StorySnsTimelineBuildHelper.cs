/*
 * Produces the builders for a timeline's header block: thumbnail, name, optional location and
 * birthday, profile and friend link buttons, and two background sprites. Most positions are fixed
 * constants. The location and birthday labels compute Y in AddSetting from the header bottom and
 * their own measured heights. The link buttons move to a profile scene or a friend timeline link
 * scene through StorySnsMoveHelper.ToLink, and do so only when a timeline ID is present.
 * BottomPositionY shifts down for timelines reached through a friend link, which is the scene type
 * the friend button creates.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// タイムラインのビルドヘルパ部品。
/// </summary>
public static class StorySnsTimelineBuildHelper
{
    /// <summary>
    /// 表示y座標。
    /// </summary>
    public static float BottomPositionY {
        get {
            // リンクを通してのタイムラインの場合のみ特殊表示なので、
            // 以下条件判断を行って表示高さ用描画変更を行う。 
            if (SessionManager.StorySns.CurrentSceneDto.BaseFlag == false && ((int)StorySnsType.TimelineLink == (int)SessionManager.StorySns.CurrentSceneDto.Type)) {
                // For a non-base TimelineLink scene the bottom sits 298 lower, e.g. a header
                // bottom of -100 gives -398.
                return StorySnsHeaderBuildHelper.BottomPositionY - 98f - 200f;
            }
            return StorySnsHeaderBuildHelper.BottomPositionY;
        }
    }

    /// <summary>
    /// 子要素の上下区切り余白の間隔。
    /// </summary>
    private const float SpaceHeight = 10f;

    /// <summary>
    /// タイムラインの生成後のおおよそのブロック背景の高さ。
    /// </summary>
    private const float BlockBackgroundHeight = 230f;

    /// <summary>
    /// 名前ラベルの大きさ。
    /// </summary>
    private const float NameFontSize = 24f;

    // ビルド時専用描画順番
    private enum Depth
    {
        /// <summary>
        /// Declaration order gives the values 0 to 9 passed through NameAndDepth; both background
        /// builders share TimelineBackground.
        /// </summary>
        TimelineBackground,
        TimelineProfile,
        TimelineProfileThumbnail,
        TimelineProfileLinkIconButton,
        TimelineFriendLinkIconButton,
        TimelineNameLabel,
        TimelineLocationLabel,
        TimelineBirthdayLabel,
        TimelineProfileLinkLabel,
        TimelineFriendLinkLabel,
    }

    /// <summary>
    /// UVF.Core.IVFGameObjectBuilderのリストを作成する。
    /// </summary>
    /// <param name="dto">生成の元になるデータ。</param>
    public static IList<IVFGameObjectBuilder> CreateBuilderList(StorySnsTimelineDto dto)
    {
        var resultList = new List<IVFGameObjectBuilder>();
        // The thumbnail, name, both link buttons and both backgrounds are always added. Location
        // and birthday are skipped when null or empty, and the backgrounds are added last.
        resultList.Add(CreateProfileThumbnailBuilder(dto.Profile));

        resultList.Add(CreateNameLabelBuilder(dto.Name));

        // 所在地
        if (!string.IsNullOrEmpty(dto.Location)) {
            resultList.Add(CreateLocationLabelBuilder(dto.Location));
        }

        // 誕生日
        if (!string.IsNullOrEmpty(dto.Birthday)) {
            resultList.Add(CreateBirthdayLabelBuilder(dto.Birthday));
        }

        // プロフィール
        resultList.Add(CreateProfileLinkIconButtonBuilder(dto.ProfileLinkIcon, dto.Name, dto.TimelineId));

        // 友だち
        resultList.Add(CreateFriendLinkIconButtonBuilder(dto.FriendLinkIcon, dto.TimelineId));

        resultList.Add(CreateBlockBackgroundBuilder());
        resultList.Add(CreateButtonBlockBackgroundBuilder());
        return resultList;
    }

    /// <summary>
    /// 左のプロフィールのサムネイルのレイアウトを作成する。
    /// </summary>
    /// <param name="thumbnail">サムネイル。</param>
    private static IVFGameObjectBuilder CreateProfileThumbnailBuilder(IVFTexture thumbnail)
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.TimelineProfileThumbnail;
        builder.Texture = thumbnail;
        builder.AddSetting += gameObject => {
            // The thumbnail uses a fixed spot inside the upper background, which is centred at Y
            // 234.
            builder.LocalPosition = new VFPosition(-149f, 229f, 0f);
        };
        return builder;
    }

    /// <summary>
    /// 名前テキストのレイアウトを作成する。
    /// </summary>
    /// <param name="name">名前。</param>
    private static IVFGameObjectBuilder CreateNameLabelBuilder(string name)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.TimelineNameLabel;
        // The user-name replacement runs first so the bold tags wrap the final text.
        builder.Message = new VFMessage(StringUtil.AddBoldTags(StringUtil.ReplaceUserName(name)));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 24;
        builder.Style = FontStyle.Normal;
        builder.FontColor = StringUtil.HexToColor ("#126c87");
        builder.Alignment = NGUIText.Alignment.Left;
        // ResizeFreely makes the label's width follow the text, and AddSetting reads that width.
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject => {
            // X moves right by half the scaled width, so a longer name extends to the right from a
            // fixed start. For example, width 200 at scale 1 gives -55 + 100 = 45.
            builder.LocalPosition = new VFPosition(-55f + (builder.Width*builder.LocalScale.x) / 2f, 234f, 0f);
        };
        return builder;
    }

    /// <summary>
    /// 所在地テキストのレイアウトを作成する。
    /// </summary>
    /// <param name="location">所在地。</param>
    private static IVFGameObjectBuilder CreateLocationLabelBuilder(string location)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.TimelineLocationLabel;
        builder.Message = new VFMessage(location);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.FontColor = Color.gray;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject => {
            // Y is 68 below the header bottom minus one scaled label height. With a header bottom
            // of 0 and a height of 20, Y is -88.
            float y = StorySnsHeaderBuildHelper.BottomPositionY - 48f - 20f - (builder.Height * builder.LocalScale.y);
            builder.LocalPosition = new VFPosition(-45f + (builder.Width *builder.LocalScale.x) / 2f, y, 0f);
        };
        return builder;
    }

    /// <summary>
    /// 誕生日テキストのレイアウトを作成する。
    /// </summary>
    /// <param name="birthday">誕生日。</param>
    private static IVFGameObjectBuilder CreateBirthdayLabelBuilder(string birthday)
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.TimelineBirthdayLabel;
        builder.Message = new VFMessage(birthday);
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.FontColor = Color.gray;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject => {
            // Y subtracts two label heights plus 78, so with the same numbers the birthday sits at
            // -118, 30 below the location.
            float y = StorySnsHeaderBuildHelper.BottomPositionY - 48f - 30f - (builder.Height * builder.LocalScale.y) * 2;
            builder.LocalPosition = new VFPosition(-45f + (builder.Width*builder.LocalScale.x) / 2f, y, 0f);
        };
        return builder;
    }

    /// <summary>
    /// プロフィールリンクアイコンボタンのレイアウトを作成する。
    /// </summary>
    /// <param name="icon">アイコン画像。</param>
    /// <param name="name">名前。</param>
    /// <param name="timelineId">タイムラインID。</param>
    private static IVFGameObjectBuilder CreateProfileLinkIconButtonBuilder(IVFSprite icon, string name, int? timelineId)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.TimelineProfileLinkIconButton;
        builder.Sprite = icon;
        builder.AddSetting += gameObject => {
            UIButton button = gameObject.GetComponent<UIButton>();
            // The icon is tinted gray on hover and on press as visual feedback.
            button.hover = Color.gray;
            button.pressed = Color.gray;
            float xx = -100f;
            float yy = 76f;
            // Y 76 matches the centre of the button background built by
            // CreateButtonBlockBackgroundBuilder.
            builder.LocalPosition = new VFPosition(xx, yy, 0f);
        };
        builder.OnClick += () => {
            // A null timeline ID makes the tap do nothing.
            if (timelineId != null) {
                // プロフィールタイムラインを表示するため、パラメータを設定する。
                StorySnsMoveHelper.ToLink(new StorySnsSceneDto { 
                    HeaderTitle = new VFMessage(name),
                    Type = StorySnsType.Profile, 
                    TimelineId = timelineId
                });
            }
        };
        return builder;
    }

    /// <summary>
    /// 友だちリンクアイコンボタンのレイアウトを作成する。
    /// </summary>
    /// <param name="icon">アイコン画像。</param>
    /// <param name="timelineId">タイムラインID。</param>
    private static IVFGameObjectBuilder CreateFriendLinkIconButtonBuilder(IVFSprite icon, int? timelineId)
    {
        var builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.TimelineFriendLinkIconButton;
        builder.Sprite = icon;
        builder.AddSetting += gameObject => {
            UIButton button = gameObject.GetComponent<UIButton>();
            button.hover = Color.gray;
            button.pressed = Color.gray;
            float xx = 90f;
            float yy = 76f;
            builder.LocalPosition = new VFPosition(xx, yy, 0f);
        };
        builder.LocalPosition = new VFPosition(-155f + (ScreenUtil.DisplayWidth / 2), SpaceHeight, 0f);
        builder.OnClick += () => {
            // The new scene uses TimelineLink, so BottomPositionY uses its lowered layout when
            // that scene is shown with BaseFlag false.
            if (timelineId != null) {
                // 表示したいタイムラインIDを持つシーン情報を作る
                StorySnsSceneDto newSceneDto = new StorySnsSceneDto {
                    HeaderTitle = Message.StorySnsFriend,
                    Type = StorySnsType.TimelineLink,
                    TimelineId = timelineId
                };

                // シーン遷移
                StorySnsMoveHelper.ToLink(newSceneDto);
            }
        };
        return builder;
    }

    /// <summary>
    /// プロフィールアイコンのテキストレイアウトを作成する。
    /// </summary>
    private static IVFGameObjectBuilder CreateProfileLinkLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.TimelineProfileLinkLabel;
        // This initial position is replaced in AddSetting with a Y measured from the header
        // bottom.
        builder.LocalPosition = new VFPosition(155f - ScreenUtil.DisplayWidth / 2f, -60f, 0f);
        builder.Message = Message.StorySnsWallProfile;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.FontColor = Color.gray;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject => {
            // X mirrors the friend label about the centre. For example, a display width of 640
            // gives 155 - 320 = -165.
            float x = 155f - ScreenUtil.DisplayWidth / 2f;
            float y = StorySnsHeaderBuildHelper.BottomPositionY -50f - 260;
            builder.LocalPosition = new VFPosition(x, y, 0f);
        };
        return builder;
    }

    /// <summary>
    /// 友だちリンクアイコンの下のテキストレイアウトを作成する。
    /// </summary>
    private static IVFGameObjectBuilder CreateFriendLinkLabelBuilder()
    {
        var builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.TimelineFriendLinkLabel;
        builder.LocalPosition = new VFPosition(-155f + ScreenUtil.DisplayWidth / 2f, -60f, 0f);
        builder.Message = Message.StorySnsFriend;
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 18;
        builder.FontColor = Color.gray;
        builder.Alignment = NGUIText.Alignment.Left;
        builder.Overflow = UILabel.Overflow.ResizeFreely;
        builder.AddSetting += gameObject => {
            // With a 640-wide display, X is -155 + 320 = 165, the mirror of the profile label.
            float x = -155f + ScreenUtil.DisplayWidth / 2f;
            float y = StorySnsHeaderBuildHelper.BottomPositionY - 50f - 260;
            builder.LocalPosition = new VFPosition(x, y, 0f);
        };
        return builder;
    }

    /// <summary>
    /// タイムライン背景レイアウトを作成する。
    /// </summary>
    private static IVFGameObjectBuilder CreateBlockBackgroundBuilder()
    {
        // The upper background is fixed at Y 234 and 160 high, behind the thumbnail and name, and
        // spans the full display width.
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.TimelineBackground,
            LocalPosition = new VFPosition(0, 234, 0),
            Sprite = StorySnsAtlas.WallBackground,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = 160,
        };
    }

    /// <summary>
    /// ボタン用のタイムライン背景レイアウトを作成する。
    /// </summary>
    private static IVFGameObjectBuilder CreateButtonBlockBackgroundBuilder()
    {
        // The lower background sits at Y 76 and 129 high, behind both link buttons, and shares the
        // background depth with the upper one.
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.TimelineBackground,
            LocalPosition = new VFPosition(0f, 76f, 0f),
            Sprite = StorySnsAtlas.WallButtonBackGround,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = 129
        };
    }
}
