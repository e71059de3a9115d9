/*
 * Builds the appeal-time selection screen: one panel with a question label and three choice
 * buttons, plus a repeating LWF panel when QuestionType is 2. Each builder's callback stores its
 * created GameObject in SessionManager.DoubtThreeAppealTime, so other code reaches the screen's
 * objects through that shared session. Both panels are torn down when the session's
 * IsSelectionDestroy becomes true. The session's Body, ChoiceAInfo/BInfo/CInfo and SwfFileName
 * must be set before Create, because the builders read them when they are constructed. A click on
 * a choice records that choice in the session and then calls
 * DoubtThreeAppealTimeHelper.GetResultOfAppeal.
 */
using System;
using UnityEngine;
using LANNEZO.Core;
using LANNEZO.Lwf;

/// <summary>
/// ダウト3 訴え時間選択画面の生成を担います。
/// </summary>
public class DoubtThreeAppealTimeSelectionBuildHelper
{
    /// <summary>
    /// 構築メソッド
    /// </summary>
    public void Create()
    {
        // Clear the shared destroy flag first; both IsDestroy checks below read it, so a true
        // value left from an earlier screen would report the new panels as destroyed.
        SessionManager.DoubtThreeAppealTime.IsSelectionDestroy = false;

        // Drop references from any earlier screen; they stay null until the builder callbacks
        // below store the newly created objects.
        SessionManager.DoubtThreeAppealTime.Balloon = null;
        SessionManager.DoubtThreeAppealTime.Character = null;
        SessionManager.DoubtThreeAppealTime.ChoiceA = null;
        SessionManager.DoubtThreeAppealTime.ChoiceB = null;
        SessionManager.DoubtThreeAppealTime.ChoiceC = null;

        // Building the panel builder also builds every child builder, so the label and button
        // texts are read from the session at this point.
        CreateAppealTimeSelectionPanel().Create();

        // Only QuestionType 2 gets the character LWF panel; for any other value Character stays
        // null after Create.
        if (SessionManager.DoubtThreeAppealTime.QuestionType == 2) {

            // 訴え対象用 Swf 読み込み
            CreateAppealTargetSwfPanelBuilder().Create();
        }

        // 訴え対象選択アニメーション ロード
        DoubtThreeAppealTimeAnimationBuildHelper.LoadSelectionAnimation();
    }

