/*
 * Builds the friend-list rows of a linked timeline screen. Each row gets an icon, a name label, an
 * optional mutual friend count label and a clickable background. Positions are computed in
 * AddSetting callbacks from a static running offset below the SNS header. The background is added
 * after the row's other items, and its callback is the only one that lowers the offset. Reset,
 * called by the scene before each load, makes rows start directly under the header again.
 */
using UnityEngine;
using LANNEZO.Core;

public class StorySnsTimelineLinkBuildHelper
{
    private const float SpaceHeight = 0f;

    /// <summary>
    /// Row height in layout units, matching the background's Height of 77.
    /// </summary>
    private static float BlockBackgroundHeight = 77f;

    /// <summary>
    /// Bottom edge of the rows laid out so far. For example, with header bottom H, after two rows
    /// this gives H - 154.
    /// </summary>
    public static float BottomPositionY
    {
        get
        {
            return StorySnsHeaderBuildHelper.BottomPositionY + _BottomPositionY;
        }
    }

    /// <summary>
    /// Accumulated offset below the header. It is static, so it is shared by all instances and only
    /// restored by Reset.
    /// </summary>
    private static float _BottomPositionY = 0f;

    public System.Collections.Generic.IList<IVFGameObjectBuilder> CreateBuilderList(System.Collections.Generic.IList<StorySnsTimelineLinkDto> dtoList)
    {
        System.Collections.Generic.IList<IVFGameObjectBuilder> result = new System.Collections.Generic.List<IVFGameObjectBuilder>();

        foreach (var dto in dtoList)
        {
            result.Add(CreateIconBuilder(dto.Icon));
            result.Add(CreateNameLabelBuilder(dto.Name));

            // Rows with a count of zero or less get no count label.
            if (dto.MutualFriendCount > 0)
            {
                result.Add(CreateMutualFriendCountLabelBuilder(dto.MutualFriendCount.ToString()));
            }

            result.Add(CreateBlockBackgroundBuilder(dto.TimelineId));
        }

        return result;
    }

    public static void Reset()
    {
        _BottomPositionY = 0f;
    }

    private IVFGameObjectBuilder CreateIconBuilder(IVFTexture icon)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FriendIcon,
            Texture = icon,
            Height = 75,
            Width = 75
        };

        builder.AddSetting += delegate
        {
            // Centers the 75-unit icon within the 77-unit row: with offset B, y = B - 38.5.
            var y = BottomPositionY - BlockBackgroundHeight / 2;
            builder.LocalPosition = new VFPosition(-199f, y, 0f);
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateNameLabelBuilder(string name)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.FriendNameLabel,
            Message = new VFMessage(StringUtil.ReplaceUserName(name)),
            Font = ResourceFont.MainFont,
            FontSize = 18,
            FontColor = Color.black,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeFreely,
        };

        builder.AddSetting += delegate
        {
            // Places the label one font size (18) below the row top. Its x is -147 plus half the
            // scaled width; for example, width 100 at scale 1 gives -97.
            var y = BottomPositionY - builder.FontSize;
            builder.LocalPosition = new VFPosition(-147f + builder.Width * builder.LocalScale.x / 2, y, 0);
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateNameButtonBuilder(StorySnsSceneDto dto, int width)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.FriendNameButton,
            Width = width,
            Height = 30,
        };

        builder.OnClick += delegate
        {
            StorySnsMoveHelper.ToLink(dto);
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateMutualFriendCountLabelBuilder(string count)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.FriendMutualCountLabel,
            Message = new VFMessage(string.Format(Message.StorySnsFriendCount.Message, count)),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            FontColor = Color.gray,
            Alignment = NGUIText.Alignment.Left,
            Overflow = UILabel.Overflow.ResizeFreely,
        };

        builder.AddSetting += delegate
        {
            // Places the count label 45 units below the row top, beneath the name label.
            var y = BottomPositionY - 45;
            builder.LocalPosition = new VFPosition(-147f + builder.Width * builder.LocalScale.x / 2, y, 0);
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateBlockBackgroundBuilder(int? timelineId)
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.FriendBackground,
            Sprite = StorySnsAtlas.FrinendListBase,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = (int)ScreenUtil.DisplayWidth,
            Height = 77,
        };

        // The click target starts empty and is filled in AddSetting only when a timeline id
        // exists. Otherwise the click passes it on with the default type and no ids.
        var dto = new StorySnsSceneDto();

        builder.AddSetting += delegate
        {
            var y = BottomPositionY - BlockBackgroundHeight / 2;
            builder.LocalPosition = new VFPosition(0, y, 0);
            // Moves the running offset down one row for the next row, for example from -77 to
            // -154.
            _BottomPositionY = _BottomPositionY - BlockBackgroundHeight;

            if (timelineId != null)
            {
                dto.HeaderTitle = Message.StorySnsHeaderTimeline;
                dto.Type = StorySnsType.Timeline;
                dto.TimelineId = timelineId;
            }
        };

        builder.OnClick += delegate
        {
            StorySnsMoveHelper.ToLink(dto);
        };

        return builder;
    }

    /// <summary>
    /// Names for the row parts, used as NameAndDepth.
    /// </summary>
    private enum Depth
    {
        FriendIcon,
        FriendBackground,
        FriendNameButton,
        FriendNameLabel,
        FriendMutualCountLabel,
    }
}
