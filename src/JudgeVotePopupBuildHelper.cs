/*
 * Builds the vote popup, where the player picks how many votes to cast for one approach and pays
 * with judge cards or coins depending on the DTO's UseType. Create stores the chosen approach and
 * the DTO in static fields and resets the count before building, because every child builder and
 * its button and label callbacks read those statics. The plus and minus buttons change CountIndex
 * and recompute the card or coin amount, and the two labels poll these values to refresh their
 * text. Confirming a vote writes the choice to SessionManager.Judge and runs JudgeVoteExecuteDao.
 * On success it chains the result, campaign and early-bonus popups before moving to the JudgeVote
 * scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class JudgeVotePopupBuildHelper
{
    /// <summary>
    /// Used through NameAndDepth to name and order the children; some children share a member, for
    /// example both count labels use CountLabel.
    /// </summary>
    private enum Depth
    {
        Mask,
        Background,
        ApproachHeader,
        CountLabel,
        PlusMinusButton,
        ApproachButtonImage,
        VoteButton,
        CloseButton,
        FeverOff,
        FeverOn
    }

    /// <summary>
    /// A 1-based approach number. It is used as index minus 1 into the plan list and directly as an
    /// index into the approach name list.
    /// </summary>
    private static int SelectedApproachNo;
    
    private static JudgeVoteDto Dto;

    /// <summary>
    /// The card amount in use when UseType is 1; it is always set equal to CountIndex.
    /// </summary>
    private static int UseJudgeCardCount;

    /// <summary>
    /// The coin amount in use for any other UseType; it is always CountIndex times NeedCoinPerVote,
    /// for example 3 × 100 = 300.
    /// </summary>
    private static int UseCoinCount; 

    /// <summary>
    /// The number of votes being bought. The minus button keeps it at 1 or more, and Create resets
    /// it to 1.
    /// </summary>
    private static int CountIndex = 1; 

    /// <summary>
    /// The last amount shown by the card/coin label, compared in its UpdateText to detect a change.
    /// </summary>
    private static int MaiLabel;

    /// <summary>
    /// The last vote count shown by the vote label, compared in its UpdateText in the same way.
    /// </summary>
    private static int HyouLabel;

    /// <summary>
    /// Must run before any builder, since the builders read the statics set here. Only the amount
    /// that matches UseType is reset; the other keeps whatever an earlier popup left.
    /// </summary>
    public static void Create(int selectedApproachNo, JudgeVoteDto dto)
    {
        SelectedApproachNo = selectedApproachNo;
        Dto = dto;
        CountIndex = 1;
        if (Dto.UseType == 1)
        {
            UseJudgeCardCount = CountIndex;
        }
        else
        {
            UseCoinCount = CountIndex * Dto.NeedCoinPerVote;
        }
        CreatePanel().Create();
    }

    /// <summary>
    /// Both close and IsDestroy capture isExist, so once close runs (from the vote or close button)
    /// IsDestroy reports true for this panel.
    /// </summary>
    private static IVFGameObjectBuilder CreatePanel()
    {
        var isExist = true;
        Action close = delegate
        {
            isExist = false;
        };
        IVFGameObjectBuilder parent = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.JudgeResultPopup,
            Children =
			{
				CreateMaskBuilder(),
				CreateBackgroundBuilder(close)
			},
            IsDestroy = () => !isExist
        };
        return parent;
    }

    /// <summary>
    /// The mask is 100 units larger than the base screen size in each dimension, so it covers the
    /// screen edges behind the popup.
    /// </summary>
    private static IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = VFSettingManager.Config.BaseHeight + 100,
            Width = VFSettingManager.Config.BaseWidth + 100
        };
    }

    private static IVFGameObjectBuilder CreateBackgroundBuilder(Action close)
    {
        var parent = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = JudgeVoteTexture.VotePopupBackground,
            LocalPosition = new VFPosition(0, 25, 0),
            Animation = new PopupAnimation(),
            Children =
            {
                CreateApproachHeaderBuilder(),
                CreateApproachVoteMethodHeaderBuilder(),
                CreateDynamicCoinOrCardCountLabelBuilder(),
                CreatePlusButtonBuilder(),
                CreateMinusButtonBuilder(),
                CreateApproachButtonSmallImageBuilder(),
                CreateDynamicVoteCountlabelBuilder(),
                CreateVoteButtonBuilder(close),
                CreateCloseButtonBuilder(close),
            }
        };
        // The fever badge is added only during happy hour, after the fixed children above.
        if (SessionManager.Judge.IsHappyHour)
        {
            parent.Children.Add(CreateFeverIconBadgeOffBuilder());
        }

        return parent;
    }

    /// <summary>
    /// Approach numbers are 1-based, so approach 1 reads plan entry 0, and a SelectedApproachNo of
    /// 0 would index out of range.
    /// </summary>
    private static IVFGameObjectBuilder CreateApproachHeaderBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ApproachHeader,
            Texture = SessionManager.Judge.JudgeVotePlanList[SelectedApproachNo - 1].ApproachHeaderPlate,
            LocalPosition = new VFPosition(-1, 241, 0),
            LocalScale = new Vector3(0.852f, 0.852f)
        };
    }

    private static IVFGameObjectBuilder CreateApproachVoteMethodHeaderBuilder()
    {
        var parent = new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.ApproachHeader,
            LocalPosition = new VFPosition(0f, 126f, 0f),
        };

        // In this class, UseType 1 means judge cards in every branch, and any other value is
        // treated as coins.
        if (Dto.UseType == 1)
        {
            parent.Texture = JudgeVoteTexture.VotePopupHeadUseCard;
        }
        else
        {
            parent.Texture = JudgeVoteTexture.VotePopupHeadUseCoin;
        }
        return parent;
    }

    /// <summary>
    /// The first text comes from the cached MaiLabel, which can still hold the previous popup's
    /// value; UpdateText then brings it in line with the current amount.
    /// </summary>
    private static IVFGameObjectBuilder CreateDynamicCoinOrCardCountLabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.CountLabel,
            LocalPosition = new VFPosition(-8, 27, 0),
            Message = StringUtil.AddBoldTags(new VFMessage(MaiLabel.ToString())),
            FontSize = 60,
            Width = 118,
            Height = 77,
            MaxLine = 1,
            Overflow = UILabel.Overflow.ShrinkContent,
            Alignment = NGUIText.Alignment.Center,
            FontColor = SiteSettings.SiteColorMain,
            UpdateText = () =>
            {
                // Returns null while the shown value already matches the current card or coin
                // amount. Otherwise it caches the new amount in MaiLabel and returns it as a new
                // message.
                if (Dto.UseType == 1)
                {
                    if (MaiLabel == UseJudgeCardCount)
                    {
                        return null;
                    }
                    else
                    {
                        MaiLabel = UseJudgeCardCount;
                        return new VFMessage(MaiLabel.ToString());
                    }
                }
                else
                {
                    if (MaiLabel == UseCoinCount)
                    {
                        return null;
                    }
                    else
                    {
                        MaiLabel = UseCoinCount;
                        return new VFMessage(MaiLabel.ToString());
                    }
                }
            }
        };
    }

    /// <summary>
    /// The decrement is done both in a PressedController OnPressed handler added in AddSetting and
    /// in OnClick, each flooring CountIndex at 1 and recomputing the amount; IsEnabled turns false
    /// once CountIndex is 1.
    /// </summary>
    private static IVFGameObjectBuilder CreateMinusButtonBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.PlusMinusButton,
            LocalPosition = new VFPosition(-129, 27, 0),
            Texture = JudgeVoteTexture.VotePopupMinusButton,
            AddSetting = (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
                var pressAction = gameObject.AddComponent<PressedController>();
                pressAction.OnPressed += () =>
                {
                    // Decrements only while the result stays at least 1; at 1 the amount is just
                    // recomputed unchanged.
                    if (CountIndex - 1 >= 1)
                    {
                        CountIndex --;
                    }
                    if (Dto.UseType == 1)
                    {
                        UseJudgeCardCount = CountIndex;
                    }
                    else
                    {
                        UseCoinCount = CountIndex * Dto.NeedCoinPerVote;
                    }
                };
            },
            OnClick = () =>
            {
                if (CountIndex - 1 >= 1)
                {
                    CountIndex --;
                }
                if (Dto.UseType == 1)
                {
                    UseJudgeCardCount = CountIndex;
                }
                else
                {
                    UseCoinCount = CountIndex * Dto.NeedCoinPerVote;
                }
            },
            IsEnabled = () => CountIndex <= 1 ? false : true
        };
    }

    /// <summary>
    /// The count may rise only while the next amount stays affordable. For cards, one more than the
    /// current card amount must not exceed JudgeCardCount. For coins, the next total must exceed
    /// neither CoinCount nor 9999. OnPressed, OnClick and IsEnabled repeat the same test.
    /// </summary>
    private static IVFGameObjectBuilder CreatePlusButtonBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.PlusMinusButton,
            LocalPosition = new VFPosition(129, 27, 0),
            Texture = JudgeVoteTexture.VotePopupPlusButton,
            AddSetting = (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
                var pressAction = gameObject.AddComponent<PressedController>();
                pressAction.OnPressed += () =>
                {
                    if (Dto.UseType == 1)
                    {
                        if (UseJudgeCardCount + 1 <= SessionManager.Judge.JudgeCardCount)
                        {
                            CountIndex ++;
                            UseJudgeCardCount = CountIndex;
                        }
                    }
                    else
                    {
                        // With NeedCoinPerVote 100 and CoinCount 350, the steps 100 → 200 → 300
                        // are allowed. The next step, 300 + 100 = 400, exceeds 350, so the count
                        // stops at 3 and IsEnabled turns false.
                        if (UseCoinCount + Dto.NeedCoinPerVote <= SessionManager.UserStatus.CoinCount)
                        {
                            // The 9999 cap holds even with more coins: at 9900 with 200 per vote,
                            // the next total of 10100 is refused.
                            if (UseCoinCount + Dto.NeedCoinPerVote <= 9999)
                            {
                                CountIndex ++;
                                UseCoinCount = CountIndex * Dto.NeedCoinPerVote;
                            }
                        }
                    }
                };
            },
            OnClick = () =>
            {
                if (Dto.UseType == 1)
                {
                    if (UseJudgeCardCount + 1 <= SessionManager.Judge.JudgeCardCount)
                    {
                        CountIndex ++;
                        UseJudgeCardCount = CountIndex;
                    }
                }
                else
                {
                    if (UseCoinCount + Dto.NeedCoinPerVote <= SessionManager.UserStatus.CoinCount)
                    {
                        if (UseCoinCount + Dto.NeedCoinPerVote <= 9999)
                        {
                            CountIndex ++;
                            UseCoinCount = CountIndex * Dto.NeedCoinPerVote;
                        }
                    }
                }
            },
            IsEnabled = () => 
            {
                if (Dto.UseType == 1)
                {
                    if (UseJudgeCardCount + 1 <= SessionManager.Judge.JudgeCardCount)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    if (UseCoinCount + Dto.NeedCoinPerVote <= SessionManager.UserStatus.CoinCount)
                    {
                        if (UseCoinCount + Dto.NeedCoinPerVote <= 9999)
                        {
                            return true;
                        } 
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;  
                    } 
                }
            }
        };
    }

    private static IVFGameObjectBuilder CreateApproachButtonSmallImageBuilder()
    {
        var parent = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ApproachButtonImage,
            LocalPosition = new VFPosition(-90, -88, 0),
        };
        // Values 1 to 4 select the A to D button image; any other value leaves the object without
        // a texture.
        switch (SelectedApproachNo)
        {
            case 1:
            parent.Texture = JudgeVoteTexture.VotePopupApproachButtonA;
            break;
            case 2:
            parent.Texture = JudgeVoteTexture.VotePopupApproachButtonB;
            break;
            case 3: 
            parent.Texture = JudgeVoteTexture.VotePopupApproachButtonC;
            break;
            case 4:
            parent.Texture = JudgeVoteTexture.VotePopupApproachButtonD;
            break;
            default:
            break;
        }
        parent.LocalScale = new Vector3(0.8f, 0.8f);
        return parent;
    }

    /// <summary>
    /// Shows CountIndex times HappyHourGetRate, so 3 votes bought at rate 2 shows 6. It starts from
    /// the cached HyouLabel and refreshes the same way as the amount label.
    /// </summary>
    private static IVFGameObjectBuilder CreateDynamicVoteCountlabelBuilder()
    {
        return new VFLabelBuilder
        {
            NameAndDepth = Depth.CountLabel,
            LocalPosition = new VFPosition(68, -80, 0),
            Message = StringUtil.AddBoldTags(new VFMessage(HyouLabel.ToString())),
            FontSize = 60,
            Width = 100,
            Height = 77,
            Alignment = NGUIText.Alignment.Center,
            FontColor = SiteSettings.SiteColorMain,
            Overflow = UILabel.Overflow.ShrinkContent,
            UpdateText = () =>
            {
                if (HyouLabel == CountIndex * SessionManager.Judge.HappyHourGetRate)
                {
                    return null;
                }
                else
                {
                    HyouLabel = CountIndex * SessionManager.Judge.HappyHourGetRate;
                    return new VFMessage(HyouLabel.ToString());
                }
            }
        };
    }

    private static IVFGameObjectBuilder CreateVoteButtonBuilder(Action close)
    {
        return new VFButtonBuilder
        {
            Texture = JudgeVoteTexture.VotePopupVoteButton,
            LocalPosition = new VFPosition(0, -206, 0),        
            NameAndDepth = Depth.VoteButton,
            AddSetting = (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            },
            OnClick = () => 
            {
                // Entry 0 is empty, so the 1-based SelectedApproachNo indexes the names of
                // approaches 1 to 4 directly.
                var approachNameList = new List<string> { string.Empty, "アプローチA", "アプローチB", "アプローチC", "アプローチD" };
                var approachName = approachNameList[SelectedApproachNo];
                // Uses the same formula as the vote label, so the confirmation shows the number
                // the user saw.
                var tagetVoteCount = CountIndex * SessionManager.Judge.HappyHourGetRate;
                string mainText;
                var voteCountText = tagetVoteCount.ToString();
                if (Dto.UseType == 1)
                {
                    // The bracketed hex codes are NGUI color tags that set a color for the amount,
                    // approach name and vote count and set another color after each.
                    mainText = "ジャッジカードを\n[E3007D]" + UseJudgeCardCount.ToString() + "枚[000000]使用して\n[E3007D]" + approachName + "[000000]に\n[E3007D]" + voteCountText.ToString() + "票[000000]を投票しますか？";
                }
                else
                {
                    mainText = "[E3007D]" + UseCoinCount.ToString() + "コイン[000000]を使用して\n[E3007D]" + approachName  + "[000000]に\n[E3007D]" + voteCountText.ToString() + "票[000000]を投票しますか？";
                }
                string supplementText = string.Empty; 
                // The vote runs only if the user confirms in this popup. The callback reads the
                // statics when it runs, not when the popup opens.
                JudgePopupBuildHelper.CreateVoteCardCoinUseConfirmPopup(mainText, supplementText, () =>
                {
                    // The selection is written into SessionManager.Judge before
                    // JudgeVoteExecuteDao is created and executed.
                    SessionManager.Judge.PlanId = SelectedApproachNo;
                    SessionManager.Judge.UseType = Dto.UseType;
                    if (Dto.UseType == 1)
                    {
                        SessionManager.Judge.UseAmount = UseJudgeCardCount;
                    }
                    else
                    {
                        SessionManager.Judge.UseAmount = UseCoinCount;
                    }
                    new JudgeVoteExecuteDao(dto =>
                    {
                        // A null result ends the handler with no message and leaves the vote popup
                        // open.
                        if (dto == null)
                        {
                            return;
                        }
                        switch (dto.VoteStatus)
                        {
                            case JudgeVoteExecuteDto.StatusCode.SUCCEED:
                                // Opens the result popup with a callback that continues to the
                                // campaign and early-bonus popups. It resets the early-bonus index
                                // to 0 so that chain starts at the first card, refreshes the
                                // header, and then calls close so this vote popup is marked for
                                // destruction.
                                JudgeVoteResultPopupBuildHelper.Create(dto, () => 
                                {
                                    JudgeVoteResultPopupCallback();
                                });
                                SessionManager.Judge.EarlyBonusCharaFilePopupIndex = 0;
                                HeaderBuildHelper.Update();
                                close();
                                break;
                            // When happy hour has ended, the header is refreshed and a timeout
                            // notice appears, but this vote popup stays open.
                            case JudgeVoteExecuteDto.StatusCode.FEVER_END:
                                HeaderBuildHelper.Update();
                                PopupBuildHelper.CreateCommonOKPopup(Message.HappyHourTimeOut, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                            default: 
                                // Any other status shows a generic failure popup.
                                PopupBuildHelper.CreateCommonOKPopup(Message.VoteFailed, null, null, PopUpAtlas.CommonMaskBackground);
                                break;
                        }
                    }).Execute();
                });
            }
        };
    }

    /// <summary>
    /// OnClick is the close action itself, so a tap only marks the panel for destruction through
    /// IsDestroy.
    /// </summary>
    private static IVFGameObjectBuilder CreateCloseButtonBuilder(Action action)
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = StoryMapDoubtEndExplainAtlas.CloseButton,
            LocalPosition = new VFPosition(5f, -342f, 0f),
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            SE = ResourceSE.SE_02,
            OnClick = action
        };
    }

    /// <summary>
    /// The off badge stays visible, with the on badge as a child; the child's alpha is tweened
    /// below so the pair blinks.
    /// </summary>
    private static IVFGameObjectBuilder CreateFeverIconBadgeOffBuilder()
    {
        var parent = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverOff,
            LocalPosition = new VFPosition(68f, -37f, 0f),
            Texture = JudgeMypageTexture.HappyHour1,
            HasBoxCollider = false,
            Children = { CreateFeverIconBadgeOnBuilder() }
        };
        return parent;
    }

    private static IVFGameObjectBuilder CreateFeverIconBadgeOnBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.FeverOn,
            Texture = JudgeMypageTexture.HappyHour2,
            HasBoxCollider = false,
            AddSetting = (go) =>
            {
                // Fades from fully opaque to transparent over 0.8 seconds and back again,
                // repeating in PingPong style.
                var tween = go.AddComponent<TweenAlpha>();
                tween.duration = 0.8f;
                tween.from = 1f;
                tween.to = 0f;
                tween.style = UITweener.Style.PingPong;
            }
        };
    }

    /// <summary>
    /// Runs when the result popup closes and forwards to the campaign step.
    /// </summary>
    private static void JudgeVoteResultPopupCallback(Action close = null)
    {
        VoteCampaignPopupCallback();
    }

    /// <summary>
    /// Chooses the next step after the result popup. If GetStampList is set, it shows a campaign
    /// popup whose completion continues to the early-bonus popups. Otherwise it goes to the
    /// early-bonus popups directly if any exist, and to the JudgeVote scene if none do.
    /// </summary>
    private static void VoteCampaignPopupCallback()
    {
        if (SessionManager.Judge.VoteCampaign.GetStampList != null)
        {
            var build = new JudgeVoteCampaignGetPopupBuildHelper();
            build.Create(SessionManager.Judge.VoteCampaign, EarlyBonusCharaFilePopupCallback);
        }
        // 早期限定ボーナスカードのポップアップ表示が必要であれば表示
        else if (SessionManager.Judge.EarlyBonusCharaFilePopupList.Count > 0)
        {
            EarlyBonusCharaFilePopupCallback();
        }
        else 
        {
            Scene.JudgeVote.Move();
        }
    }

    /// <summary>
    /// Shows early-bonus card popups one at a time, indexed by EarlyBonusCharaFilePopupIndex; each
    /// close increments the index and recurses until the list runs out, then moves to the JudgeVote
    /// scene. With two entries: index 0 shows, close → 1 shows, close → 2 is not below 2, so the
    /// scene moves.
    /// </summary>
    private static void EarlyBonusCharaFilePopupCallback()
    {
        if (SessionManager.Judge.EarlyBonusCharaFilePopupList.Count > 0)
        {
            var popup = new CharaFileGainPopup();
            // The index starts at 0 because the success branch resets it before this chain can
            // run.
            popup.Dto = SessionManager.Judge.EarlyBonusCharaFilePopupList[SessionManager.Judge.EarlyBonusCharaFilePopupIndex];
            popup.Create(() => 
            {
                SessionManager.Judge.EarlyBonusCharaFilePopupIndex ++;
                if (SessionManager.Judge.EarlyBonusCharaFilePopupIndex < SessionManager.Judge.EarlyBonusCharaFilePopupList.Count)
                {
                    EarlyBonusCharaFilePopupCallback();
                }
                else
                {
                    Scene.JudgeVote.Move();
                }  
            });
        }
        else 
        {
            Scene.JudgeVote.Move();
        }
    }
}
