/*
 * Builds the judge vote screen, which has three tabs: voting, early-vote bonuses and ranking
 * bonuses. The whole screen is driven by the session's int VoteTabType. Every tab image compares
 * it to pick its scale and position, and the SetTabDepth fields give the selected tab the top
 * depth. Each content panel destroys itself once VoteTabType no longer names its tab. Clicking a
 * hidden tab's button sets VoteTabType, recomputes depths, re-runs JudgeVoteDao and builds that
 * tab's panel inside the DAO callback, so the panel reads the freshly stored Dto. Init forces the
 * vote tab and builds its panel one frame later; that panel also reads Dto, so it expects the DAO
 * result to be stored by then.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using LANNEZO.Core;

public class JudgeVoteScene : AbstractVFScene
{

    /// <summary>
    /// Latest result from JudgeVoteDao. It is replaced on every tab click before the new tab panel
    /// is built. Builders read it when they run and click handlers read it when clicked, so a
    /// handler always sees the most recent fetch, not the data from the time its button was made.
    /// </summary>
    private JudgeVoteDto Dto;

    /// <summary>
    /// Each read creates a new DAO whose callback overwrites Dto, so this accessor does not cache
    /// one DAO instance.
    /// </summary>
    protected override IVFDao Dao
    {
        get { return new JudgeVoteDao(dto => Dto = dto); }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    /// <summary>
    /// Only the fixed layers are listed here: header, footer, the background with judge card info
    /// and all six tab images, and the foreground decoration bars. Tab content panels are not part
    /// of this list; they are created later by CreateTab or by a tab click.
    /// </summary>
    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            return new List<IVFPanelBuilder>
            {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(
                    FooterBuildHelper.FooterType.NotStory,
                    FooterBuildHelper.AllButtonsEnableState
                ),

                CreateBackgroundPanelBuilder(),
                CreateTabAreaDecoratePanelBuilder()
            };
        }
    }
    /// <summary>
    /// Always starts on the vote tab, whatever VoteTabType held before. The content panel is
    /// deferred to a coroutine instead of being built here.
    /// </summary>
    public override void Init()
    {
        // This must be set before CreateTab runs. The vote panel's IsDestroy test and the tab
        // images' UpdateScale tests compare against this value, so any other value would hide the
        // vote tab or destroy the new panel.
        SessionManager.Judge.VoteTabType = (int)TabType.Vote;
        VFSceneManager.SceneController.StartCoroutine(CreateTab());
    }

    private IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
            Children =
            {
                CreateBackgroundBuilder(),

                CreateWhatsJudgeCardButtonBuilder(),
                CreateJudgeCardLabelBuilder(),

                CreateVoteTabOnBuilder(),
                CreateVoteTabOffBuilder(),
                CreateEarlyBonusTabOnBuilder(),
                CreateEarlyBonusTabOffBuilder(),
                CreateRankBonusTabOnBuilder(),
                CreateRankingBonusTabOffBuilder(),
            }
        };

        // Runs after the child builders are created. That order is fine because the tab Update
        // hooks read Tab1Depth..Tab3Depth only when they execute, not when they are built. The
        // switch uses whatever VoteTabType holds at this moment. A value outside 1–3 leaves all
        // three fields at their current values, which are 0 on the first build.
        SetTabDepth();

        return builder;
    }

    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = JudgeVoteTexture.Background,
        };
        return builder;
    }

    /// <summary>
    /// The help button opens web view 0 at Dto.JudgeCardGetInfoUrl. The URL is read at click time,
    /// so a refetch triggered by a tab click changes the target.
    /// </summary>
    private IVFGameObjectBuilder CreateWhatsJudgeCardButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = Depth.WhatsJudgeCard,
            Texture = JudgeVoteTexture.ExplainButton,
            Position = new VFPosition(197, 316),
            SE = ResourceSE.SE_01,
        };
        // Adds the shared pressed scale effect to the created game object; the rank and early
        // bonus detail buttons do not get it.
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () => new WebViewBuilder(0)
        {
            Url = Dto.JudgeCardGetInfoUrl
        }.Create();
        return builder;
    }

    /// <summary>
    /// Shows SessionManager.Judge.JudgeCardCount and keeps it current without rebuilding the label.
    /// UpdateText returns null while the cached count matches the session, which leaves the text
    /// unchanged. When the count differs, it stores the new count and returns it as the new
    /// message. Example: built with 5, a vote drops the count to 3; the next check returns "3" and
    /// caches 3, and later checks return null again.
    /// </summary>
    private IVFGameObjectBuilder CreateJudgeCardLabelBuilder()
    {
        var currentJudgeCount = SessionManager.Judge.JudgeCardCount;

        var builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.MyJudgeCardLabel,
            Message = StringUtil.AddBoldTags(new VFMessage(currentJudgeCount.ToString())),
            FontSize = 30,
            Height = 31,
            Width = 80,
            LocalPosition = new VFPosition(71, 211),
            Alignment = NGUIText.Alignment.Center,
            Overflow = UILabel.Overflow.ShrinkContent,
        };
        builder.UpdateText += () =>
        {
            if (currentJudgeCount != SessionManager.Judge.JudgeCardCount)
            {
                currentJudgeCount = SessionManager.Judge.JudgeCardCount;
                return new VFMessage(currentJudgeCount.ToString());
            }
            return null;
        };

        return builder;
    }

    /// <summary>
    /// Each tab is a pair: an "On" image with no click handler, shown when its tab is selected, and
    /// an "Off" button, shown otherwise. Both stay alive. UpdateScale returns Vector3.one to show
    /// one of them and Vector3.zero to hide it. The UITexture captured in AddSetting gets Tab1Depth
    /// on every Update, so a depth change from SetTabDepth reaches an already created sprite. The
    /// On and Off images of one tab share the same depth field.
    /// </summary>
    private IVFGameObjectBuilder CreateVoteTabOnBuilder()
    {
        UITexture tabSprite = null;

        var builder = new VFGameObjectBuilder
        {
            Name = Depth.VoteTabOn.ToString(),
            Texture = JudgeVoteTexture.VoteTabOn,
            LocalPosition = new VFPosition(-126, 133),
        };
        builder.UpdateScale += () =>
        {
            if (SessionManager.Judge.VoteTabType == (int)TabType.Vote)
            {
                return Vector3.one;
            }
            else
            {
                return Vector3.zero;
            }
        };
        // Update dereferences tabSprite, so it relies on AddSetting having run first to capture
        // the component.
        builder.AddSetting += (gameObject) => tabSprite = gameObject.GetComponent<UITexture>();
        builder.Update += () => tabSprite.depth = Tab1Depth;
        return builder;
    }

    /// <summary>
    /// Starts at scale zero because Init always selects the vote tab, so this button is hidden on
    /// entry until UpdateScale shows it.
    /// </summary>
    private IVFGameObjectBuilder CreateVoteTabOffBuilder()
    {
        UITexture tabSprite = null;

        var builder = new VFButtonBuilder
        {
            Name = Depth.VoteTabOff.ToString(),
            Texture = JudgeVoteTexture.VoteTabOff,
            LocalPosition = new VFPosition(-159, 125),
            SE = ResourceSE.SE_01,
            LocalScale = new Vector3(0, 0),
        };

        builder.UpdateScale += () =>
        {
            if (SessionManager.Judge.VoteTabType == (int)TabType.Vote)
            {
                return Vector3.zero;
            }
            else
            {
                return Vector3.one;
            }
        };

        // The order matters. Setting VoteTabType first makes the current content panel's IsDestroy
        // true and swaps the tab images. SetTabDepth then raises this tab to depth 103. The new
        // panel is built only in the DAO callback, after Dto is replaced, so it never reads data
        // from the previous fetch.
        builder.OnClick += () =>
        {
            SessionManager.Judge.VoteTabType = (int)TabType.Vote;

            SetTabDepth();

            new JudgeVoteDao(dto =>
            {
                Dto = dto;
                CreateVoteTabPanelBuilder().Create();
            }).Execute();
        };
        builder.AddSetting += (gameObject) => tabSprite = gameObject.GetComponent<UITexture>();
        builder.Update += () => tabSprite.depth = Tab1Depth;

        return builder;
    }


    /// <summary>
    /// Created at scale zero to match the vote tab being selected on entry; UpdateScale shows it
    /// when EarlyBonus is selected.
    /// </summary>
    private IVFGameObjectBuilder CreateEarlyBonusTabOnBuilder()
    {
        UITexture tabSprite = null;

        var builder = new VFGameObjectBuilder
        {
            Name = Depth.EarlyBonusTabOn.ToString(),
            Texture = JudgeVoteTexture.EarlyBonusTabOn,
            LocalPosition = new VFPosition(0, 133),
            LocalScale = new Vector3(0, 0),
        };

        builder.UpdateScale += () =>
        {
            if (SessionManager.Judge.VoteTabType == (int)TabType.EarlyBonus)
            {
                return Vector3.one;
            }
            else
            {
                return Vector3.zero;
            }
        };
        builder.AddSetting += (gameObject) => tabSprite = gameObject.GetComponent<UITexture>();
        builder.Update += () => tabSprite.depth = Tab2Depth;
        return builder;
    }


    /// <summary>
    /// Besides showing and hiding like the other Off buttons, this one moves. It sits at (34,125)
    /// normally and at (-32,125) while the ranking tab is selected, a shift of 66 units left.
    /// UpdatePosition re-evaluates this each time it runs, so the button moves back as soon as
    /// another tab is chosen.
    /// </summary>
    private IVFGameObjectBuilder CreateEarlyBonusTabOffBuilder()
    {
        UITexture tabSprite = null;
        var basePosition = new VFPosition(34, 125);
        var rankPosition = new VFPosition(-32, 125);

        var builder = new VFButtonBuilder
        {
            Name = Depth.EarlyBonusTabOff.ToString(),
            Texture = JudgeVoteTexture.EarlyBonusTabOff,
            LocalPosition = basePosition,
            SE = ResourceSE.SE_01,
        };

        builder.UpdateScale += () =>
        {
            if (SessionManager.Judge.VoteTabType == (int)TabType.EarlyBonus)
            {
                return Vector3.zero;
            }
            else
            {
                return Vector3.one;
            }
        };

        builder.UpdatePosition += () =>
        {
            if (SessionManager.Judge.VoteTabType == (int)TabType.RankBonus)
            {
                return rankPosition;
            }
            else
            {
                return basePosition;
            }
        };

        // Follows the same sequence as the vote tab click: set the tab type, raise the depth,
        // refetch, then build the early bonus panel from the new Dto.
        builder.OnClick += () =>
        {
            SessionManager.Judge.VoteTabType = (int)TabType.EarlyBonus;

            SetTabDepth();
            new JudgeVoteDao(dto =>
            {
                Dto = dto;
                CreateEarlyBonusTabPanelBuilder().Create();
            }).Execute();
        };
        builder.AddSetting += (gameObject) => tabSprite = gameObject.GetComponent<UITexture>();
        builder.Update += () => tabSprite.depth = Tab2Depth;

        return builder;
    }

    /// <summary>
    /// The ranking tab's selected image starts hidden at scale zero and is shown only while
    /// VoteTabType is RankBonus. It takes its depth from Tab3Depth.
    /// </summary>
    private IVFGameObjectBuilder CreateRankBonusTabOnBuilder()
    {
        UITexture tabSprite = null;
        var builder = new VFGameObjectBuilder
        {
            Name = Depth.RankBonusTabOn.ToString(),
            Texture = JudgeVoteTexture.RankBonusTabOn,
            LocalPosition = new VFPosition(125, 133),
            LocalScale = new Vector3(0, 0),
        };

        builder.UpdateScale += () =>
        {
            if (SessionManager.Judge.VoteTabType == (int)TabType.RankBonus)
            {
                return Vector3.one;
            }
            else
            {
                return Vector3.zero;
            }
        };
        builder.AddSetting += (gameObject) => tabSprite = gameObject.GetComponent<UITexture>();
        builder.Update += () => tabSprite.depth = Tab3Depth;
        return builder;
    }

    private IVFGameObjectBuilder CreateRankingBonusTabOffBuilder()
    {
        UITexture tabSprite = null;

        var builder = new VFButtonBuilder
        {
            Name = Depth.RankBonusTabOff.ToString(),
            Texture = JudgeVoteTexture.RankBonusTabOff,
            LocalPosition = new VFPosition(161, 125),
            SE = ResourceSE.SE_01,
        };
        builder.UpdateScale += () =>
        {
            if (SessionManager.Judge.VoteTabType == (int)TabType.RankBonus)
            {
                return Vector3.zero;
            }
            else
            {
                return Vector3.one;
            }
        };

        // Follows the same sequence as the other tab clicks, ending with the ranking bonus panel
        // built from the refetched Dto.
        builder.OnClick += () =>
        {
            SessionManager.Judge.VoteTabType = (int)TabType.RankBonus;

            SetTabDepth();

            new JudgeVoteDao(dto => {
                Dto = dto;
                CreateRankBonusTabPanelBuilder().Create();
            }).Execute();
        };
        builder.AddSetting += (gameObject) => tabSprite = gameObject.GetComponent<UITexture>();
        builder.Update += () => tabSprite.depth = Tab3Depth;

        return builder;
    }

    /// <summary>
    /// Draws one star per unit of rarityCount. For example, 3 gives "★★★". Zero or a negative count
    /// skips the loop and leaves an empty label. The label is right aligned in a width of 100 and
    /// clamps any overflow. The early bonus rows and the ranking bonus rows both use this method.
    /// </summary>
    private VFLabelBuilder CreateOtokoFileRarityLabelBuilder(int rarityCount)
    {
        var rarity = new StringBuilder();
        for (int i = 0; i < rarityCount; i++)
        {
            rarity.Append("★");
        }

        var builder = new VFLabelBuilder
        {
            NameAndDepth = EarlyBonusDepth.Rarity,
            Message = new VFMessage(rarity.ToString()),
            FontSize = 16,
            Height = 20,
            Width = 100,
            FontColor = "#d4870a".HexToColor(),
            LocalPosition = new VFPosition(-1, -60),
            Alignment = NGUIText.Alignment.Right,
            Overflow = UILabel.Overflow.ClampContent
        };

        return builder;
    }

    /// <summary>
    /// Builds the fever badge: the HappyHour1 image with the blinking HappyHour2 image as its
    /// child. Neither has a collider, so taps pass through. It is added only to the vote
    /// background, and only while IsHappyHour is true.
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverIconBadgeOffBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverOff,
            LocalPosition = new VFPosition(154, 168),
            Texture = JudgeMypageTexture.HappyHour1,
            HasBoxCollider = false,
            Children =
            {
                CreateFeverIconBadgeOnBuilder()
            }
        };
        return builder;

    }
    private static IVFGameObjectBuilder CreateFeverIconBadgeOnBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverOn,
            Texture = JudgeMypageTexture.HappyHour2,
            HasBoxCollider = false,
        };
        // The TweenAlpha fades the child from fully opaque to transparent over 0.8 seconds.
        // PingPong then runs it back the other way, so the overlay keeps blinking over the base
        // image.
        builder.AddSetting += (gameObject) =>
        {
            var tweenAlpha = gameObject.AddComponent<TweenAlpha>();
            tweenAlpha.duration = 0.8F;
            tweenAlpha.from = 1F;
            tweenAlpha.to = 0F;
            tweenAlpha.style = UITweener.Style.PingPong;
        };
        return builder;
    }

    /// <summary>
    /// Puts two identical decoration bars on the foreground panel, one at y 110 and one at y -325.
    /// They share the same name and depth entry.
    /// </summary>
    private IVFPanelBuilder CreateTabAreaDecoratePanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Foreground,
            Children =
            {
                CreateTabAreaDecorateBarBuilder(new VFPosition(0, 110)),
                CreateTabAreaDecorateBarBuilder(new VFPosition(0, -325)),
            }
        };

        return builder;
    }

    private IVFGameObjectBuilder CreateTabAreaDecorateBarBuilder(VFPosition position)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.TabAreaDecorateBar,
            Texture = JudgeVoteTexture.TabAreaDecorateBar,
            LocalPosition = position
        };

        return builder;
    }

    /// <summary>
    /// Names and depths for the fixed scene objects. The tab builders set only Name from these
    /// entries. Their actual drawing depth comes from the Tab*Depth fields, not from this enum's
    /// order.
    /// </summary>
    enum Depth
    {
        Background,
        WhatsJudgeCard,
        MyJudgeCardLabel,

        RankBonusTabOff,
        EarlyBonusTabOff,
        VoteTabOff,

        RankBonusTabOn,
        EarlyBonusTabOn,
        VoteTabOn,

        HappyHourBalloon,
        FeverOff,
        FeverOn,

        TabAreaDecorateBar,
    }

    /// <summary>
    /// These values are stored as plain ints in SessionManager.Judge.VoteTabType. SetTabDepth,
    /// UpdateScale and the IsDestroy checks recognize only 1, 2 and 3.
    /// </summary>
    enum TabType
    {
        Vote = 1,
        EarlyBonus = 2,
        RankBonus = 3
    }

    /// <summary>
    /// Depth of each tab's On and Off sprites. SetTabDepth always gives the selected tab 103 and
    /// the other two 101 and 102.
    /// </summary>
    private int Tab1Depth;
    private int Tab2Depth;
    private int Tab3Depth;

    /// <summary>
    /// Example: with EarlyBonus selected, tab 2 gets 103 and draws on top, tab 3 gets 102 and tab 1
    /// gets 101. The switch has no default branch, so any other tab value leaves the three fields
    /// unchanged.
    /// </summary>
    private void SetTabDepth()
    {
        switch (SessionManager.Judge.VoteTabType)
        {
            case (int)TabType.Vote:
                Tab1Depth = 103;
                Tab2Depth = 102;
                Tab3Depth = 101;
                break;
            case (int)TabType.EarlyBonus:
                Tab1Depth = 101;
                Tab2Depth = 103;
                Tab3Depth = 102;
                break;
            case (int)TabType.RankBonus:
                Tab1Depth = 101;
                Tab2Depth = 102;
                Tab3Depth = 103;
                break;
        }
    }

    /// <summary>
    /// The yield delays building the vote panel by one frame after Init, so the panel is not
    /// created inside Init itself.
    /// </summary>
    IEnumerator CreateTab()
    {
        yield return 0;
        CreateVoteTabPanelBuilder().Create();
    }

    /// <summary>
    /// Names and depths for the children of the early bonus scroll content. VoteCountLabel and
    /// ApproachComment are each shared by several labels.
    /// </summary>
    enum EarlyBonusDepth
    {
        Background,
        VoteLimitCountLabel,
        VoteCountLabel,
        VoteLimitDateLabel,
        ApproachIcon,
        ApproachComment,
        Rarity,
        BonusDetailButton
    }

    /// <summary>
    /// Shared by the early bonus and ranking scroll views as their destroy condition. In this class
    /// it is set to true only by the coin shop action in the shortage popup, and it is never reset.
    /// </summary>
    bool IsDestroy;
    /// <summary>
    /// The early bonus content panel lives only while VoteTabType is EarlyBonus. Clicking another
    /// tab removes it.
    /// </summary>
    private IVFPanelBuilder CreateEarlyBonusTabPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Control,
            Children =
            {
                CreateEarlyBonusScrollViewBuilder(),
            },
        };

        builder.IsDestroy += () => SessionManager.Judge.VoteTabType != (int)TabType.EarlyBonus;

        return builder;
    }

    private IVFGameObjectBuilder CreateEarlyBonusScrollViewBuilder()
    {
        // The constructor callback calls ResetPosition on the created UIScrollView, so the content
        // starts at its scroll origin. The view area is 450×435; the ranking view uses 450×433,
        // one unit lower.
        var builder = new VFScrollViewBuilder(gameobject => gameobject.GetComponent<UIScrollView>().ResetPosition())
        {
            NameAndDepth = PanelDepth.ScrollView,
            Width = 450,
            Height = 435,
            Position = new VFPosition(0, -109),
            DragEffect = UIScrollView.DragEffect.Momentum,
            Children =
            {
                CreateEarlyBonusBackgroundBuilder()
            }
        };
        builder.IsDestroy += () => IsDestroy;
        return builder;

    }

    /// <summary>
    /// Reads Dto when it runs. VoteCountList and EarlyBonusDtoList must each hold at least four
    /// entries, or the indexing throws. EarlyBonusLimitDate goes through DateTime.Parse, which uses
    /// the current culture and throws on text it cannot parse. The result is reformatted as "M/d
    /// H:mm": month and day without leading zeros, a 24-hour hour and two-digit minutes.
    /// </summary>
    private IVFGameObjectBuilder CreateEarlyBonusBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = EarlyBonusDepth.Background,
            Texture = JudgeVoteTexture.EarlyBonusBackground,
            LocalPosition = new VFPosition(0, 0),
            Children =
            {
                CreateEarlyBonusNeedVoteCountLabelBuilder(Dto.EarlyBonusNeedVoteCount),

                CreateEarlyBonusVoteCountLabelBuilder(new VFPosition(-55, 458), Dto.VoteCountList[0]),
                CreateEarlyBonusVoteCountLabelBuilder(new VFPosition(123, 458), Dto.VoteCountList[1]),
                CreateEarlyBonusVoteCountLabelBuilder(new VFPosition(-55, 409), Dto.VoteCountList[2]),
                CreateEarlyBonusVoteCountLabelBuilder(new VFPosition(123, 409), Dto.VoteCountList[3]),

                CreateEarlyBonusVoteLimitLabelBuilder(DateTime.Parse(Dto.EarlyBonusLimitDate).ToString("M/d H:mm")),

                CreateEarlyBonusApproachBuilder(new VFPosition(-123, 135), Dto.EarlyBonusDtoList[0]),
                CreateEarlyBonusApproachBuilder(new VFPosition(-123, -53), Dto.EarlyBonusDtoList[1]),
                CreateEarlyBonusApproachBuilder(new VFPosition(-123, -241), Dto.EarlyBonusDtoList[2]),
                CreateEarlyBonusApproachBuilder(new VFPosition(-123, -429), Dto.EarlyBonusDtoList[3]),

                CreateEarlyBonusApproachDetailButtonBuilder(),
            }
        };
        return builder;
    }
    /// <summary>
    /// Shows the vote count needed for the early bonus, in bold, centered and in the site's main
    /// color.
    /// </summary>
    private IVFGameObjectBuilder CreateEarlyBonusNeedVoteCountLabelBuilder(int needVoteCount)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = EarlyBonusDepth.VoteLimitCountLabel,
            LocalPosition = new VFPosition(78, 584),
            Message = StringUtil.AddBoldTags(new VFMessage(needVoteCount.ToString())),
            FontSize = 28,
            Width = 80,
            Height = 40,
            Alignment = NGUIText.Alignment.Center,
            FontColor = SiteSettings.SiteColorMain
        };
        return builder;
    }

    /// <summary>
    /// Each of the four vote counts is right aligned in a 70-wide box, which lines the numbers up
    /// at their placed positions.
    /// </summary>
    private IVFGameObjectBuilder CreateEarlyBonusVoteCountLabelBuilder(VFPosition position, int count)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = EarlyBonusDepth.VoteCountLabel,
            LocalPosition = position,
            Message = new VFMessage(count.ToString()),
            FontSize = 21,
            Width = 70,
            Height = 30,
            MaxLine = 4,
            Alignment = NGUIText.Alignment.Right,
            FontColor = "#000000".HexToColor()
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateEarlyBonusVoteLimitLabelBuilder(string dateText)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = EarlyBonusDepth.VoteLimitDateLabel,
            LocalPosition = new VFPosition(217, 341),
            Message = new VFMessage(dateText),
            FontSize = 25,
            Width = 410,
            Height = 77,
            FontColor = "#fff178".HexToColor(),
            Alignment = NGUIText.Alignment.Left,
        };
        return builder;
    }

    /// <summary>
    /// Builds one bonus row: a 105×105 icon taken from the DTO, with three children positioned
    /// relative to it. They are the get-condition text, the file comment and the rarity stars. It
    /// has no collider, so taps reach the scroll view underneath.
    /// </summary>
    private IVFGameObjectBuilder CreateEarlyBonusApproachBuilder(VFPosition position, JudgeVoteEarlyBonusDto dto)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = EarlyBonusDepth.ApproachIcon,
            Texture = dto.EarlyBonusIcon,
            LocalPosition = position,
            Width = 105,
            Height = 105,
            HasBoxCollider = false,

            Children =
            {
                CreateEarlyBonusApproachGetConditionLabelBuilder(dto.GetConditionComment),
                CreateEarlyBonusApproachFileCommentLabelBuilder(dto.BonusFileComment),
                CreateOtokoFileRarityLabelBuilder(dto.Rarity)
            }
        };
        return builder;
    }
    /// <summary>
    /// The get-condition text is capped at three lines. The file comment label below it has no line
    /// cap.
    /// </summary>
    private IVFGameObjectBuilder CreateEarlyBonusApproachGetConditionLabelBuilder(string comment)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = EarlyBonusDepth.ApproachComment,
            LocalPosition = new VFPosition(206, 14),
            Message = new VFMessage(comment),
            FontSize = 14,
            Width = 302,
            Height = 77,
            MaxLine = 3,
            Alignment = NGUIText.Alignment.Left
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateEarlyBonusApproachFileCommentLabelBuilder(string comment)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = EarlyBonusDepth.ApproachComment,
            LocalPosition = new VFPosition(206, -39),
            Message = new VFMessage(comment),
            FontSize = 14,
            Width = 302,
            Height = 77,
            Alignment = NGUIText.Alignment.Left
        };
        return builder;
    }

    /// <summary>
    /// Opens web view 1 at EarlyBonusDetailUrl, read from Dto at click time. The ranking detail
    /// button uses the same view number with its own URL.
    /// </summary>
    private IVFGameObjectBuilder CreateEarlyBonusApproachDetailButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = EarlyBonusDepth.BonusDetailButton,
            Texture = JudgeVoteTexture.CheckDetailBonusButton,
            LocalPosition = new VFPosition(0, -560),
        };
        builder.OnClick += () => new WebViewBuilder(1)
        {
            Url = Dto.EarlyBonusDetailUrl
        }.Create();

        return builder;
    }

    /// <summary>
    /// The ranking content panel lives only while VoteTabType is RankBonus.
    /// </summary>
    private IVFPanelBuilder CreateRankBonusTabPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Control,
            Children =
            {
                CreateRankBonusScrollViewBuilder(),
            },
        };
        builder.IsDestroy += () => SessionManager.Judge.VoteTabType != (int)TabType.RankBonus;

        return builder;
    }

    private IVFGameObjectBuilder CreateRankBonusScrollViewBuilder()
    {
        var builder = new VFScrollViewBuilder(gameobject => gameobject.GetComponent<UIScrollView>().ResetPosition())
        {
            NameAndDepth = PanelDepth.ScrollView,
            Width = 450,
            Height = 433,
            Position = new VFPosition(0, -108),
            DragEffect = UIScrollView.DragEffect.Momentum,
            Children =
            {
                CreateRankBonusBackgroundBuilder()
            }
        };
        builder.IsDestroy += () => IsDestroy;

        return builder;
    }

    enum RankBonusDepth
    {
        Background,
        ApproachIconBase,
        VoteCountLabel,
        VoteLimitLabel,
        ApproachIcon,
        ApproachComment,
        GetConditionLabel,
        Rarity,
        BonusFileLabel,
        BonusDetailButton
    }
    /// <summary>
    /// Each RankBonusDtoList entry from 0 to 3 is used twice: once for a vote-count badge near the
    /// top and once for a bonus row further down. The list therefore needs at least four entries.
    /// The two deadline labels parse their dates from SessionManager.Judge, not from Dto, using the
    /// same DateTime.Parse and "M/d H:mm" format as the early bonus tab.
    /// </summary>
    private IVFGameObjectBuilder CreateRankBonusBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder()
        {
            NameAndDepth = RankBonusDepth.Background,
            Texture = JudgeVoteTexture.RankBonusBackground,
            LocalPosition = new VFPosition(0, 0),
            Children =
            {
                CreateRankBonusVoteCountLabelBaseBuilder(new VFPosition(-56, 550), Dto.RankBonusDtoList[0]),
                CreateRankBonusVoteCountLabelBaseBuilder(new VFPosition(127, 550), Dto.RankBonusDtoList[1]),
                CreateRankBonusVoteCountLabelBaseBuilder(new VFPosition(-56, 462), Dto.RankBonusDtoList[2]),
                CreateRankBonusVoteCountLabelBaseBuilder(new VFPosition(127, 462), Dto.RankBonusDtoList[3]),

                CreateRankingLastUpdateDateLabelBuilder(),

                CreateRankBonusVoteLimitLabelBuilder(new VFPosition(158, 363), DateTime.Parse(SessionManager.Judge.VoteEndDate).ToString("M/d H:mm")),
                CreateRankBonusVoteLimitLabelBuilder(new VFPosition(158, 332), DateTime.Parse(SessionManager.Judge.VoteRankingBonusGiveDate).ToString("M/d H:mm")),

                CreateRankBonusLineupImageBuilder(),
                CreateRankBonusApproachBuilder(new VFPosition(-122, -11), Dto.RankBonusDtoList[0]),
                CreateRankBonusApproachBuilder(new VFPosition(-122, -198), Dto.RankBonusDtoList[1]),
                CreateRankBonusApproachBuilder(new VFPosition(-122, -388), Dto.RankBonusDtoList[2]),
                CreateRankBonusApproachBuilder(new VFPosition(-122, -575), Dto.RankBonusDtoList[3]),

                CreateRankBonusApproachDetailButtonBuilder()
            }
        };
        return builder;
    }

    /// <summary>
    /// The badge texture name is built from the DTO's key. For example, a key of "k" loads
    /// object_judge_vote_rank_approach_base_k.png. The vote count is drawn as a child on top of the
    /// badge.
    /// </summary>
    private IVFGameObjectBuilder CreateRankBonusVoteCountLabelBaseBuilder(VFPosition position, JudgeVoteRankBonusDto dto)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = RankBonusDepth.ApproachIconBase,
            Texture = new DlTexture("object_judge_vote_rank_approach_base_" + dto.ApproachKeyName + ".png"),
            LocalPosition = position,
            HasBoxCollider = false,
            Children =
            {
                CreateRankBonusVoteCountLabelBuilder(dto.VoteCount)
            }
        };
        return builder;
    }
    /// <summary>
    /// The count is placed at (-19,-17) relative to the badge and right aligned in a width of 100.
    /// </summary>
    private IVFGameObjectBuilder CreateRankBonusVoteCountLabelBuilder(int count)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = RankBonusDepth.VoteCountLabel,
            LocalPosition = new VFPosition(-19, -17),
            Message = new VFMessage(count.ToString()),
            FontSize = 21,
            Width = 100,
            Height = 77,
            Alignment = NGUIText.Alignment.Right
        };
        return builder;
    }

    /// <summary>
    /// Unlike the other date labels, this one calls ToString on the session value directly, without
    /// parsing or a format string.
    /// </summary>
    private IVFGameObjectBuilder CreateRankingLastUpdateDateLabelBuilder()
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = RankBonusDepth.VoteLimitLabel,
            LocalPosition = new VFPosition(30, 411),
            Message = new VFMessage(SessionManager.Judge.VoteRankingLastUpdateDate.ToString()),
            FontSize = 12,
            Width = 300,
            Height = 77,
            Alignment = NGUIText.Alignment.Right,
            FontColor = "#000000".HexToColor()
        };
        return builder;
    }
    /// <summary>
    /// Called twice: once for the vote end date and once for the bonus give date. The two are
    /// stacked 31 units apart in white text.
    /// </summary>
    private IVFGameObjectBuilder CreateRankBonusVoteLimitLabelBuilder(VFPosition position, string dateText)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = RankBonusDepth.VoteLimitLabel,
            LocalPosition = position,
            Message = new VFMessage(dateText),
            FontSize = 24,
            Width = 300,
            Height = 77,
            Alignment = NGUIText.Alignment.Left,
            FontColor = "#ffffff".HexToColor()
        };
        return builder;
    }
    /// <summary>
    /// This matches the early bonus row except that it uses RankBonusIcon and gives its two text
    /// labels separate depth names.
    /// </summary>
    private IVFGameObjectBuilder CreateRankBonusApproachBuilder(VFPosition position, JudgeVoteRankBonusDto dto)
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = RankBonusDepth.ApproachIcon,
            Texture = dto.RankBonusIcon,
            LocalPosition = position,
            Width = 105,
            Height = 105,
            HasBoxCollider = false,

            Children =
            {
                CreateRankBonusApproachGetConditionLabelBuilder(dto.GetConditionComment),
                CreateRankBonusApproachFileCommentLabelBuilder(dto.BonusFileComment),
                CreateOtokoFileRarityLabelBuilder(dto.Rarity)
            }
        };

        return builder;
    }
    private IVFGameObjectBuilder CreateRankBonusApproachGetConditionLabelBuilder(string comment)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = RankBonusDepth.GetConditionLabel,
            LocalPosition = new VFPosition(206, 14),
            Message = new VFMessage(comment),
            FontSize = 14,
            Width = 302,
            Height = 77,
            MaxLine = 3,
            Alignment = NGUIText.Alignment.Left
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateRankBonusApproachFileCommentLabelBuilder(string comment)
    {
        var builder = new VFLabelBuilder
        {
            NameAndDepth = RankBonusDepth.BonusFileLabel,
            LocalPosition = new VFPosition(206, -38),
            Message = new VFMessage(comment),
            FontSize = 14,
            Width = 302,
            Height = 77,
            Alignment = NGUIText.Alignment.Left
        };
        return builder;
    }

    /// <summary>
    /// Placed at y -701, below the fourth ranking row at y -575.
    /// </summary>
    private IVFGameObjectBuilder CreateRankBonusApproachDetailButtonBuilder()
    {
        var builder = new VFButtonBuilder
        {
            NameAndDepth = RankBonusDepth.BonusDetailButton,
            Texture = JudgeVoteTexture.CheckDetailBonusButton,
            LocalPosition = new VFPosition(0, -701),
        };
        builder.OnClick += () => new WebViewBuilder(1)
        {
            Url = Dto.RankBonusDetailUrl
        }.Create();

        return builder;
    }

    /// <summary>
    /// Uses VoteDepth.CharaLineup for its name and depth, even though it sits in the ranking panel.
    /// </summary>
    private IVFGameObjectBuilder CreateRankBonusLineupImageBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = VoteDepth.CharaLineup,
            Texture = JudgeVoteTexture.RankBonusCharaLineup,
            LocalPosition = new VFPosition(0, 195),
            HasBoxCollider = false
        };
        return builder;
    }
    /// <summary>
    /// Names and depths for the vote tab content, plus the ranking lineup image.
    /// </summary>
    enum VoteDepth
    {
        Background,
        ApproachButton,
        CharaLineup
    }

    /// <summary>
    /// The vote content panel lives only while VoteTabType is Vote. CreateTab and the vote tab
    /// click each build a new one.
    /// </summary>
    private IVFPanelBuilder CreateVoteTabPanelBuilder()
    {
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Control,

            Children =
            {
                CreateVoteBackgroundBuilder()
            },
        };

        builder.IsDestroy += () => SessionManager.Judge.VoteTabType != (int)TabType.Vote;

        return builder;
    }

    /// <summary>
    /// Lays out four approach buttons with indices 1 to 4 in a 2×2 grid, 218 units apart
    /// horizontally and 89 vertically. The fever badge is appended only if IsHappyHour is true when
    /// this runs, so the check is repeated each time the vote tab is rebuilt.
    /// </summary>
    private IVFGameObjectBuilder CreateVoteBackgroundBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = VoteDepth.Background,
            Texture = JudgeVoteTexture.VoteBackground,
            LocalPosition = new VFPosition(-2, -109),
            Children =
            {
                CreateApproachButtonBuilder(new VFPosition(-109, 39), JudgeVoteTexture.ApproachButtonA, 1),
                CreateApproachButtonBuilder(new VFPosition(109, 39), JudgeVoteTexture.ApproachButtonB, 2),
                CreateApproachButtonBuilder(new VFPosition(-109, -50), JudgeVoteTexture.ApproachButtonC, 3),
                CreateApproachButtonBuilder(new VFPosition(109, -50), JudgeVoteTexture.ApproachButtonD, 4),

                CreateCharaLineupImageBuilder(),

                CreateHappyHourGetRateLabelBuilder()
            }
        };
        if (SessionManager.Judge.IsHappyHour)
        {
            builder.Children.Add(CreateFeverIconBadgeOffBuilder());
        }
        return builder;
    }

    /// <summary>
    /// Copies the index into a local that the click handler captures, so each button passes its own
    /// number to the vote popup.
    /// </summary>
    private IVFGameObjectBuilder CreateApproachButtonBuilder(VFPosition position, IVFTexture texture, int index)
    {
        int ButtonIndex = index;
        var builder = new VFButtonBuilder
        {
            NameAndDepth = VoteDepth.ApproachButton,
            Texture = texture,
            LocalPosition = position,
            LocalScale = new Vector3(0.95f, 0.95f),
        };
        builder.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
        // When Dto.UseType is above zero, the button opens the vote popup with its index and the
        // current Dto. Otherwise it shows a shortage alert. The judge cards and coins needed per
        // vote are passed as the first and second format arguments of the second message. The
        // alert's button sets IsDestroy. It then either flags the shop base for destruction, when
        // ShopScene.IsAgeChoiceDone is false, or opens the coin shop.
        builder.OnClick += () =>
        {
            if (Dto.UseType > 0)
            {
                JudgeVotePopupBuildHelper.Create(ButtonIndex, Dto);
            }
            else
            {
                ShopPopupBuildHelper.CreateAlertPopup(
                        Message.ShortageCoinAndJudgeCard1,
                        new VFMessage(string.Format(Message.ShortageCoinAndJudgeCard2.Message, Dto.NeedJudgeCardPerVote, Dto.NeedCoinPerVote)),
                        ShopAtlas.PopupButtonGoCoinShop,
                        () =>
                        {
                            IsDestroy = true;
                            var coinShopBuilder = new ShopBuildHelper();
                            if (!ShopScene.IsAgeChoiceDone)
                            {
                                ShopBaseBuildHelper.IsBaseDestroy = true;
                            }
                            else
                            {
                                coinShopBuilder.CreateCoinShop();
                            }
                        }
                    );
            }
        };
        return builder;
    }
    private IVFGameObjectBuilder CreateCharaLineupImageBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = VoteDepth.CharaLineup,
            Texture = JudgeVoteTexture.VoteCharaLineup,
            LocalPosition = new VFPosition(0, -159),
            HasBoxCollider = false
        };
        return builder;
    }

    /// <summary>
    /// Always added to the vote background, whether or not happy hour is active. The texture name
    /// is built from HappyHourGetRate; for example, a rate of 2 loads
    /// object_judge_vote_vote_fever_2.png. It uses Depth.MyJudgeCardLabel as its name and depth.
    /// </summary>
    private IVFGameObjectBuilder CreateHappyHourGetRateLabelBuilder()
    {
        var builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.MyJudgeCardLabel,
            Texture = new DlTexture("object_judge_vote_vote_fever_" + SessionManager.Judge.HappyHourGetRate + ".png"),
            LocalPosition = new VFPosition(0, 152)
        };
        return builder;
    }

}
