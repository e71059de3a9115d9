/*
 * Builds a two-tab vote ranking screen out of builder objects. The scene's Dao loads a
 * VoteRankingDto and picks the border to show. The panel list adds a header, a footer and a
 * background panel holding the player's rank, vote count, my-file thumbnail and tab images. One
 * frame after Init, the ranking tab panel is built with a border pull-down and a scroll view of
 * user frames; choosing a border reloads the data and rebuilds only the scroll view under the
 * stored Parent panel. The bonus tab loads its own DTO and builds a panel of bonus frames, while
 * the integer SessionManager.VoteRanking.TabType decides which tab images show and which panel's
 * destroy predicate holds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.MiniJSON;
using LANNEZO.Core;
using UnityEngine;

public class VoteRankingScene : AbstractVFScene
{
    //==============================
    // ▽ 定数
    //==============================
    const int ItemHeight = 48;
    /// <summary>
    /// Width of the pull-down base and its dropped list; ItemHeight above is the vertical pitch
    /// used both to size that list and to place each item inside it.
    /// </summary>
    const int ItemWidth = 230;
    /// <summary>
    /// Width of each item button in the pull-down list, 21 units narrower than the list itself.
    /// </summary>
    const int HighLightWidth = 209;
    /// <summary>
    /// Height of one user frame; together with MarginHeight (7) it gives the 84-unit pitch used for
    /// every frame and border position in the ranking scroll view.
    /// </summary>
    const int UserFrameHeight = 77;
    /// <summary>
    /// Gap below each user frame; it is also used as a slice border on the frame and pull-down
    /// textures and as the amount each frame's collider grows downward.
    /// </summary>
    const int MarginHeight = 7;
    /// <summary>
    /// Used twice in the pull-down list height, in the offset of the border image in the scroll
    /// view and, divided by 9.5, as the 2-unit slice border of item highlights.
    /// </summary>
    const int BorderImageHeight = 19;
    const float BonusHeight = 88;
    const float BonusMargin = 14;
    /// <summary>
    /// Y of the first bonus frame in the bonus scroll view; each further frame sits 102 units
    /// lower, and the spacer objects are placed relative to it.
    /// </summary>
    const float BonusTopPos = 82;

    //==============================
    // ▽ 列挙型
    //==============================
    enum Depth
    {
        /// <summary>
        /// Values are passed as NameAndDepth for the background panel's children; members later in
        /// the list have larger underlying values.
        /// </summary>
        Background,
        WhatsRanking,
        WithinBonusRange,
        MyRankingLabel,
        MyVoteCountLabel,
        MyFile,
        RankingBonusTabOff,
        RankingTabOff,
        RankingBonusTabOn,
        RankingTabOn,
    }

    enum RankingDepth
    {
        /// <summary>
        /// Names and depths for children of the ranking tab panel, the pull-down and the scroll
        /// view; MyRank and UserVoteCountLabel are each shared by several builders.
        /// </summary>
        CalculatingImage,
        CalculatingLabel,
        UpdateDate,
        MaskButton,
        PullDownList,
        PullDownLine,
        PullDownHighLight,
        ItemLabel,
        PullDown,
        PullDownLabel,
        UserFrame,
        Border,
        RankImage,
        RankLabel,
        MyFile,
        UserNameLabel,
        UserGradeLabel,
        UserVoteCountLabel,
        MyRank,
    }

    enum RankingBonusDepth
    {
        /// <summary>
        /// Names and depths for the bonus tab; the bonus frames, the spacers and the scroll view
        /// frame all share Frame, and the rank, unit and 'within' labels share RankLabel.
        /// </summary>
        VoteOpenTermLabel,
        BonusGiveDateLabel,
        Frame,
        BorderCheckButton,
        Icon,
        RarityLabel,
        BodyLabel,
        RankLabel,
        Doubtyna
    }

    enum PullDownStatus
    {
        /// <summary>
        /// A tap moves Closed or Closing to Opening, and Opening or Opened to Closing; only the
        /// list's Update moves Opening to Opened and Closing to Closed, over 0.1 seconds.
        /// </summary>
        Closed,
        Opening,
        Opened,
        Closing,
    }

    enum TabType
    {
        /// <summary>
        /// Stored as an int in SessionManager.VoteRanking.TabType and compared by casting, so the
        /// explicit values 1 and 2 are what the session holds.
        /// </summary>
        VoteRanking = 1,
        RankingBonus = 2,
    }

    //==============================
    // ▽ 変数
    //==============================
    VoteRankingDto Dto = null;

    /// <summary>
    /// One my-file change raises both flags: the header thumbnail consumes IsMyFileChanged and the
    /// own-row thumbnail in the scroll view consumes IsScrollMyFileChanged, so a change made from
    /// either spot reaches both.
    /// </summary>
    bool IsMyFileChanged = false;
    bool IsScrollMyFileChanged = false;

    /// <summary>
    /// Border currently shown; read by the pull-down label, the item highlight and the scroll
    /// position choice, and reassigned by the loads, by item taps and by the panel builder's
    /// session lookup.
    /// </summary>
    VoteRankingBorderDto NowDisplayBorder;

    /// <summary>
    /// Shared pull-down state; as an enum field it starts at its first member, Closed.
    /// </summary>
    PullDownStatus Status;
    /// <summary>
    /// Read by the ranking scroll view's destroy predicate; an item tap sets it while the new
    /// ranking loads, and the load callback clears it before the replacement view is created.
    /// </summary>
    bool IsDestroy = false;

    /// <summary>
    /// Panel object of the most recently created tab panel, captured by its build callback; new
    /// ranking scroll views are attached to it after a border is chosen.
    /// </summary>
    GameObject Parent;

    protected override IVFDao Dao
    {
        get
        {
            // Each read returns a fresh DAO whose callback stores the DTO and chooses which border
            // to display.
            return new VoteRankingDao(dto => {
                Dto = dto;

                foreach (VoteRankingBorderDto border in dto.BorderList)
                {
                    // On a match the id is also written to the session, so
                    // CreateRankingTabPanelBuilder, which looks up the session BorderId, finds
                    // this same border.
                    if (border.BorderId == dto.DisplayBorderId)
                    {
                        SessionManager.VoteRanking.BorderId = dto.DisplayBorderId;
                        NowDisplayBorder = border;
                    }
                }

                // No border matched DisplayBorderId: fall back to the first list entry and leave
                // the session BorderId as it was.
                if (NowDisplayBorder == null)
                {
                    NowDisplayBorder = dto.BorderList[0];
                }
            });
        }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM01; }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Header, footer and background are the fixed panels; the ranking and bonus tab panels
            // are created later, outside this list.
            return new List<IVFPanelBuilder> {
                HeaderBuildHelper.CreateCommonHeaderPanel(),
                FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.NotStory, FooterBuildHelper.AllButtonsEnableState),
                CreateBackgroundPanelBuilder(),
            };
        }
    }

    //==============================
    // ▽ メソッド
    //==============================
    public override void Init()
    {
        // Runs CreateRankingTab as a coroutine on the scene controller, so the ranking panel is
        // built one frame after Init returns rather than during it.
        VFSceneManager.SceneController.StartCoroutine(CreateRankingTab());
    }

    //--------
    // ▽ 背景
    //--------
    IVFPanelBuilder CreateBackgroundPanelBuilder()
    {
        // Tab images for both states are always created; each one decides its own visibility
        // through UpdateScale, based on the session TabType.
        var panelBuilder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
            Children =
            {
                CreateBackgroundBuilder(),
                CreateWhatsVoteRankingButtonBuilder(),
                CreateRankingLabelBuilder(),
                CreateVoteCountLabelBuilder(),
                CreateMyFileBuilder(),
                CreateRankingTabOnBuilder(),
                CreateRankingTabOffBuilder(),
                CreateRankingBonusTabOnBuilder(),
                CreateRankingBonusTabOffBuilder(),
            },
        };

        // The balloon is added only when the DTO reports the player within bonus range; it is
        // decided once here and not re-checked after later reloads.
        if (Dto.IsWithinBonusRange) {
            panelBuilder.Children.Add(CreateWithinBonusRangeBuilder());
        }

        return panelBuilder;
    }

    IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder {
            NameAndDepth = Depth.Background,
            Texture = VoteRankingTexture.Background,
        };
    }

    IVFGameObjectBuilder CreateMyFileBuilder()
    {
        // Filled in by the build callback once the object exists; the Update handler does nothing
        // until then.
        UITexture texture = null;

        // 自分の作成したマイファイルのアナウンスサムネイル
        var Builder = new VFButtonBuilder(delegate(GameObject gameObject) 
        {
            texture = gameObject.GetComponent<UITexture>();
        });
        Builder.NameAndDepth = Depth.MyFile;
        Builder.Texture = Dto.MyFile;
        Builder.SE = ResourceSE.SE_01;
        // Without a set file the button starts at 90 square (70 plus 20); with one it starts at
        // 106 square.
        if (Dto.IsMyFileSet == false)
        {
            Builder.Width = 70 + 20;
            Builder.Height = 70 + 20;
        }
        else
        {
            Builder.Width = 106;
            Builder.Height = 106;
        }
        Builder.LocalPosition = new VFPosition(-130, 189, 0);

        // Opens the my-file popup; the chosen thumbnail name becomes a new DlTexture on the shared
        // DTO and raises both change flags.
        Builder.OnClick += () =>
            MyFilePopupBuildHelper.Create(thumbNailName =>
            {
                Dto.MyFile = new DlTexture(thumbNailName);
                IsMyFileChanged = true;
                IsScrollMyFileChanged = true;
            });

        // Returns null until a change is pending, then hands over the new texture once and clears
        // the flag, so each change is applied a single time.
        Builder.UpdateTexture += () =>
            {
                if (IsMyFileChanged == false)
                {
                    return null;
                }
                IsMyFileChanged = false;
                return Dto.MyFile;
            };

        // Once the UITexture is captured, resets the thumbnail to 106 square on any frame where
        // its height is something else.
        Builder.Update += delegate
        {
            if (texture == null)
            {
                return;
            }

            if (texture.height == 106)
            {
                return;
            }

            texture.height = 106;
            texture.width = 106;
        };

        return Builder;
    }

    IVFGameObjectBuilder CreateWhatsVoteRankingButtonBuilder()
    {
        // Shows the explanation popup on tap, with the shared press scale-up effect.
        var Builder = new VFButtonBuilder();
        Builder.NameAndDepth = Depth.WhatsRanking;
        Builder.Texture = VoteRankingTexture.WhatsVoteRanking;
        Builder.Position = new VFPosition(197, 316, 0);
        Builder.SE = ResourceSE.SE_01;
        Builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        Builder.OnClick += () =>
            WhatsVoteRankingBuildHelper.Create();

        return Builder;
    }

    IVFGameObjectBuilder CreateWithinBonusRangeBuilder()
    {
        // The bottom pivot makes Position (y 278 + 19 = 297) refer to the balloon's lower edge.
        return new VFGameObjectBuilder(delegate(GameObject target)
        {
            UIWidget widget = target.GetComponent<UIWidget>();
            widget.pivot = UIWidget.Pivot.Bottom;
        })
        {
            NameAndDepth = Depth.WithinBonusRange,
            Texture = VoteRankingTexture.WithinBonusRange,
            Animation = new EventRankingBalloonEffectAnimation(),
            Position = new VFPosition(43, 278 + 19, 0), // 19は調整の値
        };
    }

    IVFGameObjectBuilder CreateRankingLabelBuilder()
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = Depth.MyRankingLabel;
        // A rank of 0 shows the NoRank message instead of a number; ShrinkContent keeps larger
        // numbers inside the 110-wide label.
        Builder.Message = (Dto.Rank == 0 ? Message.NoRank : new VFMessage(Dto.Rank.ToString()));
        Builder.FontSize = 31;
        Builder.Height = 31;
        Builder.Width = 110;
        Builder.LocalPosition = new VFPosition(78, 213, 0);
        Builder.Alignment = NGUIText.Alignment.Center;
        Builder.Overflow = UILabel.Overflow.ShrinkContent;
        return Builder;
    }

    IVFGameObjectBuilder CreateVoteCountLabelBuilder()
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = Depth.MyVoteCountLabel;
        // The player's vote count as plain digits, shrunk to fit 80 units.
        Builder.Message = new VFMessage(Dto.VoteCount.ToString());
        Builder.FontSize = 20;
        Builder.Height = 20;
        Builder.Width = 80;
        Builder.LocalPosition = new VFPosition(159, 167, 0);
        Builder.FontColor = new Color(0.35f, 0.35f, 0.35f);
        Builder.Alignment = NGUIText.Alignment.Center;
        Builder.Overflow = UILabel.Overflow.ShrinkContent;
        return Builder;
    }

    IVFGameObjectBuilder CreateRankingTabOnBuilder()
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = Depth.RankingTabOn;
        Builder.Texture = VoteRankingTexture.RankingTabOn;
        Builder.Position = new VFPosition(-81, 91.5f, 0f);
        // Visible at scale one for every TabType except RankingBonus, so it is also the state
        // shown for any other stored value.
        Builder.UpdateScale += () =>
        {
            if (SessionManager.VoteRanking.TabType == (int) TabType.RankingBonus)
            {
                return Vector3.zero;
            }
            else
            {
                return Vector3.one;
            }
        };

        return Builder;
    }

    IVFGameObjectBuilder CreateRankingTabOffBuilder()
    {
        var Builder = new VFButtonBuilder();
        Builder.NameAndDepth = Depth.RankingTabOff;
        Builder.Texture = VoteRankingTexture.RankingTabOff;
        Builder.Position = new VFPosition(-125, 84, 0);
        Builder.SE = ResourceSE.SE_01;
        Builder.LocalScale = new Vector3(0, 0);
        // Starts at zero scale and is shown only while the bonus tab is active; tapping it returns
        // to the ranking tab.
        Builder.UpdateScale += () =>
        {

            if (SessionManager.VoteRanking.TabType == (int) TabType.RankingBonus)
            {
                return Vector3.one;
            }

            else
            {
                return Vector3.zero;
            }
            
        };

        // The tab type is switched before the request, so the bonus panel's destroy predicate
        // turns true at once; the session BorderId is cleared first and set again in the callback
        // when a border matches DisplayBorderId.
        Builder.OnClick += () =>
        {
            SessionManager.VoteRanking.BorderId = 0;
            SessionManager.VoteRanking.TabType = (int) TabType.VoteRanking;             
            new VoteRankingDao(
                dto =>
                {
                    Dto = dto;
                    foreach (VoteRankingBorderDto border in dto.BorderList)
                    {
                        if (border.BorderId == dto.DisplayBorderId)
                        {
                            SessionManager.VoteRanking.BorderId = dto.DisplayBorderId;
                            NowDisplayBorder = border;
                        }
                    }

                    // Builds a new ranking tab panel from the reloaded DTO;
                    // CreateRankingTabPanelBuilder picks NowDisplayBorder from the session
                    // BorderId set just above.
                    CreateRankingTabPanelBuilder().Create();

                }).Execute();
        };

        return Builder;
    }


    IVFGameObjectBuilder CreateRankingBonusTabOnBuilder()
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = Depth.RankingBonusTabOn;
        Builder.Texture = VoteRankingTexture.RankingBonusTabOn;
        Builder.Position = new VFPosition(84, 91.5f, 0f);
        Builder.LocalScale = new Vector3(0, 0);
        // Mirror of the ranking tab-off image: visible only while TabType is RankingBonus.
        Builder.UpdateScale += () =>
        {

            if (SessionManager.VoteRanking.TabType == (int) TabType.RankingBonus)
            {
                return Vector3.one;
            }

            else
            {
                return Vector3.zero;
            }
            
        };

        return Builder;
    }

    IVFGameObjectBuilder CreateRankingBonusTabOffBuilder()
    {
        var Builder = new VFButtonBuilder();
        Builder.NameAndDepth = Depth.RankingBonusTabOff;
        Builder.Texture = VoteRankingTexture.RankingBonusTabOff;
        Builder.Position = new VFPosition(128, 84, 0);
        Builder.SE = ResourceSE.SE_01;
        // Hidden while the bonus tab is active and visible otherwise, so it is the button that
        // opens the bonus tab.
        Builder.UpdateScale += () =>
        {
            if (SessionManager.VoteRanking.TabType == (int) TabType.RankingBonus)
            {
                return Vector3.zero;
            }

            return Vector3.one;
        };

        Builder.OnClick += () =>
                                 {
            
                                     // The tab type changes at tap time, so the ranking panel's
                                     // destroy predicate holds before the bonus data arrives; the
                                     // bonus panel itself is built only in the callback.
                                     SessionManager.VoteRanking.TabType = (int) TabType.RankingBonus;

                                     new VoteRankingBonusDao(dto =>
                                     {
                                         CreateRankingBonusTabPanelBuilder(dto).Create();
                                     }).Execute();
                                 };
        return Builder;
    }

    //--------
    // ▽ ランキングタブ
    //--------
    IEnumerator CreateRankingTab()
    {
        yield return 0;//これがないと HeaderBuildHelper.UpdateHeaderStatus が落ちぇる
        // Builds the ranking panel from the DTO that the scene's Dao callback has already stored.
        CreateRankingTabPanelBuilder().Create();
    }

    IVFPanelBuilder CreateRankingTabPanelBuilder()
    {
        // Matches against the session BorderId; when no entry matches, NowDisplayBorder keeps
        // whatever value it had.
        foreach (VoteRankingBorderDto border in Dto.BorderList)
        {
            if (border.BorderId == SessionManager.VoteRanking.BorderId)
            {
                NowDisplayBorder = border;
            }
        }

        // The build callback records the created panel in Parent, where item taps later attach a
        // fresh scroll view.
        var Builder = new VFPanelBuilder(target => Parent = target);
        Builder.NameAndDepth = PanelDepth.Control;

        // While results are being calculated, the pull-down, the scroll view and the date are
        // replaced by an image and the announce-date label.
        if (!Dto.IsCalculating)
        {
            Builder.Children.Add(CreatePullDownPanelBuilder());
            Builder.Children.Add(CreateScrollViewBuilder());
            Builder.Children.Add(CreateUpdateDateLabelBuilder());
        }
        else
        {
            Builder.Children.Add(CreateCalculatingImageBuilder());
            Builder.Children.Add(CreateCalculatingLabelBuilder());
        }

        // True once the session switches to any tab type other than VoteRanking.
        Builder.IsDestroy += () =>
        {
            return SessionManager.VoteRanking.TabType != (int) TabType.VoteRanking;
        };
        
        return Builder;
    }

    IVFGameObjectBuilder CreateCalculatingImageBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = RankingDepth.CalculatingImage,
            Texture = VoteRankingTexture.CalculatingImage,
            Position = new VFPosition(0, -100, 0)
        };
    }

    IVFGameObjectBuilder CreateCalculatingLabelBuilder()
    {
        // Shows AnnounceDate centred in up to four lines, 410 units wide.
        return new VFLabelBuilder()
        {
            NameAndDepth = RankingDepth.CalculatingLabel,
            Position = new VFPosition(0, -225, 0),
            Message = Dto.AnnounceDate,
            FontSize = 18,
            Width = 500 - 90,
            Height = UserFrameHeight,
            MaxLine = 4,
            Alignment = NGUIText.Alignment.Center,
            FontColor = StringUtil.HexToColor("#8294a3"),
        };
    }

    IVFPanelBuilder CreatePullDownPanelBuilder()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Foreground,
            Children =
            {
                CreateSortPullDownBuilder(),
            },
        };
    }

    IVFGameObjectBuilder CreateSortPullDownBuilder()
    {
        // Captured pull-down object; its child count tells whether a list is already attached.
        GameObject parent = null;
        var Builder = new VFButtonBuilder(gameObject=>
        {
            parent = gameObject;
        });
        Builder.NameAndDepth = RankingDepth.PullDown;
        Builder.Texture = VoteRankingTexture.PulldownBase;
        Builder.Width = ItemWidth;
        Builder.LocalPosition = new VFPosition(-90, 31, 0);
        Builder.SE = ResourceSE.SE_01;
        // NGUI borders run left, bottom, right, top, so 7 on the left and 35 on the right stay
        // fixed and only the middle stretches to ItemWidth.
        Builder.AddSetting += delegate(GameObject gameobject)
        {
            UITexture texture = gameobject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Sliced;
            texture.border = new Vector4(MarginHeight, 0, 35, 0);
        };
        Builder.Children.Add(CreateCurrentSelectedSortTypeLabelBuilder());
        Builder.OnClick += () =>
        {
            switch (Status)
            {
                case PullDownStatus.Closed:
                case PullDownStatus.Closing:
                    Status = PullDownStatus.Opening;
                    break;

                case PullDownStatus.Opening:
                case PullDownStatus.Opened:
                    Status = PullDownStatus.Closing;
                    break;
            }
            // With no list attached the pull-down holds only its label; while Closing the list is
            // still present, so a reopening tap creates nothing new and the existing list's
            // animation simply runs the other way.
            if(Status == PullDownStatus.Opening && parent.transform.childCount == 1)
            {
                CreateListBaseBuildHelper().Create(parent);
                CreateMaskButtonBuilder().Create(parent);
            }
        };

        return Builder;
    }

    IVFGameObjectBuilder CreateCurrentSelectedSortTypeLabelBuilder()
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingDepth.PullDownLabel;
        Builder.LocalPosition = new VFPosition(-12.2f, 1f, 0f);
        Builder.Message = NowDisplayBorder.BorderBody;
        Builder.FontSize = 17;
        Builder.FontColor = Color.white;
        Builder.Width = 185;
        Builder.Height = 17;
        Builder.Alignment = NGUIText.Alignment.Left;
        Builder.MaxLine = 1;
        // Supplies text only during Closing, which both an item tap and the mask tap set, so the
        // label switches to NowDisplayBorder once a selection closes the list.
        Builder.UpdateText += () =>
        {
            if (Status != PullDownStatus.Closing)
            {
                return null;
            }
            return NowDisplayBorder.BorderBody;
        };

        return Builder;
    }

    IVFGameObjectBuilder CreateMaskButtonBuilder()
    {
        var Builder = new VFButtonBuilder();
        Builder.NameAndDepth = RankingDepth.MaskButton;
        // Covers the whole body area; a tap on it starts closing, and its destroy predicate holds
        // from the moment Status is Closing.
        Builder.Width = (int)ScreenUtil.DisplayWidth;
        Builder.Height = (int)ScreenUtil.BodyAreaHeight;
        Builder.Position = ScreenUtil.BodyAreaPosition;
        Builder.OnClick += () =>
        {
            Status = PullDownStatus.Closing;
        };
        Builder.IsDestroy += () =>
        {
            return Status == PullDownStatus.Closing;
        };
        return Builder;
    }

    IVFGameObjectBuilder CreateUpdateDateLabelBuilder()
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingDepth.UpdateDate;
        // Shows the DTO's update date, right-aligned beside the pull-down.
        Builder.LocalPosition = new VFPosition(123, 28, 0);
        Builder.Message = Dto.UpdateDate;
        Builder.FontSize = 12;
        Builder.Width = 150;
        Builder.Height = 24;
        Builder.Alignment = NGUIText.Alignment.Right;
        Builder.FontColor = new Color(0.35f, 0.35f, 0.35f);

        return Builder;
    }

    IVFGameObjectBuilder CreateListBaseBuildHelper()
    {
        // Animation time in seconds, from 0 when closed to 0.1 when fully open; both scale and
        // alpha are this value divided by 0.1.
        float progress = 0;

        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = RankingDepth.PullDownList;
        Builder.Texture = VoteRankingTexture.PulldownList;
        Builder.Width = ItemWidth;
        // Height from the border count: with 4 borders, 48 * 2 + 7 + 19 * 2 + 50 = 191.
        Builder.Height = ItemHeight * (Dto.BorderList.Count - 2) + MarginHeight + (BorderImageHeight * 2) + 50;
        Builder.LocalPosition = new VFPosition(0, -18, 0);
        // Starts flattened to zero height; UpdateScale grows it as progress rises.
        Builder.LocalScale = new Vector3(1, 0);
        if (Dto.BorderList != null)
        {

            for (int i = 0; i < Dto.BorderList.Count; i++)
            {
                // The last item gets no separator line below it.
                var IsLast = (i == Dto.BorderList.Count - 1);
                Builder.Children.Add(CreateItemButtonBuilder(Dto.BorderList[i], IsLast));

            }
        }

        Builder.AddSetting += delegate(GameObject gameobject)
        {
            UITexture texture = gameobject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Sliced;
            texture.border = new Vector4(0, 15, 0, 15);
            // Top pivot makes the vertical scale collapse toward the top edge, so the list unfolds
            // downward from the pull-down.
            texture.pivot = UIWidget.Pivot.Top;
        };

        // Only this Update moves Status to Opened or Closed; the taps elsewhere set Opening or
        // Closing and rely on this list to finish the move.
        Builder.Update += delegate
        {
            switch (Status)
            {
                case PullDownStatus.Closed:
                    break;

                case PullDownStatus.Closing:
                    progress -= Time.deltaTime;
                    if (progress <= 0)
                    {
                        progress = 0;
                        Status = PullDownStatus.Closed;
                    }
                    break;

                case PullDownStatus.Opened:
                    break;

                case PullDownStatus.Opening:
                    // At 60 frames per second roughly six frames reach 0.1, where progress is
                    // clamped.
                    progress += Time.deltaTime;
                    if (progress >= 0.1f)
                    {
                        progress = 0.1f;
                        Status = PullDownStatus.Opened;
                    }
                    break;
            }
        };

        // Halfway, at progress 0.05, the list is drawn at half height and half alpha.
        Builder.UpdateScale += () => new Vector3(1.0f, (progress / 0.1f));

        Builder.UpdateAlpha += delegate
        {
            if (progress >= 0.1f)
            {
                return 1;
            }
            return (progress / 0.1f);
        };

        // The list goes once the closing animation ends, leaving the pull-down with only its
        // label, so the next open builds a new list.
        Builder.IsDestroy += delegate
        {
            return Status == PullDownStatus.Closed;
        };

        return Builder;
    }

    IVFGameObjectBuilder CreateItemButtonBuilder(VoteRankingBorderDto dto, bool IsLastItem)
    {
        var Builder = new VFButtonBuilder();
        Builder.NameAndDepth = RankingDepth.PullDownHighLight;
        Builder.SE = ResourceSE.SE_01;
        // Unselectable borders get a dim mask sprite and an IsEnabled that is always false; the
        // current border gets the highlight texture; the others get no image.
        if (!dto.IsSelectable)
        {
            Builder.Sprite = PopUpAtlas.CommonMaskBackground;
            Builder.Disabled = new Color(1.0f, 1.0f, 1.0f, 0.2f);
            Builder.SpriteType = UIBasicSprite.Type.Sliced;
        }
        else if (dto.BorderId == NowDisplayBorder.BorderId)
        {
            Builder.Texture = VoteRankingTexture.PulldownHighLight;
        }
        
        Builder.Width = HighLightWidth;
        Builder.Height = 34;
        Builder.Pressed = Color.white;

        if (!dto.IsSelectable)
        {
            Builder.IsEnabled += () => false;
        }

        // Placement uses SortNumber, not the list index: the first at -48 * 1 + 23 = -25; a middle
        // one with SortNumber 1 at -96 + 27 = -69; the last of three at -144 + 23 + 8 = -113,
        // since 17 / 2 is integer division.
        if (dto.SortNumber == 0)
        {
            Builder.LocalPosition = new VFPosition(-2, -ItemHeight * (dto.SortNumber + 1) + 23, 0);
        }
        else if (dto.SortNumber == Dto.BorderList.Count - 1)
        {
            Builder.LocalPosition = new VFPosition(-2, -ItemHeight * (dto.SortNumber + 1) + 23 + (17 / 2), 0);
        }
        else
        {
            Builder.LocalPosition = new VFPosition(-2, -ItemHeight * (dto.SortNumber + 1) + 27, 0);
        }
        Builder.AddSetting += delegate(GameObject gameobject)
        {
            var texture = gameobject.GetComponent<UITexture>();
            if (texture != null)
            {
                texture.type = UIBasicSprite.Type.Sliced;
                // 19 / 9.5 gives a 2-unit slice border on every side; items without a UITexture
                // skip this.
                texture.border = new Vector4(BorderImageHeight / 9.5f, BorderImageHeight / 9.5f, BorderImageHeight / 9.5f, BorderImageHeight / 9.5f);
            }

        };

        // Order matters: IsDestroy turns true so the current scroll view's predicate holds while
        // the new ranking loads, and the callback clears it before creating the replacement under
        // Parent, because the new view reads the same flag.
        Builder.OnClick += () =>
        {
            NowDisplayBorder = dto;
            Status = PullDownStatus.Closing;

            SessionManager.VoteRanking.BorderId = dto.BorderId;
            IsDestroy = true;
            new VoteRankingDao(delegate(VoteRankingDto ranking)
            {
                Dto = ranking;
                foreach (VoteRankingBorderDto border in ranking.BorderList)
                {
                    if (border.BorderId == ranking.DisplayBorderId)
                    {
                        SessionManager.VoteRanking.BorderId = ranking.DisplayBorderId;
                        NowDisplayBorder = border;
                    }
                }
                IsDestroy = false;
                CreateScrollViewBuilder().Create(Parent);

            }).Execute();
        };
        Builder.Children.Add(CreateItemLabelBuilder(dto.BorderBody));

        if (!IsLastItem)
        {
            Builder.Children.Add(CreatePullDownLineBuilder());
        }

        return Builder;
    }

    IVFGameObjectBuilder CreateItemLabelBuilder(IVFMessage text)
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingDepth.ItemLabel;
        Builder.Message = text;
        Builder.FontSize = 16;
        Builder.Height = 16;
        Builder.Width = 200;
        Builder.Alignment = NGUIText.Alignment.Left;
        return Builder;
    }

    IVFGameObjectBuilder CreatePullDownLineBuilder()
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = RankingDepth.PullDownLine;
        Builder.Texture = VoteRankingTexture.PulldownLine;
        Builder.LocalPosition = new VFPosition(0, -22, 0);
        Builder.HasBoxCollider = false;
        return Builder;
    }

    IVFGameObjectBuilder CreateScrollViewBuilder()
    {
        var Builder = new VFScrollViewBuilder();
        Builder.NameAndDepth = PanelDepth.ScrollView;
        Builder.Width = 430;
        Builder.Height = 320;
        Builder.Position = new VFPosition(0, -155, 0);
        Builder.IsDestroy += () => IsDestroy;

        // With no users the scroll view is returned empty, after its destroy predicate is
        // attached.
        if (Dto.UserRankList == null || Dto.UserRankList.Count <= 0)
        {
            return Builder;
        }

        // Y of the first user frame; each branch below shifts the content so that a chosen frame
        // lands near the view's centre, at local y 0.
        float ScrollPosition = 0;

        // MyRankPosition ends as the last index flagged IsMyRank, and each border in the whole
        // list adds 26. Example: own row at index 5 with two borders above it gives 52 + 5 * 84 =
        // 472; the layout loop later subtracts 52 and 420, putting that frame at y 0.
        if (NowDisplayBorder.ScrollPosition == BorderPositionType.Mine)
        {
            int MyRankPosition = 0;
            for (int i = 0; i < Dto.UserRankList.Count; i++)
            {
                if (Dto.UserRankList[i].IsMyRank)
                {
                    MyRankPosition = i;
                }

                if (Dto.UserRankList[i].PrevBorder != 0)
                {
                    ScrollPosition += 26;
                }
            }
            // Own row first or second, or none found (the index stays 0): use the top position,
            // (320 - 84) / 2 = 118, which places the first frame at the upper edge of the view.
            if (MyRankPosition == 0 || MyRankPosition == 1)
            {
                ScrollPosition = (Builder.Height - (UserFrameHeight + MarginHeight)) / 2f;
            }
            else
            {
                ScrollPosition += (MyRankPosition) * (UserFrameHeight + MarginHeight);
            }
        }
        else if (NowDisplayBorder.ScrollPosition == BorderPositionType.Top)
        {
            ScrollPosition = (Builder.Height - (UserFrameHeight + MarginHeight)) / 2f;
        }
        else
        {
            // Any other setting shifts by the last border's index times 84, without the 26-unit
            // border terms; if that gives 0, the top position of 118 is used.
            int LastBorderPosition = 0;
            for (int i = 0; i < Dto.UserRankList.Count; i++)
            {

                if (Dto.UserRankList[i].PrevBorder != 0)
                {
                    LastBorderPosition = i;

                }

            }

            ScrollPosition += (LastBorderPosition) * (UserFrameHeight + MarginHeight);

            if (ScrollPosition == 0)
            {
                ScrollPosition = (Builder.Height - (UserFrameHeight + MarginHeight)) / 2f;
            }

        }

        // Each frame sits 84 below the one before, and each border adds a further 26 gap. Example
        // from 118: frames 0 and 1 at 118 and 34; a border before frame 2 goes to 118 - 1.5 * 84 -
        // 13 = -21, then the offset drops to 92 and frame 2 sits at 92 - 168 = -76.
        for (int i = 0; i < Dto.UserRankList.Count; i++) {
            if (0 != Dto.UserRankList[i].PrevBorder) {
                Builder.Children.Add(CreateBorderBuilder(ScrollPosition - (i - 0.5f) * (UserFrameHeight + MarginHeight) - (BorderImageHeight - 6)));
                ScrollPosition -= 26; // 調整の値
            }
            Builder.Children.Add(CreateRankFrameBuilder(Dto.UserRankList[i], ScrollPosition - i * (UserFrameHeight + MarginHeight)));
        }
        return Builder;

    }

    IVFGameObjectBuilder CreateRankFrameBuilder(VoteRankingUserDto dto, float positionY)
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = RankingDepth.UserFrame;
        Builder.Texture = VoteRankingTexture.UserFrame;
        Builder.Width = 429;
        Builder.Height = UserFrameHeight;
        Builder.LocalPosition = new VFPosition(0, positionY, 0);
        // The collider grows by 7 downward (centre moved 3.5, size plus 7), so it also covers the
        // gap down to the next frame.
        Builder.AddSetting += delegate(GameObject gameobject)
                                  {
                                      var texture = gameobject.GetComponent<UITexture>();
                                      texture.type = UIBasicSprite.Type.Sliced;
                                       texture.border = new Vector4(MarginHeight,MarginHeight,MarginHeight,MarginHeight);
                                      var collider = gameobject.GetComponent<BoxCollider>();
                                      collider.center += new Vector3(0, -MarginHeight / 2.0f);
                                      collider.size += new Vector3(0, MarginHeight);
                                  };
        // The player's own row gets a tappable thumbnail plus overlay, tap and label sprites;
        // every other row gets a plain 70-square thumbnail.
        if (dto.IsMyRank)
        {
            Builder.Children.Add(CreateRankSelfMyFileBuilder(dto.MyFile));
            Builder.Children.Add(CreateMyRankBuilder());
            Builder.Children.Add(CreateMyRankTapBuilder());
            Builder.Children.Add(CreateMyRankLetterBuilder());
        }
        else
        {
            // 第三者のランク表示用マイファイル
            Builder.Children.Add(SetRankMyFileInfo(new VFGameObjectBuilder(), dto.MyFile));
        }
        Builder.Children.Add(CreateUserNameLabelBuilder(dto.UserName));
        Builder.Children.Add(CreateVoteCountBuilder());

        // The grade label is left out when Grade is null.
        if (dto.Grade != null)
        {
            Builder.Children.Add(CreateUserGradeLabelBuilder(dto.Grade));
        }

        Builder.Children.Add(CreateVoteCountScoreBuilder(dto.VoteCount));

        // Ranks 1 to 3 use their own images; any other rank uses the generic image with the number
        // drawn over it.
        if (dto.Rank == 1)
        {
            Builder.Children.Add(CreateRankImageBuilder(VoteRankingTexture.No1));
        }
        else if (dto.Rank == 2)
        {
            Builder.Children.Add(CreateRankImageBuilder(VoteRankingTexture.No2));
        }
        else if (dto.Rank == 3)
        {
            Builder.Children.Add(CreateRankImageBuilder(VoteRankingTexture.No3));
        }
        else
        {
            Builder.Children.Add(CreateRankImageBuilder(VoteRankingTexture.Rank));
            Builder.Children.Add(CreateRankLabelBuilder(dto.Rank));
        }

        return Builder;
    }

    IVFGameObjectBuilder CreateUserNameLabelBuilder(IVFMessage text)
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingDepth.UserNameLabel;
        Builder.Message = text;
        Builder.FontSize = 15;
        Builder.Height = 15;
        Builder.Width = 200;
        Builder.LocalPosition = new VFPosition(-30, 1, 0);
        Builder.Alignment = NGUIText.Alignment.Left;
        return Builder;
    }

    IVFGameObjectBuilder CreateUserGradeLabelBuilder(IVFMessage grade)
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingDepth.UserGradeLabel;
        Builder.Message = grade;
        Builder.FontSize = 15;
        Builder.Height = 15;
        Builder.Width = 300;
        Builder.LocalPosition = new VFPosition(20, 21, 0);
        Builder.Alignment = NGUIText.Alignment.Left;
        Builder.FontColor = StringUtil.HexToColor("#ff75c0");
        return Builder;
    }

    IVFGameObjectBuilder CreateRankLabelBuilder(int rank)
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingDepth.RankLabel;
        Builder.Message = new VFMessage(rank.ToString());
        Builder.FontSize = 32;
        Builder.Height = 32;
        Builder.Width = 150;
        Builder.FontColor = new Color(0.9f, 0.9f, 0.9f);
        Builder.LocalPosition = new VFPosition(125, -10, 0);
        Builder.Alignment = NGUIText.Alignment.Right;
        Builder.Overflow = UILabel.Overflow.ShrinkContent;
        return Builder;
    }

    IVFGameObjectBuilder CreateVoteCountBuilder()
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingDepth.UserVoteCountLabel;
        Builder.Message = Message.VoteCountAmount;
        Builder.FontSize = 16;
        Builder.Height = 16;
        Builder.Width = 150;
        Builder.FontColor = SiteSettings.SiteColorMain;
        Builder.LocalPosition = new VFPosition(-55, -20, 0);
        Builder.Alignment = NGUIText.Alignment.Left;
        return Builder;
    }

    IVFGameObjectBuilder CreateVoteCountScoreBuilder(int score)
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingDepth.UserVoteCountLabel;
        // Appends the vote unit to the number; ShrinkContent keeps long counts inside 180 units.
        Builder.Message = new VFMessage(score + "票");
        Builder.FontSize = 22;
        Builder.Height = 22;
        Builder.Width = 180;
        Builder.FontColor = SiteSettings.SiteColorMain;
        Builder.LocalPosition = new VFPosition(45, -20, 0);
        Builder.Alignment = NGUIText.Alignment.Left;
        Builder.Overflow = UILabel.Overflow.ShrinkContent;
        return Builder;
    }

    IVFGameObjectBuilder CreateMyRankBuilder()
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = RankingDepth.MyRank;
        Builder.Texture = VoteRankingTexture.MyRank;
        Builder.Width = 429;
        Builder.Height = UserFrameHeight;
        Builder.HasBoxCollider = false;
        Builder.AddSetting += delegate(GameObject gameobject)
        {
            UITexture texture = gameobject.GetComponent<UITexture>();
            texture.type = UIBasicSprite.Type.Sliced;
            // Borders are left 5, bottom 5, right 44 and top 37, so those edges keep their size
            // when the overlay is stretched to 429 by 77.
            texture.border = new Vector4(MarginHeight - 2, MarginHeight - 2, MarginHeight - 2 + 39, MarginHeight - 2 + 32);
        };
        return Builder;
    }

    IVFGameObjectBuilder CreateMyRankTapBuilder()
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = RankingDepth.MyRank;
        Builder.Sprite = EventRankingAtlas.ObjectOtokoOnnaZukanRankingTap;
        Builder.HasBoxCollider = false;
        Builder.LocalPosition = new VFPosition(-154.5f + 3f, -21.5f, 0);
        return Builder;
    }

    IVFGameObjectBuilder CreateMyRankLetterBuilder()
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = RankingDepth.MyRank;
        Builder.Sprite = EventRankingAtlas.ObjectOtokoOnnaZukanRankingMyfile;
        Builder.HasBoxCollider = false;
        Builder.LocalPosition = new VFPosition(-194.5f + 8f, 25.5f, 0);
        return Builder;
    }

    IVFGameObjectBuilder CreateBorderBuilder(float positionY)
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = RankingDepth.Border;
        Builder.Texture = VoteRankingTexture.Border;
        Builder.LocalPosition = new VFPosition(0, positionY, 0);
        
        return Builder;
    }

    IVFGameObjectBuilder CreateRankImageBuilder(IVFTexture texture)
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = RankingDepth.RankImage;
        Builder.Texture = texture;
        Builder.LocalPosition = new VFPosition(175, 1, 0);
        Builder.HasBoxCollider = false;
        return Builder;
    }


    IVFGameObjectBuilder CreateRankSelfMyFileBuilder(IVFTexture myFile)
    {

        // Captured in AddSetting; until then the Update handler returns early.
        UITexture texture = null;

        var Builder = new VFButtonBuilder();

        Builder.Pressed = Color.white;
        Builder.AddSetting += delegate(GameObject gameobject)
                                  {
                                      texture = gameobject.GetComponent<UITexture>();
                                      ButtonUtility.PressedScaleUpEffect(gameobject);
                                  };

        // Same popup flow as the header thumbnail, raising both flags so both thumbnails swap to
        // the new file.
        Builder.OnClick += () =>
            MyFilePopupBuildHelper.Create(thumbNailName =>
            {
                Dto.MyFile = new DlTexture(thumbNailName);
                IsScrollMyFileChanged = true;
                IsMyFileChanged = true;
            });

        // Consumes only IsScrollMyFileChanged, leaving the other flag for the header thumbnail.
        Builder.UpdateTexture += () =>
        {
            if (IsScrollMyFileChanged == false)
            {
                return null;
            }
            IsScrollMyFileChanged = false;
            return Dto.MyFile;
        };

        // Resets this thumbnail to 70 square on any frame where its height is something else.
        Builder.Update += delegate
                              {

                                  if (texture == null)
                                  {
                                      return;

                                  }

                                  if (texture.height == 70)
                                  {
                                      return;
                                  }

                                  texture.height = 70;
                                  texture.width = 70;
                              };

        // Shared settings are applied last, so size, depth and position match the plain thumbnails
        // of the other rows.
        return SetRankMyFileInfo(Builder, myFile);
    }

    /// <summary>
    /// Sets depth, texture, 70-square size and position on the given builder and returns it; used
    /// for both the own-row button and the other rows' plain objects.
    /// </summary>
    IVFGameObjectBuilder SetRankMyFileInfo(VFGameObjectBuilder builder, IVFTexture myFile)
    {
        builder.NameAndDepth = RankingDepth.MyFile;
        builder.Texture = myFile;
        builder.Width = 70;
        builder.Height = 70;
        builder.LocalPosition = new VFPosition(-175, 0, 0);
        return builder;
    }

    //--------
    // ▽ ランキング特典タブ
    //--------
    IVFPanelBuilder CreateRankingBonusTabPanelBuilder(VoteRankingBonusTabDto dto)
    {
        // As with the ranking panel, the build callback makes this panel the new Parent.
        var Builder = new VFPanelBuilder(target => Parent = target);
        Builder.NameAndDepth = PanelDepth.Control;
        

        // True once the session leaves the bonus tab, as after a tap on the ranking tab-off
        // button.
        Builder.IsDestroy += () =>
        {
            return SessionManager.VoteRanking.TabType != (int) TabType.RankingBonus;
        };
        

        Builder.Children.Add(CreateBorderCheckButtonBuilder());
        Builder.Children.Add(CreateForegroundPanelBuilder());
        Builder.Children.Add(CreateVoteOpenTermLabelBuilder(dto.JudgeOpenTerm));
        Builder.Children.Add(CreateBonusGiveDateLabelBuilder(dto.BonusGiveDate));
        Builder.Children.Add(CreateBonusScrollViewBuilder(dto));
        // The effect is added only while the session flag is false, and the flag is then set, so
        // later visits to the bonus tab skip it.
        if (!SessionManager.VoteRanking.IsHideDoutyna)
        {
            Builder.Children.Add(CreateDoubtynaEffectBuilder());
            SessionManager.VoteRanking.IsHideDoutyna = true;
        }
        
        return Builder;
    }

    IVFGameObjectBuilder CreateForegroundPanelBuilder()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Foreground,
            Position = new VFPosition(0f, -117f, 0f),
            Children =
            {
                CreateScrollViewFrameBuilder(),
            },
        };
    }

    IVFGameObjectBuilder CreateScrollViewFrameBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = RankingBonusDepth.Frame,
            Texture = VoteRankingTexture.BonusTabScrollView,
            HasBoxCollider = false,
        };
    }

    /// <summary>
    /// Fixed prefix followed by the term string from the bonus DTO, centred and 400 wide.
    /// </summary>
    IVFGameObjectBuilder CreateVoteOpenTermLabelBuilder(string judgeOpenTerm)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = RankingBonusDepth.VoteOpenTermLabel,
            Message = new VFMessage("イケメンジャッジ開催期間：" + judgeOpenTerm),
            FontSize = 13,
            Height = 13,
            Width = 400,
            LocalPosition = new VFPosition(0, 44, 0),
            Alignment = NGUIText.Alignment.Center,
            FontColor = new Color(0.4f, 0.4f, 0.4f),
        };
    }

    IVFGameObjectBuilder CreateBonusGiveDateLabelBuilder(string bonusGiveDate)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = RankingBonusDepth.BonusGiveDateLabel,
            Message = new VFMessage("特典付与日時：" + bonusGiveDate),
            FontSize = 13,
            Height = 13,
            Width = 400,
            LocalPosition = new VFPosition(0, 28, 0),
            Alignment = NGUIText.Alignment.Center,
            FontColor = new Color(0.35f, 0.35f, 0.35f),
        };
    }

    /// <summary>
    /// Opens the border popup on tap, with the shared press scale-up effect.
    /// </summary>
    IVFGameObjectBuilder CreateBorderCheckButtonBuilder()
    {
        var Builder = new VFButtonBuilder();
        Builder.NameAndDepth = RankingBonusDepth.BorderCheckButton;
        Builder.Texture = VoteRankingTexture.BorderCheckButton;
        Builder.Position = new VFPosition(0, -289, 0);
        Builder.SE = ResourceSE.SE_01;
        Builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        Builder.OnClick += () =>
            VoteRankingBorderPopupBuildHelper.Create();

        // Disabled while the current ranking DTO is still calculating.
        Builder.IsEnabled += () => !Dto.IsCalculating;

        
        return Builder;
    }

    IVFGameObjectBuilder CreateBonusScrollViewBuilder(VoteRankingBonusTabDto dto)
    {
        var Builder = new VFScrollViewBuilder();
        Builder.NameAndDepth = PanelDepth.ScrollView;
        Builder.Width = 432;
        Builder.Height = 264;
        Builder.Position = new VFPosition(0, -117, 0);
        Builder.DisableDragIfFits = true;
        
        // With no bonuses the view is returned empty, without spacers.
        if (dto.BonusList == null || dto.BonusList.Count == 0)
        {
            return Builder;
        }

        // Spacer objects, 6 high, sit at 129 above the first frame and half a pitch below the
        // last. Example with 3 bonuses: frames at 82, -20 and -122, and the bottom spacer at 82 -
        // 102 * 2.5 = -173.
        Builder.Children.Add(CreateDummyBuilder(BonusTopPos + 47));

        for (int i = 0; i < dto.BonusList.Count; i++)
        {
            Builder.Children.Add(CreateBonusBuilder(dto.BonusList[i], i));
        }

        Builder.Children.Add(CreateDummyBuilder(BonusTopPos - 102f * (dto.BonusList.Count - 0.5f)));

        return Builder;
    }

    IVFGameObjectBuilder CreateDummyBuilder(float positionY)
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = RankingBonusDepth.Frame,
            Width = 432,
            Height = 6,
            LocalPosition = new VFPosition(0, positionY, 0),
        };
    }

    IVFGameObjectBuilder CreateBonusBuilder(VoteRankingBonusDto dto, int sortNum)
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = RankingBonusDepth.Frame;
        Builder.Texture = VoteRankingTexture.RankingBonusFrame;
        Builder.LocalPosition = new VFPosition(0, BonusTopPos - 102f * sortNum, 0);
        // Each frame's collider grows 14 downward (centre moved 7, size plus 14), covering part of
        // the gap to the next frame, which is 102 lower.
        Builder.AddSetting += delegate(GameObject gameobject)
                                  {
                                      var collider = gameobject.GetComponent<BoxCollider>();
                                      collider.center += new Vector3(0, - BonusMargin/2);
                                      collider.size += new Vector3(0, BonusMargin);
                                  };
        Builder.Children.Add(CreateIconBuilder(dto.Icon));
        Builder.Children.Add(CreateBodyLabelBuilder(dto.Body));
        Builder.Children.Add(CreateBonusRankLabelBuilder(dto.RankMax));
        Builder.Children.Add(CreateWithinLabelBuilder());

        return Builder;
    }

    IVFGameObjectBuilder CreateIconBuilder(IVFTexture texture)
    {
        var Builder = new VFGameObjectBuilder();
        Builder.NameAndDepth = RankingBonusDepth.Icon;
        Builder.Texture = texture;
        Builder.LocalPosition = new VFPosition(-66, -1, 0);
        Builder.HasBoxCollider = false;
        Builder.AddSetting += delegate(GameObject gameobject)
        {
            // Width is fixed at 70 and height follows the widget's aspectRatio; a ratio of 2 gives
            // a height of 35.
            var uiTexture = gameobject.GetComponent<UITexture>();
            uiTexture.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            uiTexture.height = (int)(70 * (1f / uiTexture.aspectRatio));
            uiTexture.width = 70;
        };
        return Builder;
    }

    IVFGameObjectBuilder CreateBonusRankLabelBuilder(int rank)
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingBonusDepth.RankLabel;

        // The [b] prefix is NGUI markup for bold text, and ResizeFreely lets the label take the
        // width of the number.
        Builder.Message = new VFMessage("[b]" + rank);
        Builder.FontSize = 23;
        Builder.Height = 23;
        Builder.FontColor = Color.white;
        Builder.LocalPosition = new VFPosition(-178, -4, 0);
        Builder.Alignment = NGUIText.Alignment.Center;
        Builder.Overflow = UILabel.Overflow.ResizeFreely;
        // After creation the label moves left by half of Builder.Width, and the unit label is
        // attached as its child at half that width plus 21.
        Builder.AddSetting += delegate(GameObject gameObject) 
        {
            gameObject.transform.localPosition += new Vector3(-Builder.Width / 2f, 0);
            CreateRankUnitLabelBuilder(Builder.Width * 0.5f + 21).Create(gameObject);
        };

        return Builder;
    }

    /// <summary>
    /// Uses no scene state; its 16-size text is drawn at double scale.
    /// </summary>
    static VFLabelBuilder CreateRankUnitLabelBuilder(float positionX)
    {
        return new VFLabelBuilder
        {
            NameAndDepth = RankingBonusDepth.RankLabel,
            Message = Message.RankUnit,
            FontSize = 16,
            Height = 16,
            Width = 16,
            FontColor = Color.white,
            LocalPosition = new VFPosition(positionX, -2, 0),
            Alignment = NGUIText.Alignment.Center,
            LocalScale = new Vector3(2f, 2f)
        };
    }

    IVFGameObjectBuilder CreateWithinLabelBuilder()
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingBonusDepth.RankLabel;
        // Fixed 'within' text placed under the rank number.
        Builder.Message = Message.Within;
        Builder.FontSize = 16;
        Builder.Height = 16;
        Builder.Width = 34;
        Builder.FontColor = Color.white;
        Builder.LocalPosition = new VFPosition(-168, -25, 0);
        Builder.Alignment = NGUIText.Alignment.Center;
        return Builder;
    }
    /// <summary>
    /// The height reuses ItemHeight (48), giving the centred body text room for more than one line
    /// at size 16.
    /// </summary>
    IVFGameObjectBuilder CreateBodyLabelBuilder(IVFMessage message)
    {
        var Builder = new VFLabelBuilder();
        Builder.NameAndDepth = RankingBonusDepth.BodyLabel;
        Builder.Message = message;
        Builder.FontSize = 16;
        Builder.Height = ItemHeight;
        Builder.Width = 240;
        Builder.LocalPosition = new VFPosition(85, 0, 0);
        Builder.Alignment = NGUIText.Alignment.Center;
        return Builder;
    }

    /// <summary>
    /// Prefab effect over the bonus tab; CreateRankingBonusTabPanelBuilder adds it only while the
    /// session flag allows it.
    /// </summary>
    private IVFGameObjectBuilder CreateDoubtynaEffectBuilder()
    {
        var Builder = new VFPrefabBuilder
                          {
                              NameAndDepth = RankingBonusDepth.Doubtyna,
                              Prefab = new JudgeVoteRankingDoubtynaEffectPrefab(),
                          };
        return Builder;

    }
}