    /// <summary>
    /// 訴え時間選択画面の PanelBuilder を生成します。
    /// </summary>
    /// <returns>訴え時間選択画面の PanelBuilder</returns>
    private IVFPanelBuilder CreateAppealTimeSelectionPanel()
    {
        // The label is listed before the buttons, and Depth gives labels 3 and buttons 2, so text
        // draws above the button sprites.
        var builder = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.AppealTimeSelection,
            Children = {
                CreateQuestionTextLabelBuilder(),
                CreateChoiceAButtonBuilder(),
                CreateChoiceBButtonBuilder(),
                CreateChoiceCButtonBuilder()
            }
        };
        // This flag is shared with the LWF panel's check, so setting IsSelectionDestroy to true
        // removes both panels through a single value.
        builder.IsDestroy += () => SessionManager.DoubtThreeAppealTime.IsSelectionDestroy;
        // After destruction, reset the flag and references so the next Create starts clean and no
        // code keeps destroyed GameObjects.
        builder.AfterDestroy += () => {
            SessionManager.DoubtThreeAppealTime.IsSelectionDestroy = false;

            SessionManager.DoubtThreeAppealTime.Balloon = null;
            SessionManager.DoubtThreeAppealTime.Character = null;
            SessionManager.DoubtThreeAppealTime.ChoiceA = null;
            SessionManager.DoubtThreeAppealTime.ChoiceB = null;
            SessionManager.DoubtThreeAppealTime.ChoiceC = null;
        };
        return builder;
    }

    #region 問答文

    /// <summary>
    /// 問答文の IVFGameObjectBuilder を生成します。
    /// </summary>
    /// <returns>問答文の IVFGameObjectBuilder</returns>
    private IVFGameObjectBuilder CreateQuestionTextLabelBuilder()
    {
        // The callback gets the created label object and exposes it to other code as Balloon.
        var builder = new VFLabelBuilder(gameObject => {
            SessionManager.DoubtThreeAppealTime.Balloon = gameObject;
        })
        {
            // Sized 400 by 80 with at most 3 centred lines; it starts at
            // ScreenUtil.OffscreenPosition, so it is out of view until something moves it.
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.DoubtThreeAppealTime.Body),
            Font = ResourceFont.MainFont,
            FontSize = 25,
            Height = 80,
            Width = 400,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 3,
            FontColor = Color.black,
            LocalPosition = ScreenUtil.OffscreenPosition
        };
        return builder;
    }
    #endregion

    #region 選択肢

    #region A

    /// <summary>
    /// A ボタンの IVFGameObjectBuilder を生成します。
    /// </summary>
    /// <returns>A ボタンの IVFGameObjectBuilder</returns>
    private IVFGameObjectBuilder CreateChoiceAButtonBuilder()
    {
        // The callback stores the created button as ChoiceA; like the label, it starts off screen.
        var builder = new VFButtonBuilder(gameObject => {
            SessionManager.DoubtThreeAppealTime.ChoiceA = gameObject;
        })
        {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.ChoiceAButton,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 406,
            LocalPosition = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_03,
            Children = {
                CreateChoiceATextLabelBuilder()
            }
        };
        // Click handler for A; MaskValidFlag is set to true before the result is requested.
        builder.OnClick += () => {
            SessionManager.DoubtThreeAppealTime.MaskValidFlag = true;
            // Choice holds the button index: A is 0, B is 1 and C is 2.
            SessionManager.DoubtThreeAppealTime.Choice = 0;

            // GetInt falls back to 0 when a key is missing, so a choice without ids sends
            // QuestionId 0 and ChosenChoiceId 0.
            SessionManager.DoubtThreeAppealTime.QuestionId = SessionManager.DoubtThreeAppealTime.ChoiceAInfo.GetInt(DoubtThreeAppealTimeHelper.JsonKey.m_doubt3_appeal_time_question_id, 0);
            SessionManager.DoubtThreeAppealTime.ChosenChoiceId = SessionManager.DoubtThreeAppealTime.ChoiceAInfo.GetInt(DoubtThreeAppealTimeHelper.JsonKey.m_doubt3_appeal_time_choice_id, 0);
            // Both ids are written to the session before this call, so they are already stored
            // when GetResultOfAppeal runs.
            DoubtThreeAppealTimeHelper.GetResultOfAppeal();
        };
        return builder;
    }

    /// <summary>
    /// A ボタンテキスト部の IVFGameObjectBuilder を生成します。
    /// </summary>
    /// <returns>A ボタンテキスト部の IVFGameObjectBuilder</returns>
    private IVFGameObjectBuilder CreateChoiceATextLabelBuilder()
    {
        // Child text of button A; its position (40, 3, 0) is set within the 406-wide button, and
        // the text holds at most 2 lines in 300 width.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.DoubtThreeAppealTime.ChoiceAInfo.GetString(DoubtThreeAppealTimeHelper.JsonKey.body, string.Empty)),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 50,
            Width = 300,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 2,
            FontColor = Color.black,
            LocalPosition = new VFPosition(40, 3, 0) 
        };
        return builder;
    }
    #endregion

    #region B

    /// <summary>
    /// B ボタンの IVFGameObjectBuilder を生成します。
    /// </summary>
    /// <returns>B ボタンの IVFGameObjectBuilder</returns>
    private IVFGameObjectBuilder CreateChoiceBButtonBuilder()
    {
        // The callback stores the created button as ChoiceB.
        var builder = new VFButtonBuilder(gameObject => {
            SessionManager.DoubtThreeAppealTime.ChoiceB = gameObject;
        })
        {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.ChoiceBButton,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 406,
            LocalPosition = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_03,
            Children = {
                CreateChoiceBTextLabelBuilder()
            }
        };
        // Same steps as A, but using ChoiceBInfo.
        builder.OnClick += () => {
            SessionManager.DoubtThreeAppealTime.MaskValidFlag = true;
            // Index 1 marks choice B.
            SessionManager.DoubtThreeAppealTime.Choice = 1;

            SessionManager.DoubtThreeAppealTime.QuestionId = SessionManager.DoubtThreeAppealTime.ChoiceBInfo.GetInt(DoubtThreeAppealTimeHelper.JsonKey.m_doubt3_appeal_time_question_id, 0);
            SessionManager.DoubtThreeAppealTime.ChosenChoiceId = SessionManager.DoubtThreeAppealTime.ChoiceBInfo.GetInt(DoubtThreeAppealTimeHelper.JsonKey.m_doubt3_appeal_time_choice_id, 0);
            DoubtThreeAppealTimeHelper.GetResultOfAppeal();
        };
        return builder;
    }

    /// <summary>
    /// B ボタンテキスト部の IVFGameObjectBuilder を生成します。
    /// </summary>
    /// <returns>B ボタンテキスト部の IVFGameObjectBuilder</returns>
    private IVFGameObjectBuilder CreateChoiceBTextLabelBuilder()
    {
        // The body key falls back to an empty string, so a choice without text shows a blank
        // label.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.DoubtThreeAppealTime.ChoiceBInfo.GetString(DoubtThreeAppealTimeHelper.JsonKey.body, string.Empty)),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 50,
            Width = 300,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 2,
            FontColor = Color.black,
            LocalPosition = new VFPosition(40, 3, 0)
        };
        return builder;
    }
    #endregion

    #region C
    /// <summary>
    /// C ボタンの IVFGameObjectBuilder を生成します。
    /// </summary>
    /// <returns>C ボタンの IVFGameObjectBuilder</returns>
    private IVFGameObjectBuilder CreateChoiceCButtonBuilder()
    {
        // The callback stores the created button as ChoiceC.
        var builder = new VFButtonBuilder(gameObject => {
            SessionManager.DoubtThreeAppealTime.ChoiceC = gameObject;
        })
        {
            NameAndDepth = Depth.Button,
            Sprite = AppealTimeAtlas.ChoiceCButton,
            SpriteType = UIBasicSprite.Type.Sliced,
            Width = 406,
            LocalPosition = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_03,
            Children = {
                CreateChoiceCTextLabelBuilder()
            }
        };
        // Same steps as A, but using ChoiceCInfo.
        builder.OnClick += () => {
            SessionManager.DoubtThreeAppealTime.MaskValidFlag = true;
            // Index 2 marks choice C.
            SessionManager.DoubtThreeAppealTime.Choice = 2;

            SessionManager.DoubtThreeAppealTime.QuestionId = SessionManager.DoubtThreeAppealTime.ChoiceCInfo.GetInt(DoubtThreeAppealTimeHelper.JsonKey.m_doubt3_appeal_time_question_id, 0);
            SessionManager.DoubtThreeAppealTime.ChosenChoiceId = SessionManager.DoubtThreeAppealTime.ChoiceCInfo.GetInt(DoubtThreeAppealTimeHelper.JsonKey.m_doubt3_appeal_time_choice_id, 0);
            DoubtThreeAppealTimeHelper.GetResultOfAppeal();
        };
        return builder;
    }

    /// <summary>
    /// C ボタンテキスト部の IVFGameObjectBuilder を生成します。
    /// </summary>
    /// <returns>C ボタンテキスト部の IVFGameObjectBuilder</returns>
    private IVFGameObjectBuilder CreateChoiceCTextLabelBuilder()
    {
        // Same layout as the A and B labels, so all three buttons line up.
        var builder = new VFLabelBuilder
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.DoubtThreeAppealTime.ChoiceCInfo.GetString(DoubtThreeAppealTimeHelper.JsonKey.body, string.Empty)),
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Height = 50,
            Width = 300,
            Alignment = NGUIText.Alignment.Center,
            MaxLine = 2,
            FontColor = Color.black,
            LocalPosition = new VFPosition(40, 3, 0)
        };
        return builder;
    }
    #endregion
    #endregion

    #region 訴え対象 (SWF)

    /// <summary>
    /// 訴え対象 (SWF) 用の PanelBuilder を生成します。
    /// </summary>
    /// <returns>訴え対象 (SWF) の PanelBuilder</returns>
    private IVFPanelBuilder CreateAppealTargetSwfPanelBuilder()
    {
        // The callback stores the created LWF object as Character.
        var builder = new VFLwfBuilder(gameObject => {
            SessionManager.DoubtThreeAppealTime.Character = gameObject;
            })
            {
                // Loads the file named by SwfFileName from the Persistent download directory and
                // repeats its playback on its own AppealTimeLwf panel depth.
                NameAndDepth = PanelDepth.AppealTimeLwf,
                Lwf = new VFResourceLwf(SessionManager.DoubtThreeAppealTime.SwfFileName, VFDownloadDirectory.Persistent),
                IsRepeat = true
            };
        // Shares IsSelectionDestroy with the selection panel, so both go away together; this panel
        // has no AfterDestroy, so the selection panel's handler clears Character.
        builder.IsDestroy += () => SessionManager.DoubtThreeAppealTime.IsSelectionDestroy;
        // Create calls Create on this builder right away, and the panel is made only for
        // QuestionType 2.
        return builder;
    }
    #endregion

    /// <summary>
    /// 訴え時間選択画面での描画優先順位を表します。
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// ベース
        /// </summary>
        QuestionBase = 0,

        /// <summary>
        /// 訴え対象
        /// </summary>
        Target = 1,

        /// <summary>
        /// ボタン
        /// </summary>
        Button = 2,

        /// <summary>
        /// テキスト
        /// </summary>
        Label = 3
    }
}
