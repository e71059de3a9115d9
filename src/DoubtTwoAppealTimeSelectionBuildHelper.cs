/*
 * Builds the appeal-time selection screen: a panel with a question label and three choice buttons
 * (A, B and C), plus a separate looping LWF panel. Each builder's constructor callback stores the
 * created GameObject in the shared SessionManager.DoubtTwoAppealTime session. Clicking a choice
 * records which one was picked and the ids read from that choice's JSON, then calls
 * DoubtTwoAppealTimeHelper.GetResultOfAppeal. The IsDestroy delegates of both panels return the
 * session's IsSelectionDestroy flag. The selection panel's AfterDestroy resets that flag and
 * clears the stored object references.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Lwf;

public class DoubtTwoAppealTimeSelectionBuildHelper
{
    /// <summary>
    /// Prepares session state for a new selection round and returns the selection animation
    /// controller to its local origin.
    /// </summary>
    public void Create()
    {
        // The IsDestroy delegates of both panels return this flag. If it were still true from an
        // earlier round, they would report true as soon as they were checked.
        SessionManager.DoubtTwoAppealTime.IsSelectionDestroy = false;
        DoubtTwoAppealTimeAnimationBuildHelper.SelectionAnimationController.gameObject.transform.localPosition = Vector3.zero;
    }

    #region パネル作成

    /// <summary>
    /// Children are added in a fixed order: the question label, then buttons A, B and C. The label
    /// and each button read their text and ids from the session when they are built, so Body and
    /// the Choice*Info dictionaries must be set before this call.
    /// </summary>
    public IVFPanelBuilder CreateAppealTimeSelectionPanel()
    {
        var vfPanelBuilder = new VFPanelBuilder();
        // The panel uses PanelDepth.AppealTimeSelection, while the character animation panel uses
        // PanelDepth.AppealTimeLwf.
        vfPanelBuilder.NameAndDepth = PanelDepth.AppealTimeSelection;

        vfPanelBuilder.Children.Add(CreateQuestionTextLabelBuilder());

        vfPanelBuilder.Children.Add(CreateChoiceAButtonBuilder());
        vfPanelBuilder.Children.Add(CreateChoiceBButtonBuilder());
        vfPanelBuilder.Children.Add(CreateChoiceCButtonBuilder());

        vfPanelBuilder.IsDestroy += () =>
            {
                return SessionManager.DoubtTwoAppealTime.IsSelectionDestroy;
            };

        // Character is cleared here even though the LWF panel's builder is the one that stores it.
        // After this runs, the session holds none of the five screen objects, and the flag is back
        // to false for the next round.
        vfPanelBuilder.AfterDestroy += () =>
            {
                SessionManager.DoubtTwoAppealTime.IsSelectionDestroy = false;
                SessionManager.DoubtTwoAppealTime.Balloon = null;
                SessionManager.DoubtTwoAppealTime.Character = null;
                SessionManager.DoubtTwoAppealTime.ChoiceA = null;
                SessionManager.DoubtTwoAppealTime.ChoiceB = null;
                SessionManager.DoubtTwoAppealTime.ChoiceC = null;
            };

        return vfPanelBuilder;
    }

    /// <summary>
    /// The values are 0 to 3 in declaration order. The children here use only Button for the choice
    /// buttons and Label for all text labels.
    /// </summary>
    private enum Depth
    {
        QuestionBase,
        Target,
        Button,
        Label,
    }

    #region オブジェクト作成

    /// <summary>
    /// 質問
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateQuestionTextLabelBuilder()
    {
        // The question text comes from the session's Body. The label starts at
        // ScreenUtil.OffscreenPosition, and its created object is kept as Balloon.
        return new VFLabelBuilder(gameObject => { SessionManager.DoubtTwoAppealTime.Balloon = gameObject; })
               {
                   NameAndDepth = Depth.Label,
                   Message = new VFMessage(SessionManager.DoubtTwoAppealTime.Body),
                   Font = ResourceFont.MainFont,
                   FontSize = 25,
                   Height = 80,
                   Width = 400,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 3,
                   FontColor = Color.black,
                   LocalPosition = ScreenUtil.OffscreenPosition
               };
    }

    /// <summary>
    /// 選択肢A
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateChoiceAButtonBuilder()
    {
        // Button A starts at the offscreen position, plays SE_03 and is stored as ChoiceA. Its
        // text label is its child.
        var vfButtonBuilder = new VFButtonBuilder(gameObject => { SessionManager.DoubtTwoAppealTime.ChoiceA = gameObject; })
                              {
                                  NameAndDepth = Depth.Button,
                                  Texture = DoubtTwoAppealTimeTexture.ChoiceAButton,
                                  LocalPosition = ScreenUtil.OffscreenPosition,
                                  SE = ResourceSE.SE_03,
                              };

        // The child label is placed at (35, 0, 0) relative to the button rather than offscreen, so
        // it moves with its parent.
        vfButtonBuilder.Children.Add(CreateChoiceATextLabelBuilder());

        vfButtonBuilder.OnClick += () =>
            {
                // The session fields are written before GetResultOfAppeal is called, so that call
                // sees the values for this click.
                SessionManager.DoubtTwoAppealTime.MaskValidFlag = true;

                // Choice is the index of the picked button: 0 for A, 1 for B, 2 for C.
                SessionManager.DoubtTwoAppealTime.Choice = 0;

                // If the key is missing from ChoiceAInfo, GetInt returns its default, so
                // QuestionId becomes 0. ChosenChoiceId falls back to 0 in the same way.
                SessionManager.DoubtTwoAppealTime.QuestionId = SessionManager.DoubtTwoAppealTime.ChoiceAInfo
                                                                             .GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_question_id,
                                                                                     0);
                SessionManager.DoubtTwoAppealTime.ChosenChoiceId = SessionManager.DoubtTwoAppealTime.ChoiceAInfo
                                                                                .GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_choice_id,
                                                                                        0);

                // Called last, once Choice, QuestionId and ChosenChoiceId all hold the values for
                // button A.
                DoubtTwoAppealTimeHelper.GetResultOfAppeal();
            };

        return vfButtonBuilder;
    }

    private IVFGameObjectBuilder CreateChoiceATextLabelBuilder()
    {
        // The label text is the "body" entry of ChoiceAInfo, or an empty string when that entry is
        // absent. It fits up to two lines in a 300-wide area.
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.Label,
                   Message = new VFMessage(SessionManager.DoubtTwoAppealTime.ChoiceAInfo.GetString(DoubtTwoAppealTimeHelper.JsonKey.body, string.Empty)),
                   Font = ResourceFont.MainFont,
                   FontSize = 16,
                   Height = 50,
                   Width = 300,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 2,
                   FontColor = Color.black,
                   LocalPosition = new VFPosition(35, 0, 0),
               };
    }

    /// <summary>
    /// 選択肢B
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateChoiceBButtonBuilder()
    {
        var vfButtonBuilder = new VFButtonBuilder(gameObject => { SessionManager.DoubtTwoAppealTime.ChoiceB = gameObject; })
                              {
                                  // This button differs from A and C in one setting: it uses a
                                  // sliced sprite.
                                  NameAndDepth = Depth.Button,
                                  Texture = DoubtTwoAppealTimeTexture.ChoiceBButton,
                                  SpriteType = UIBasicSprite.Type.Sliced,
                                  LocalPosition = ScreenUtil.OffscreenPosition,
                                  SE = ResourceSE.SE_03,
                              };

        vfButtonBuilder.Children.Add(CreateChoiceBTextLabelBuilder());

        vfButtonBuilder.OnClick += () =>
            {
                SessionManager.DoubtTwoAppealTime.MaskValidFlag = true;

                // B maps to index 1. The ids below are read from ChoiceBInfo with the same 0
                // fallback.
                SessionManager.DoubtTwoAppealTime.Choice = 1;

                SessionManager.DoubtTwoAppealTime.QuestionId = SessionManager.DoubtTwoAppealTime.ChoiceBInfo
                                                                             .GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_question_id,
                                                                                     0);
                SessionManager.DoubtTwoAppealTime.ChosenChoiceId = SessionManager.DoubtTwoAppealTime.ChoiceBInfo
                                                                                .GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_choice_id,
                                                                                        0);

                DoubtTwoAppealTimeHelper.GetResultOfAppeal();
            };

        return vfButtonBuilder;
    }

    private IVFGameObjectBuilder CreateChoiceBTextLabelBuilder()
    {
        // Same layout as choice A's label, with its text taken from ChoiceBInfo.
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.Label,
                   Message = new VFMessage(SessionManager.DoubtTwoAppealTime.ChoiceBInfo.GetString(DoubtTwoAppealTimeHelper.JsonKey.body, string.Empty)),
                   Font = ResourceFont.MainFont,
                   FontSize = 16,
                   Height = 50,
                   Width = 300,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 2,
                   FontColor = Color.black,
                   LocalPosition = new VFPosition(35, 0, 0),
               };
    }

    /// <summary>
    /// 選択肢C
    /// </summary>
    /// <returns></returns>
    private IVFGameObjectBuilder CreateChoiceCButtonBuilder()
    {
        var vfButtonBuilder = new VFButtonBuilder(gameObject => { SessionManager.DoubtTwoAppealTime.ChoiceC = gameObject; })
                              {
                                  NameAndDepth = Depth.Button,
                                  Texture = DoubtTwoAppealTimeTexture.ChoiceCButton,
                                  LocalPosition = ScreenUtil.OffscreenPosition,
                                  SE = ResourceSE.SE_03,
                              };

        vfButtonBuilder.Children.Add(CreateChoiceCTextLabelBuilder());

        vfButtonBuilder.OnClick += () =>
            {
                SessionManager.DoubtTwoAppealTime.MaskValidFlag = true;

                // C maps to index 2. The ids below are read from ChoiceCInfo.
                SessionManager.DoubtTwoAppealTime.Choice = 2;

                SessionManager.DoubtTwoAppealTime.QuestionId = SessionManager.DoubtTwoAppealTime.ChoiceCInfo
                                                                             .GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_question_id,
                                                                                     0);
                SessionManager.DoubtTwoAppealTime.ChosenChoiceId = SessionManager.DoubtTwoAppealTime.ChoiceCInfo
                                                                                .GetInt(DoubtTwoAppealTimeHelper.JsonKey.m_doubt2_appeal_time_choice_id,
                                                                                        0);

                DoubtTwoAppealTimeHelper.GetResultOfAppeal();
            };

        return vfButtonBuilder;
    }

    private IVFGameObjectBuilder CreateChoiceCTextLabelBuilder()
    {
        // Same layout as choice A's label, with its text taken from ChoiceCInfo.
        return new VFLabelBuilder
               {
                   NameAndDepth = Depth.Label,
                   Message = new VFMessage(SessionManager.DoubtTwoAppealTime.ChoiceCInfo.GetString(DoubtTwoAppealTimeHelper.JsonKey.body, string.Empty)),
                   Font = ResourceFont.MainFont,
                   FontSize = 16,
                   Height = 50,
                   Width = 300,
                   Alignment = NGUIText.Alignment.Center,
                   MaxLine = 2,
                   FontColor = Color.black,
                   LocalPosition = new VFPosition(35, 0, 0),
               };
    }

    #endregion

    #region テレビ画面上部

    /// <summary>
    /// Builds the character animation panel, and the created object is stored as Character. The LWF
    /// resource is named by the session's SwfFileName and loaded from the persistent download
    /// directory. IsRepeat is true, so the animation repeats.
    /// </summary>
    public IVFPanelBuilder CreateAppealTargetSwfPanelBuilder()
    {
        var vfLwfBuilder = new VFLwfBuilder(gameObject => { SessionManager.DoubtTwoAppealTime.Character = gameObject; });

        vfLwfBuilder.NameAndDepth = PanelDepth.AppealTimeLwf;
        vfLwfBuilder.Lwf = new VFResourceLwf(SessionManager.DoubtTwoAppealTime.SwfFileName, VFDownloadDirectory.Persistent);
        vfLwfBuilder.IsRepeat = true;

        // This panel reads the same flag as the selection panel, so setting IsSelectionDestroy to
        // true affects both. It has no AfterDestroy of its own; the flag and the Character
        // reference are reset by the selection panel's AfterDestroy.
        vfLwfBuilder.IsDestroy += () =>
            {
                return SessionManager.DoubtTwoAppealTime.IsSelectionDestroy;
            };

        return vfLwfBuilder;
    }

    #endregion

    #endregion
}
