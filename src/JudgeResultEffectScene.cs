/*
 * Runs the judging-results presentation as a chain of builder callbacks: a title animation, then
 * each ranked character revealed in turn, then optionally the user's forecasts compared with the
 * results. Scene fields are shared state read by per-frame alpha callbacks and IsDestroy
 * conditions, so the steps advance mostly by raising flags and advancing indexes rather than by
 * direct calls. Each frame on the rank popup waits for its turn, blinks, shows a nameplate, then
 * starts a character prefab whose end advances CurrentRankIndex and adds a fresh Next button.
 * After the last character, Next either removes the rank popup, whose AfterDestroy builds the
 * forecast popup, or adds an OK button. The forecast popup reveals one user forecast per second
 * before a success or miss prefab. Dto must be filled by the Dao callback before PanelList is
 * built, since panel construction reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class JudgeResultEffectScene : AbstractVFScene
{
    /// <summary>
    /// Filled by the Dao callback; nearly every builder reads it, so it must be set before
    /// PanelList is built.
    /// </summary>
    private JudgeResultEffectDto Dto;
    /// <summary>
    /// Becomes true when the title animation ends; until then no frame starts its blink sequence.
    /// </summary>
    private bool IsAnnouncementStart = false;
    /// <summary>
    /// Position in CharaRanking, not the Rank value, of the character being revealed; each frame
    /// compares its own index with it, and it advances when a character prefab's animation ends.
    /// </summary>
    private int CurrentRankIndex = 0;
    /// <summary>
    /// Controller of the latest character prefab; the Next button's click calls
    /// PlayFrameOutAnimation on whichever one was set last.
    /// </summary>
    private JudgeResultCharaAnimationController CurrentAnimationController;
    private GameObject AnimationPanelObject;
    private GameObject BasePanelObject;
    /// <summary>
    /// Overwritten whenever a Next button is built, so it refers to the most recent one; each
    /// character controller receives the value current when its prefab is set up.
    /// </summary>
    private GameObject NextButton;
    /// <summary>
    /// Overwritten by each OK button built; the success and miss controllers receive the latest
    /// one.
    /// </summary>
    private GameObject OKButton;
    /// <summary>
    /// Destroy condition of the rank popup, raised by the final Next click only when there are user
    /// forecasts.
    /// </summary>
    private bool IsPopupDestroy = false;
    /// <summary>
    /// Index of the user forecast to place next; CreateUserForecast increments it after running its
    /// delayed action.
    /// </summary>
    private int CurrentForecastIndex = 0;
    /// <summary>
    /// Destroy condition of the animation panel; raised only when the last character finishes and
    /// UserForecast is null.
    /// </summary>
    private bool IsAnimationPanelDestroy = false;
    /// <summary>
    /// Values are implicitly 0 to 13 in declaration order and are passed as NameAndDepth to the
    /// builders below.
    /// </summary>
    public enum Depth
    {
        Background,
        BackgroundEffect,
        PopupBase,
        RankImage,
        Secret,
        Approach,
        Frame,
        Nameplate,
        Next,
        OK,
        ForecastBase,
        Forecast,
        Perfect,
        Miss
    };

    protected override IVFDao Dao
    {
        // Each read makes a new Dao whose callback stores the loaded DTO in Dto.
        get { return new JudgeResultEffectDao(dto => { Dto = dto; }); }
    }

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM08; }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get
        {
            // Both builders run on each read and read Dto, so the Dao callback must already have
            // run.
            return
                new List<IVFPanelBuilder> { CreateBackgroundPanel(), CreateAnimationPanel() };
        }
    }

    private IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder(gameObject => { BasePanelObject = gameObject; })
            {   // 背景
                NameAndDepth = PanelDepth.Background,
                Children = { CreateBackgroundBuilder(), CreateRankPopupBaseBuilder() }
            };
    }

    // 演出用 Panel
    private IVFPanelBuilder CreateAnimationPanel()
    {
        var builder = new VFPanelBuilder(gameObject => { AnimationPanelObject = gameObject; });
        builder.NameAndDepth = PanelDepth.AnimationPanel;
        builder.Children.Add(CreateStartAnimationPrefabBuilder());
        builder.Children.Add(CreateNextButtonBuilder());

        // With forecasts, an offscreen OK button is added now; without them the OK button is built
        // later by the final Next click.
        if (Dto.UserForecast != null && Dto.UserForecast.Count > 0)
        {
            builder.Children.Add(CreateOkButtonBuilder());
        }
        builder.IsDestroy += () => IsAnimationPanelDestroy;
        return builder;
    }

    // 開始演出 Prefab (発表するよ！)
    private IVFGameObjectBuilder CreateStartAnimationPrefabBuilder()
    {
        var builder = new VFPrefabBuilder()
            {
                NameAndDepth = Depth.RankImage,
                Prefab = new JudgeResultTitlePrefab(),
            };
        builder.AddSetting += gameObject =>
        {
            // 演出終了時に背景エフェクトを作成
            var animation = gameObject.GetComponentInChildren<VFAnimationController>();
            // Raising IsAnnouncementStart here is what lets the first frame begin; the background
            // effect is attached to the base panel rather than to the title prefab.
            animation.OnAnimationEnd += () =>
            {
                IsAnnouncementStart = true;
                CreateBackgroundEffectBuilder().Create(BasePanelObject);
            };
        };
        return builder;
    }

    // 背景
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFGameObjectBuilder()
            {
                NameAndDepth = Depth.Background,
                Texture = JudgeResultEffectTexture.Background
            };
    }

    // 背景エフェクト
    private IVFGameObjectBuilder CreateBackgroundEffectBuilder()
    {
        return new VFPrefabBuilder
            {
                NameAndDepth = Depth.BackgroundEffect,
                Prefab = new JudgeResultBackgroundPrefab()
            };
    }

    // OKボタン
    private IVFGameObjectBuilder CreateOkButtonBuilder()
    {
        var builder = new VFButtonBuilder(gameObject => { OKButton = gameObject; })
        {
            NameAndDepth = Depth.OK,
            Texture = JudgeResultEffectTexture.OKButton,
        };
        // With forecasts the button starts offscreen; without them, as from the final Next click,
        // it appears at (0, -300).
        if (Dto.UserForecast != null && Dto.UserForecast.Count > 0)
        {
            builder.Position = ScreenUtil.OffscreenPosition;
        }
        else
        {
            builder.Position = new VFPosition(0, -300, 0);
        }
        builder.SE = ResourceSE.SE_01;
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () =>
        {
            // Any OK button leaves for the JudgeResultMypage scene.
            Scene.JudgeResultMypage.Move();
        };
        return builder;
    }

    // ランキングポップアップ
    private IVFGameObjectBuilder CreateRankPopupBaseBuilder()
    {
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.PopupBase;
        builder.Texture = JudgeResultEffectTexture.PopupBase;
        builder.Position = new VFPosition(0, 50, 0);
        builder.Width = 480;
        builder.Height = 599;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.AddSetting += gameObject =>
        {
            var texture = gameObject.GetComponent<UITexture>();
            // Keeps the 113- and 167-pixel edge bands of the sliced texture unscaled while the
            // 599-high sprite stretches its middle.
            texture.border = new Vector4(0,113,0,167);
        };
        // Without forecasts no destroy condition is added here, so this popup stays; the
        // AfterDestroy handler below is registered either way.
        if (Dto.UserForecast != null && Dto.UserForecast.Count > 0)
        {
            builder.IsDestroy += () => IsPopupDestroy;
        }
        builder.AfterDestroy += () =>
        {
            // The forecast popup takes this popup's place under the same parent.
            CreateForecastPopupBaseBuilder().Create(builder.Parent);
        };
        builder.Children.Add(CreateRankImageBuilder());
        // This popup carries its own Next button besides the one on the animation panel; both set
        // the NextButton field when built.
        builder.Children.Add(CreateNextButtonBuilder());
        for (var i = 0; i < Dto.CharaRanking.Count; i++)
        {
            // Height follows the Rank value while the index follows list order: Rank 1 sits at y =
            // 183, Rank 2 at 78, Rank 3 at -27.
            builder.Children.Add(CreateSecretPlateBuilder(183 - 105 * (Dto.CharaRanking[i].Rank - 1), i,
                Dto.CharaRanking[i]));
        }
        return builder;
    }

    // ランク画像
    private IVFGameObjectBuilder CreateRankImageBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.RankImage,
            Texture = JudgeResultEffectTexture.RankImage,
            Position = new VFPosition(-163, 30, 0),
            Height = 378,
            Width = 56
        };
    }

    // シークレット
    private IVFGameObjectBuilder CreateSecretPlateBuilder(float posY, int index, JudgeResultCharaRankingDto rank)
    {
        return new VFGameObjectBuilder()
            {
                NameAndDepth = Depth.Secret,
                Texture = JudgeResultEffectTexture.Secret,
                Position = new VFPosition(28, posY, 0),
                Height = 69,
                Width = 311,
                Children =
                {
                    CreateFrameBuilder(index, rank),
                },
            };
    }

    /// <summary>
    /// Builds the frame that highlights one character's slot; its per-frame alpha callback also
    /// serves as the timer that drives that character's reveal.
    /// </summary>
    private IVFGameObjectBuilder CreateFrameBuilder(int index, JudgeResultCharaRankingDto rank)
    {
        // Closure state private to this frame: elapsed time, whether the character prefab has
        // started, and whether the nameplate exists.
        var timer = 0f;
        var isAnimationStart = false;
        var createNameplateFlag = false;
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.Frame;
        builder.Texture = JudgeResultEffectTexture.Frame;
        builder.Height = 92;
        builder.Width = 334;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.Alpha = 0;
        builder.UpdateAlpha += () =>
        {
            // Frames stay idle until the title has played, until it is their turn, and after their
            // character prefab has started.
            if (!IsAnnouncementStart)
            {
                return null;
            }
            if (index != CurrentRankIndex)
            {
                return null;
            }
            if (isAnimationStart)
            {
                return null;
            }
            timer += Time.deltaTime;
            if (timer < 1.5f)
            {
                // Blinks twice over 1.5 s with a 0.75 s period: alpha is 0 at t = 0, 1 at t =
                // 0.375 and 0 again at t = 0.75.
                return (float)(0.5f - 0.5d * System.Math.Cos(2 * System.Math.PI * (timer / 0.75f)));
            }
            // From 1.5 to 1.8 s the callback returns null, pausing before the nameplate.
            if (timer < 1.8f)
            {
                return null;
            }
            if (timer < 2.7f)
            {
                // The flag limits the nameplate to one creation although this branch runs every
                // frame until 2.7 s; it is attached to the frame's parent, the secret plate.
                if (!createNameplateFlag)
                {
                    CreateCharaNameplateBuilder(rank.PlanPlateImage).Create(builder.Parent);
                    createNameplateFlag = true;
                }
                return null;
            }
            // At 2.7 s the character prefab is built on the animation panel; the same flag stops
            // further updates and makes IsDestroy true, removing the frame.
            if (!isAnimationStart)
            {
                isAnimationStart = true;
                CreateRankAnimationPrefabBuilder(rank).Create(AnimationPanelObject);
            }
            return null;
        };
        builder.IsDestroy += () => isAnimationStart;
        builder.AddSetting += gameObject =>
        {
            var texture = gameObject.GetComponent<UITexture>();
            texture.border = new Vector4(27, 27, 27, 27);
        };
        return builder;
    }

    // ランキング演出Prefab
    private IVFGameObjectBuilder CreateRankAnimationPrefabBuilder(JudgeResultCharaRankingDto rank)
    {
        var isDestroy = false;
        var builder = new VFPrefabBuilder()
        {
            NameAndDepth = Depth.RankImage,
            Prefab = new JudgeResultCharaPrefab(),
        };
        builder.AddSetting += gameObject =>
        {
            // キャラクターの演出
            CurrentAnimationController = gameObject.GetComponentInChildren<JudgeResultCharaAnimationController>();
            // Plan is passed as its integer value.
            CurrentAnimationController.ApproachType = (int)rank.Plan;
            CurrentAnimationController.VoteRank = rank.Rank;
            CurrentAnimationController.VoteNum = rank.VoteCount;
            CurrentAnimationController.CharaComment = rank.CharaComment;
            // Passes whichever Next button was built last.
            CurrentAnimationController.NextButton = NextButton;
            CurrentAnimationController.CharaNameTexture = rank.CharaNameImage.GetTexture();
            CurrentAnimationController.CharaBustUpTexture = rank.CharaImage.GetTexture();
            CurrentAnimationController.ApproachTitleTexture = rank.ApproachTitle.GetTexture();
            CurrentAnimationController.PlayFrameInAnimation();

            // 演出終了時に消去
            var animation = gameObject.GetComponentInChildren<VFAnimationController>();
            animation.OnAnimationEnd += () =>
            {
                isDestroy = true;
                // The check runs before the increment, so it matches the character just finished:
                // with three characters, index 2.
                if (CurrentRankIndex >= Dto.CharaRanking.Count - 1 && Dto.UserForecast == null)
                {
                    IsAnimationPanelDestroy = true;
                }
                // Incrementing hands the turn to the frame whose index matches next.
                CurrentRankIndex++;
            };
        };
        builder.IsDestroy += () => isDestroy;
        // Each finished character prefab is followed by a fresh Next button under the same parent,
        // which also replaces the NextButton field.
        builder.AfterDestroy += () => CreateNextButtonBuilder().Create(builder.Parent);
        return builder;
    }

    // ネームプレート
    private IVFGameObjectBuilder CreateCharaNameplateBuilder(IVFTexture nameplate)
    {
        var timer = 0f;
        return new VFGameObjectBuilder()
            {
                NameAndDepth = Depth.Nameplate,
                Texture = nameplate,
                Height = 70,
                Width = 314,
                Alpha = 0,
                UpdateAlpha = () =>
                {
                    if (timer > 0.2f)
                    {
                        return 1.0f;
                    }
                    timer += Time.deltaTime;
                    // Fades in along a square-root curve: at t = 0.05 s alpha is 0.5, and at 0.2 s
                    // it reaches 1 and stays there.
                    return (float)System.Math.Min(1.0f, System.Math.Sqrt(timer / 0.2f));
                },
            };
    }

    // Nextボタン
    private IVFGameObjectBuilder CreateNextButtonBuilder()
    {
        var builder = new VFButtonBuilder(gameObject => { NextButton = gameObject; })
        {
            NameAndDepth = Depth.Next,
            Depth = 55,
            Texture = JudgeResultEffectTexture.NextButton,
            Position = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_01,
        };
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;
        builder.OnClick += () =>
        {
            CurrentAnimationController.PlayFrameOutAnimation();
            // Counts as the last character once CurrentRankIndex reaches Count - 1, for example 2
            // with three characters.
            if (CurrentRankIndex >= Dto.CharaRanking.Count - 1)
            {
                if (Dto.UserForecast != null && Dto.UserForecast.Count > 0)
                {
                    // Destroying the rank popup triggers its AfterDestroy, which builds the
                    // forecast popup.
                    IsPopupDestroy = true;
                }
                else
                {
                    CreateOkButtonBuilder().Create(BasePanelObject);
                }
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateForecastPopupBaseBuilder()
    {
        // Captured in AddSetting so the delayed first user forecast can be attached to this popup.
        GameObject popup = null;
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.PopupBase;
        builder.Texture = JudgeResultEffectTexture.PopupBase;
        builder.Position = new VFPosition(0, 50, 0);
        builder.Width = 480;
        builder.Height = 599;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.AddSetting += gameObject =>
        {
            popup = gameObject;
            var texture = gameObject.GetComponent<UITexture>();
            texture.border = new Vector4(0, 113, 0, 167);
        };
        builder.Children.Add(CreateForecastBaseBuilder());
        for (var i = 0; i < Dto.ResultRanking.Count; i++)
        {
            // Result names are stacked 102 apart from y = -126: -126, -24 and 78 for three
            // entries.
            builder.Children.Add(CreateForecastResultBuilder(-126f + 102 * i, Dto.ResultRanking[i].NameImage));
        }
        // The first user forecast appears one second later and then chains the rest.
        VFSceneManager.SceneController.StartCoroutine(CreateUserForecast(() =>
        {
            CreateUserForecastBuilder().Create(popup);
        }));
        // Adds an OK button to the animation panel; with forecasts present it starts offscreen and
        // becomes the one handed to the success or miss controller.
        CreateOkButtonBuilder().Create(AnimationPanelObject);
        return builder;
    }

    private IVFGameObjectBuilder CreateForecastBaseBuilder()
    {
        return new VFGameObjectBuilder()
            {
                NameAndDepth = Depth.ForecastBase,
                Texture = JudgeResultEffectTexture.ForecastBg,
                Position = new VFPosition(6f, 51f, 0f),
                Height = 430,
                Width = 399,
            };
    }

    private IVFGameObjectBuilder CreateForecastResultBuilder(float posY, IVFTexture texture)
    {
        return new VFGameObjectBuilder()
            {
                NameAndDepth = Depth.Forecast,
                Texture = texture,
                Position = new VFPosition(111f, posY, 0f),
            };
    }

    /// <summary>
    /// Builds the user forecast at CurrentForecastIndex; its creation callback schedules, one
    /// second later, either the next forecast or the final outcome.
    /// </summary>
    private IVFGameObjectBuilder CreateUserForecastBuilder()
    {
        return new VFGameObjectBuilder(gameObject =>
            {
                // Reached on the last forecast: with three forecasts, index 2 schedules the
                // outcome instead of another forecast.
                if (CurrentForecastIndex >= Dto.UserForecast.Count - 1)
                {
                    VFSceneManager.SceneController.StartCoroutine(CreateUserForecast(() =>
                    {
                        if (Dto.IsForecastSuccess)
                        {
                            CreateSuccessPrefabBuilder().Create(AnimationPanelObject);
                        }
                        else
                        {
                            CreateMissPrefabBuilder().Create(AnimationPanelObject);
                        }
                        // A popup base fading to 0.8 alpha is added to the animation panel after
                        // the outcome prefab.
                        CreateAnimationPopupBaseBuilder().Create(AnimationPanelObject);
                    }));
                }
                else
                {
                    VFSceneManager.SceneController.StartCoroutine(CreateUserForecast(() =>
                    {
                        // The next forecast is placed as a sibling, under this one's parent.
                        CreateUserForecastBuilder().Create(gameObject.transform.parent.gameObject);
                    }));
                }
            })
            {
                NameAndDepth = Depth.Forecast,
                Texture = Dto.UserForecast[CurrentForecastIndex].NameImage,
                Position = new VFPosition(-53f, -126f + 102 * CurrentForecastIndex, 0f),
                Animation = new PopupRotateAnimation(),
            };
    }

    private IEnumerator CreateUserForecast(System.Action action)
    {
        // Waits one second, runs the action, then advances the forecast index, so builders made
        // inside the action still read the current index.
        yield return new WaitForSeconds(1);
        action();
        CurrentForecastIndex++;
    }

    private IVFGameObjectBuilder CreateAnimationPopupBaseBuilder()
    {
        var timer = 0f;
        var builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.PopupBase;
        builder.Texture = JudgeResultEffectTexture.PopupBase;
        builder.Position = new VFPosition(0f, 50f, 0f);
        builder.Width = 480;
        builder.Height = 599;
        builder.Alpha = 0;
        builder.SpriteType = UIBasicSprite.Type.Sliced;
        builder.AddSetting += gameObject =>
        {
            var texture = gameObject.GetComponent<UITexture>();
            texture.border = new Vector4(0, 113, 0, 167);
        };
        builder.UpdateAlpha += () =>
        {
            if (timer > 0.5f)
            {
                return 0.8f;
            }
            timer += Time.deltaTime;
            // Linear fade: at t = 0.25 s alpha is 0.4, reaching 0.8 at 0.5 s and holding there.
            return 0.8f * (float)System.Math.Min(1, timer / 0.5f);
        };
        return builder;
    }

    // 成功演出 Prefab (予想的中)
    private IVFGameObjectBuilder CreateSuccessPrefabBuilder()
    {
        var builder = new VFPrefabBuilder()
        {
            NameAndDepth = Depth.Perfect,
            Prefab = new JudgeResultSuccessPrefab(),
        };
        builder.AddSetting += gameObject =>
        {
            var animation = gameObject.GetComponentInChildren<JudgeResultRankSuccessAnimationController>();
            // Reward rarity, thumbnail and the latest OK button are given to the controller before
            // PlayAnimation starts it.
            animation.ZukanRarity = Dto.RewardRarity;
            animation.ZukanThumbTexture = Dto.RewardThumbnail.GetTexture();
            animation.NextButton = OKButton;
            animation.PlayAnimation();
        };
        return builder;
    }

    // 失敗演出 Prefab (予想はずれた)
    private IVFGameObjectBuilder CreateMissPrefabBuilder()
    {
        var builder = new VFPrefabBuilder()
        {
            NameAndDepth = Depth.Miss,
            Prefab = new JudgeResultMissPrefab(),
        };
        builder.AddSetting += gameObject =>
        {
            // Set up the same way as the success prefab, using the miss controller.
            var animation = gameObject.GetComponentInChildren<JudgeResultRankMissAnimationController>();
            animation.ZukanRarity = Dto.RewardRarity;
            animation.ZukanThumbTexture = Dto.RewardThumbnail.GetTexture();
            animation.NextButton = OKButton;
            animation.PlayAnimation();
        };
        return builder;
    }
}
