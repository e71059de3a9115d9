/*
 * Builds the Motedo mission screen, choosing between a cleared and an uncleared layout. The
 * cleared layout is used when the user's MotedoScore is at least the story's HurdleMotedoScore and
 * the tutorial step TUTORIAL_TD12 is not active. PanelList assembles the panels: a start-animation
 * mask panel only while IsStartAnimationEnd is false, then header, footer and background. Three
 * static flags carry state between builds. The end of the start prefab's animation sets
 * IsStartAnimationEnd and AnimationDestroyFlag, which lets the mask panel be destroyed, while
 * SceneDestroyFlag gates the background panel. The current-score and shortfall labels poll session
 * values through UpdateText and return new text only when the value changes.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LANNEZO.Core;
using Object = UnityEngine.Object;

/// <summary>
/// モテ度ミッションの画面
/// </summary>
public class MotedoMissionScene : AbstractVFScene
{
      /// <summary>
      /// Reset to false when the mask panel is built and set true when the start animation ends, so
      /// a later read of PanelList leaves the mask panel out.
      /// </summary>
      public static bool IsStartAnimationEnd;
      /// <summary>
      /// Returned by the mask panel's IsDestroy, so the mask panel is torn down once the start
      /// animation has finished.
      /// </summary>
      public static bool AnimationDestroyFlag;
      /// <summary>
      /// Returned by the background panel's IsDestroy and set back to false by its AfterDestroy and
      /// by Init; no code in this class sets it true.
      /// </summary>
      public static bool SceneDestroyFlag;

      /// <summary>
      /// Each value is passed as NameAndDepth to one child builder of this screen.
      /// </summary>
      enum Depth
      {
            Background,
            CurrentMotedoScoreLabel,
            RequiredMotedoScoreLabel,
            DiffMotedoScoreLabel,
            ChallengeButton,
            Charm,
            BirgainCornerButton,
            AppealTimeButton,
            MotedoShopButton,
            AnimationPrefab,
            AnimationMask
      }

      public override IVFResourceBGM BGM
      {
            get
            {
                  return ResourceBGM.BGM01;
            }
      }

      public override IList<IVFPanelBuilder> PanelList
      {
            get
            {
                  // The mask panel, when needed, is added before the header, footer and
                  // background.
                  var builderList = new List<IVFPanelBuilder>();

                  //アニメーションが途中だったらMaskPanelを追加
                  if(!IsStartAnimationEnd)
                  {
                        // Building this panel also resets both animation flags to false.
                        builderList.Add(CreateStartAnimationMaskPanelBuilder());
                  }

                  //ヘッダー追加
                  builderList.Add(HeaderBuildHelper.CreateStoryHeaderPanel());

                  //フッター追加
                  builderList.Add(FooterBuildHelper.CreateFooterPanel(FooterBuildHelper.FooterType.Story,
                        FooterBuildHelper.MotedoMissionSceneState));

                  builderList.Add(CreateBackgroundPanel());

                  return builderList;
            }
      }

      public override void Init()
      {
            // Starts every entry with the background panel not marked for destruction.
            SceneDestroyFlag = false;

            // The between-story flag is consumed here, so it applies only to the first scene
            // entered after it was set.
            if (SessionManager.Story.IsFromBetweenStory)
                  SessionManager.Story.IsFromBetweenStory = false;
      }

      /// <summary>
      /// 背景Panelを返す
      /// </summary>
      IVFPanelBuilder CreateBackgroundPanel()
      {
            // チュートリアルだったら生成
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
                  MotedoMissionTutorialHelper.Create();

            // In the tutorial step, the tutorial helper is created before this panel is built.
            var panel = new VFPanelBuilder()
            {
                  NameAndDepth = PanelDepth.Background,
                  Children = { CreateMotedoMissionBuilder() }
            };
            // The delegate is evaluated by the panel, so the panel follows the flag's current
            // value rather than its value at build time.
            panel.IsDestroy += () => SceneDestroyFlag;
            panel.AfterDestroy += () => SceneDestroyFlag = false;

            return panel;
      }

      /// <summary>
      /// モテ度ミッションのビルダーを返す
      /// </summary>
      IVFGameObjectBuilder CreateMotedoMissionBuilder()
      {
            // Full-screen base object. The bargain corner button is always added, and the branch
            // below adds the parts for the chosen state.
            var builder = new VFGameObjectBuilder
            {
                  NameAndDepth = Depth.Background,
                  Height = (int)ScreenUtil.DisplayHeight,
                  Width = (int)ScreenUtil.DisplayWidth,
                  Position = new VFPosition(0, 0, 0),
                  Children = { CreateBirgainCornerButtonBuilder() }
            };

            // The tutorial always gets the uncleared layout, whatever the score. Otherwise, with a
            // hurdle of 1000, a score of 999 gives uncleared and a score of 1000 gives cleared,
            // since equality counts as met.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
                  UnClearPartSetting(builder);
            else if (SessionManager.Story.HurdleMotedoScore > SessionManager.UserStatus.MotedoScore)
                  UnClearPartSetting(builder);
            else
                  ClearPartsSetting(builder);

            return builder;
      }

      /// <summary>
      /// 条件を満たした状態のパーツを設定する
      /// </summary>
      void ClearPartsSetting(VFGameObjectBuilder builder)
      {
            // The cleared layout has a challenge button and a charm and no shortfall label. Its
            // score labels sit at y 45.
            builder.Sprite = MotedoMissionAtlas.BgClear;

            builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder(new VFPosition(107, 45, 0)));
            builder.Children.Add(CreateRequiredMotedoScoreLabelBuilder(new VFPosition(-111, 45, 0)));

            builder.Children.Add(CreateChallengeButtonBuilder());
            builder.Children.Add(CreateCharmBuilder());
      }
      /// <summary>
      /// 条件を満たしていない状態のパーツを設定する
      /// </summary>
      void UnClearPartSetting(VFGameObjectBuilder builder)
      {
            // The uncleared score labels sit higher, at y 85, than in the cleared layout. The
            // shortfall label goes below them at y 31.
            builder.Sprite = MotedoMissionAtlas.BgUnClear;

            builder.Children.Add(CreateCurrentMotedoScoreLabelBuilder(new VFPosition(117, 85, 0)));
            builder.Children.Add(CreateRequiredMotedoScoreLabelBuilder(new VFPosition(-121, 85, 0)));
            builder.Children.Add(CreateDiffMotedoScoreLabelBuilder(new VFPosition(-51, 31, 0)));

            builder.Children.Add(CreateAppealTimeButtonBuilder());
            builder.Children.Add(CreateMotedoShopButtonBuilder());
      }
      /// <summary>
      /// お守りパーツのビルダーを返す
      /// </summary>
      IVFGameObjectBuilder CreateCharmBuilder()
      {
            return new VFGameObjectBuilder
            {
                  NameAndDepth = Depth.Charm,
                  Sprite = MotedoMissionAtlas.Charm,
                  Position = new VFPosition(142.5f, -93.5f, 0),
            };
      }

      /// <summary>
      /// 必要なモテ度ラベルのビルダーを返す
      /// </summary>
      IVFGameObjectBuilder CreateRequiredMotedoScoreLabelBuilder(VFPosition position)
      {
            // The required score is read once when the builder is created and has no UpdateText,
            // so it stays fixed for this builder.
            return new VFLabelBuilder
            {
                  NameAndDepth = Depth.RequiredMotedoScoreLabel,
                  Message = new VFMessage(StringUtil.FormatNumber(SessionManager.Story.HurdleMotedoScore)),
                  Position = position,
                  Font = ResourceFont.MainFont,
                  FontSize = 24,
                  FontColor = Color.gray,
                  Width = 285,
                  Height = 100,
                  Alignment = NGUIText.Alignment.Center,
                  MaxLine = 1,
                  Overflow = UILabel.Overflow.ShrinkContent
            };
      }

      /// <summary>
      /// 表示されている現在のモテ度ラベルビルダーを返す
      /// </summary>
      IVFGameObjectBuilder CreateCurrentMotedoScoreLabelBuilder(VFPosition position)
      {
            // Local cache captured by the UpdateText closure below, so each label keeps its own
            // last shown score.
            int currentMotedoScore = SessionManager.UserStatus.MotedoScore;
            var label = new VFLabelBuilder
            {
                  NameAndDepth = Depth.CurrentMotedoScoreLabel,
                  Message = new VFMessage(StringUtil.FormatNumber(currentMotedoScore)),
                  Position = position,
                  Font = ResourceFont.MainFont,
                  FontSize = 24,
                  FontColor = Color.magenta,
                  Width = 285,
                  Height = 100,
                  Alignment = NGUIText.Alignment.Center,
                  MaxLine = 1,
                  Overflow = UILabel.Overflow.ShrinkContent
            };
            // Returns null while the session score equals the cached one. On a change it stores
            // the new score and returns its formatted text.
            label.UpdateText += () =>
            {
                  if (currentMotedoScore == SessionManager.UserStatus.MotedoScore)
                        return null;

                  currentMotedoScore = SessionManager.UserStatus.MotedoScore;
                  return new VFMessage(StringUtil.FormatNumber(currentMotedoScore));
            };

            return label;
      }

      IVFGameObjectBuilder CreateDiffMotedoScoreLabelBuilder(VFPosition position)
      {
            // The shortfall is clamped at zero. For example, a hurdle of 1000 and a score of 1200
            // gives -200, which is shown as 0.
            int diffMotedoScore = SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.MotedoScore;
            if (diffMotedoScore < 0)
                  diffMotedoScore = 0;

            var label = new VFLabelBuilder
            {
                  NameAndDepth = Depth.DiffMotedoScoreLabel,
                  Message = new VFMessage(StringUtil.FormatNumber(diffMotedoScore)),
                  Position = position,
                  Font = ResourceFont.MainFont,
                  FontSize = 24,
                  FontColor = Color.magenta,
                  Width = 220,
                  Height = 100,
                  Alignment = NGUIText.Alignment.Center,
                  MaxLine = 1,
                  Overflow = UILabel.Overflow.ShrinkContent
            };
            label.UpdateText += () =>
            {
                  // Compares the cached value with the current unclamped difference and recomputes
                  // and re-clamps when they differ.
                  if (diffMotedoScore == SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.MotedoScore)
                        return null;

                  diffMotedoScore = SessionManager.Story.HurdleMotedoScore - SessionManager.UserStatus.MotedoScore;
                  if (diffMotedoScore < 0)
                        diffMotedoScore = 0;

                  return new VFMessage(StringUtil.FormatNumber(diffMotedoScore));
            };

            return label;
      }



      /// <summary>
      /// 挑戦ボタンのビルダーを返す
      /// </summary>
      IVFGameObjectBuilder CreateChallengeButtonBuilder()
      {
            var button = new VFButtonBuilder()
            {
                  NameAndDepth = Depth.ChallengeButton,
                  Sprite = MotedoMissionAtlas.Challenge,
                  Position = new VFPosition(1, -85, 0),
                  Hover = Color.white,
                  Pressed = Color.white,
                  Normal = Color.white,
                  SE = ResourceSE.SE_01
            };
            // Applies the shared pressed scale-up effect to the button's GameObject when it is set
            // up.
            button.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
            button.OnClick += () =>
            {
                  // Clicking the challenge button hands control to
                  // MotedoMissionBuildHelper.ClearAnimation.
                  MotedoMissionBuildHelper.ClearAnimation();
            };

            return button;
      }

      /// <summary>
      /// 裏技へのを返す
      /// </summary>
      IVFGameObjectBuilder CreateBirgainCornerButtonBuilder()
      {
            // No sprite is set here; a texture is chosen below according to the incentive flags.
            var button = new VFButtonBuilder()
            {
                  NameAndDepth = Depth.BirgainCornerButton,
                  Position = new VFPosition(2, -259, 0),
            };
            //裏技を所持してなくて解放状態だったら裏技ページへ飛ぶボタン
            if (SessionManager.UserStatus.SubmissionFlag == false && SessionManager.UserStatus.IncentiveOpenFlag == true)
            {
                  // Shown when SubmissionFlag is false and IncentiveOpenFlag is true. Only this
                  // case gets a click handler, which opens the bargain corner.
                  button.Texture = new DlTexture("button_motedomission_link_incentive.png");
                  button.OnClick += () =>
                  {
                        var buildHelper = new ShopBuildHelper();
                        buildHelper.CreateBirgainCorner(false);
                  };
            }
            else
            {
                  // The other case gets no click handler. Its off texture depends on the same
                  // hurdle check as the layout choice.
                  button.Hover = Color.white;
                  button.Pressed = Color.white;
                  button.Normal = Color.white;

                  if (SessionManager.Story.HurdleMotedoScore > SessionManager.UserStatus.MotedoScore)
                        button.Texture = MotedoMissionTexture.UnclearIncentiveOff;
                  else
                        button.Texture = MotedoMissionTexture.ClearIncentiveOff;
            }

            // The enabled state is a delegate, checked against RegStep cast to int, so it follows
            // changes to RegStep after the build.
            button.IsEnabled = () => (int)SessionManager.UserStatus.RegStep >= 160;

            return button;
      }

      /// <summary>
      /// アピールするボタンを返す
      /// </summary>
      IVFGameObjectBuilder CreateAppealTimeButtonBuilder()
      {
            var button = new VFButtonBuilder()
            {
                  NameAndDepth = Depth.AppealTimeButton,
                  Sprite = MotedoMissionAtlas.AppealTime,
                  Position = new VFPosition(-116.5f, -80.5f, 0),
                  Hover = Color.white,
                  Pressed = Color.white,
                  Normal = Color.white,
                  SE = ResourceSE.SE_01
            };
            button.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
            button.OnClick += () =>
            {
                  // Moves to the appeal-time scene. In the tutorial step it also advances the
                  // tutorial to TD12WaitTriggerMoveScene.
                  Scene.AppealTime.Move();
                  if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
                        MotedoMissionTutorialHelper.SetTutorialNumber(
                              MotedoMissionTutorialHelper.TutorialMotedoMission.TD12WaitTriggerMoveScene);
            };

            // Passes the OnClick delegate value to the tutorial helper for TD12Arrow1. This must
            // come after the handler is added with +=, because the value is read at this point.
            if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
                  MotedoMissionTutorialHelper.SetOnClickAction(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow1,
                        button.OnClick);

            return button;
      }

      /// <summary>
      /// モテ度ショップボタンビルダーを返す
      /// </summary>
      IVFGameObjectBuilder CreateMotedoShopButtonBuilder()
      {
            var button = new VFButtonBuilder()
            {
                  NameAndDepth = Depth.MotedoShopButton,
                  Sprite = MotedoMissionAtlas.MotedoShop,
                  Position = new VFPosition(130, -68, 0),
                  Hover = Color.white,
                  Pressed = Color.white,
                  Normal = Color.white,
                  SE = ResourceSE.SE_01
            };
            button.AddSetting += gameObject => ButtonUtility.PressedScaleUpEffect(gameObject);
            button.OnClick += () =>
            {
                  // Both shop tab selection flags are cleared before the Motedo shop is built.
                  var buildHelper = new ShopBuildHelper();
                  SessionManager.Shop.IsEventMotedoTabSelect = false;
                  SessionManager.Shop.IsStaminaTabSelect = false;
                  buildHelper.CreateMotedoShop(false);
            };

            return button;
      }

      /// <summary>
      /// 最初の演出を会場するMaskパネルを返す
      /// </summary>
      IVFPanelBuilder CreateStartAnimationMaskPanelBuilder()
      {
            // Clears both flags so the mask stays up and PanelList keeps including it until the
            // new animation ends.
            IsStartAnimationEnd = false;
            AnimationDestroyFlag = false;
            var panel = new VFPanelBuilder()
            {
                  NameAndDepth = PanelDepth.AnimationBehindHeaderAndFooter,
                  Position = new VFPosition(0, 0, 0),
                  Children =
                  {
                        CreateStartPrefabBuilder(),
                        (IVFGameObjectBuilder)CreateAnimationMaskPanel()
                  }
            };
            // The panel is destroyed once the start animation's end handler sets
            // AnimationDestroyFlag.
            panel.IsDestroy += () => AnimationDestroyFlag;

            return panel;
      }

      /// <summary>
      /// 最初の演出で使用するPrefabのビルダーを返す
      /// </summary>
      IVFGameObjectBuilder CreateStartPrefabBuilder()
      {
            var prefab = new MotedoMissionStartPrefab();
            // Runs with the instantiated prefab. It hooks the animation-end event from the child
            // VFAnimationController and starts playback of the child Animation.
            var builder = new VFPrefabBuilder(gameObject =>
            {
                  VFAnimationController controller = gameObject.GetComponentInChildren<VFAnimationController>();
                  controller.OnAnimationEnd += () =>
                  {
                        // Both flags are set together. The mask panel is then destroyed and later
                        // PanelList reads skip it.
                        IsStartAnimationEnd = true;
                        AnimationDestroyFlag = true;
                        //チュートリアル
                        Debug.Log("MotedoMission CreateStartPrefabBuilder RegStep : " + SessionManager.UserStatus.RegStep);
                        if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
                              MotedoMissionTutorialHelper.SetTutorialNumber(MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Popup1);
                  };
                  Animation animation = gameObject.GetComponentInChildren<Animation>();
                  // The coroutine runs on VFSceneManager.SceneController through StartCoroutine.
                  VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine(animation));
            })
            {
                  Prefab = prefab,
                  NameAndDepth = Depth.AnimationPrefab
            };
            // Keeps the prefab's scale fixed at one on every scale update.
            builder.UpdateScale += () => Vector3.one;

            return builder;
      }

      /// <summary>
      /// アニメーション用のMaskパネルを返す
      /// </summary>
      IVFPanelBuilder CreateAnimationMaskPanel()
      {
            return new VFPanelBuilder
            {
                  NameAndDepth = PanelDepth.EffectMask,
                  Position = new VFPosition(0, 0, 0),
                  Children = { CreateAnimationMaskBuilder() }
            };
      }

      /// <summary>
      /// Full-screen object with no sprite, sized to the display, placed under the EffectMask
      /// panel.
      /// </summary>
      IVFGameObjectBuilder CreateAnimationMaskBuilder()
      {
            return new VFGameObjectBuilder
            {
                  NameAndDepth = Depth.AnimationMask,
                  Height = (int)ScreenUtil.DisplayHeight,
                  Width = (int)ScreenUtil.DisplayWidth
            };
      }

      static IEnumerator AnimationCoroutine(Animation animation)
      {
            // Waits 0.05 seconds, then plays the Animation's assigned clip by its name.
            yield return new WaitForSeconds(0.05f);
            animation.Play(animation.clip.name);
      }
}
