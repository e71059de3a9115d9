/*
 * Builds the question screen for the appeal-time event. One panel holds a question label and four
 * choice buttons, and a second panel holds the character LWF. Both read their content from
 * SessionManager.EventAppealTime and write the GameObjects they create back into it. Both panels
 * are removed when IsEventSelectionDestroy becomes true. Create moves the character using
 * LWFPosition, which only the LWF creation callback records, so the LWF panel must already exist.
 * Clicking a choice stores its index and IDs, runs SelectionButtonClickCallback, and then requests
 * the result.
 */
using System;
using System.Text;
using LANNEZO.Lwf;
using LANNEZO.Core;
using UnityEngine;

/// <summary>
/// 質問画面構築ヘルパークラス
/// </summary>
public class EventAppealTimeSelectionBuildHelper
{
    //深度定義
    private enum Depth : int
    {
        /// <summary>
        /// Child builders in this class take NameAndDepth from this enum: choice buttons use Button
        /// (2), and every text label, including the question label, uses Label (3).
        /// </summary>
        QuestionBase = 0,               //質問背景
        Target = 1,                     //選択対象キャラクター
        Button = 2,                     //選択肢
        Label = 3,                      //選択肢テキスト
        Texture = 4                     //選択肢テクスチャ
    }

    /// <summary>
    /// 選択肢選択時のコールバックのデリゲート
    /// </summary>
    public Action SelectionButtonClickCallback;

    /// <summary>
    /// キャラクターのLWFが読み込まれた後の座標設定情報
    /// </summary>
    private Vector3 LWFPosition;

    /// <summary>
    /// 質問画面の作成
    /// </summary>
    public void Create()
    {
        //削除フラグをfalse
        SessionManager.EventAppealTime.IsEventSelectionDestroy = false;

        //アニメーションを初期位置に戻す
        EventAppealTimeAnimationBuildHelper.SelectionAnimationController.gameObject.transform.localPosition = Vector3.zero;

        //別軸イベントであればキャラの表示位置をずらす
        if (SessionManager.EventAppealTime.EventQuestionType == 2)
        {
            // The field is changed in place, so each type-2 Create call adds another 20 until the
            // LWF callback records a fresh position. For example, a recorded y of 100 becomes 120,
            // then 140 on a second call. EventCharacter must already be set by that callback, or
            // the next line dereferences null.
            LWFPosition = new Vector3(LWFPosition.x, LWFPosition.y + 20, LWFPosition.z);
            //別軸イベントの選択肢対象(キャラクター)の座標を設定
            SessionManager.EventAppealTime.EventCharacter.transform.localPosition = LWFPosition;
        }
    }

    /// <summary>
    /// アピールタイム選択画面パネルビルダーを作成
    /// </summary>
    /// <returns>アピールタイム選択画面  パネルビルダー</returns>
    public IVFPanelBuilder CreateEventAppealTimeSelectionPanel()
    {
        // パネルビルダ生成
        VFPanelBuilder builder = new VFPanelBuilder();
        // This panel gets its own PanelDepth value, separate from the AppealTimeLwf depth used by
        // the character panel built below.
        builder.NameAndDepth = PanelDepth.AppealTimeSelection;

        // パネル内のGameObject生成設定
        builder.Children.Add(CreateQuestionTextLabelBuilder());
        // Each choice button builder carries its own text label child, so one Add per choice is
        // enough.
        builder.Children.Add(CreateChoiceAButtonBuilder());
        builder.Children.Add(CreateChoiceBButtonBuilder());
        builder.Children.Add(CreateChoiceCButtonBuilder());
        builder.Children.Add(CreateChoiceDButtonBuilder());

        //パネル削除条件
        builder.IsDestroy = builder.IsDestroy + (() =>
        {
            // The LWF panel checks this same flag, so setting it to true removes both the question
            // panel and the character panel.
            return SessionManager.EventAppealTime.IsEventSelectionDestroy;
        });

        // Create also clears the flag, but clearing it here as well means a new panel pair is not
        // destroyed at once by a leftover true value.
        builder.AfterDestroy = builder.AfterDestroy + (() =>
        {
            //削除されたら毎回リセットする
            SessionManager.EventAppealTime.IsEventSelectionDestroy = false;
            // These session fields are left null instead of holding objects that were just
            // destroyed. Only the balloon, the character and choices A to C are cleared here.
            SessionManager.EventAppealTime.EventBalloon = null;
            SessionManager.EventAppealTime.EventCharacter = null;
            SessionManager.EventAppealTime.EventChoiceA = null;
            SessionManager.EventAppealTime.EventChoiceB = null;
            SessionManager.EventAppealTime.EventChoiceC = null;
        });

        return builder;
    }

    /// <summary>
    /// 質問文ラベルビルダーを作成
    /// </summary>
    /// <returns>質問文ラベルビルダー</returns>
    private IVFGameObjectBuilder CreateQuestionTextLabelBuilder()
    {
        // ラベルビルダー生成
        IVFGameObjectBuilder builder = new VFLabelBuilder((gameObject) =>
        {
            // Runs when the label's GameObject is created and keeps it in the session as
            // EventBalloon.
            SessionManager.EventAppealTime.EventBalloon = gameObject;
        })
        {
            // The question text comes from EventBody with the user name substituted. It is laid
            // out in a 400 by 80 box, up to 3 lines, and starts offscreen like the buttons.
            NameAndDepth = Depth.Label,
            Message = new VFMessage(StringUtil.ReplaceUserName(SessionManager.EventAppealTime.EventBody)),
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

    /// <summary>
    /// 選択肢Aボタンビルダーを作成
    /// </summary>
    /// <returns>選択肢Aボタンビルダー</returns>
    private IVFGameObjectBuilder CreateChoiceAButtonBuilder()
    {
        // ボタンビルダー生成
        VFButtonBuilder builder = new VFButtonBuilder((gameObject) =>
        {
            // Stores the created button object in the session so other code can reach it by choice
            // letter.
            SessionManager.EventAppealTime.EventChoiceA = gameObject;
        });
        builder.NameAndDepth = Depth.Button;
        builder.Texture = EventAppealTimeTexture.ChoiceA;
        builder.Width = 406;
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.SE = ResourceSE.SE_03;
        // The text label child shows event_body from choice A's JSON, or an empty string if the
        // key is missing. Its LocalPosition (40, 3, 0) is local to the button.
        builder.Children.Add(CreateChoiceATextLabelBuilder());
        builder.OnClick = builder.OnClick + (() =>
        {
            //選択肢が押下されたらセッションに情報を格納する
            SessionManager.EventAppealTime.EventMaskValidFlag = true;
            // EventChoice is the zero-based choice index: A is 0, B is 1, C is 2 and D is 3.
            SessionManager.EventAppealTime.EventChoice = 0;
            // Both IDs are read from choice A's JSON and fall back to 0 if the key is absent.
            SessionManager.EventAppealTime.EventQuestionId = SessionManager.EventAppealTime.EventChoiceAInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id, 0);
            SessionManager.EventAppealTime.EventChosenChoiceId = SessionManager.EventAppealTime.EventChoiceAInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id, 0);

            // Invoked with no null check, so SelectionButtonClickCallback must be assigned before
            // any button can be clicked. This runs after the session values are stored and before
            // the result request, so the callback sees the chosen values.
            SelectionButtonClickCallback();

            //選択肢を選択する
            EventAppealTimeHelper.GetResultOfEventAppeal();
        });

        return builder;
    }

    /// <summary>
    /// 選択肢Aテキストラベルビルダーを作成
    /// </summary>
    /// <returns>選択肢Aテキストラベルビルダー</returns>
    private IVFGameObjectBuilder CreateChoiceATextLabelBuilder()
    {
        // ラベルビルダー生成
        IVFGameObjectBuilder builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.EventAppealTime.EventChoiceAInfo.GetString(EventAppealTimeHelper.JsonKey.event_body, string.Empty)),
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

    /// <summary>
    /// 選択肢Bボタンビルダーを作成
    /// </summary>
    /// <returns>選択肢Bボタンビルダー</returns>
    private IVFGameObjectBuilder CreateChoiceBButtonBuilder()
    {
        // ボタンビルダー生成
        VFButtonBuilder builder = new VFButtonBuilder((gameObject) =>
        {
            // Choice B follows the same pattern as A but writes index 1 and reads
            // EventChoiceBInfo.
            SessionManager.EventAppealTime.EventChoiceB = gameObject;
        });
        builder.NameAndDepth = Depth.Button;
        builder.Texture = EventAppealTimeTexture.ChoiceB;
        builder.Width = 406;
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.SE = ResourceSE.SE_03;
        builder.Children.Add(CreateChoiceBTextLabelBuilder());
        builder.OnClick = builder.OnClick + (() =>
        {
            //選択肢が押下されたらセッションに情報を格納する
            SessionManager.EventAppealTime.EventMaskValidFlag = true;
            // Index 1 marks choice B for the result API.
            SessionManager.EventAppealTime.EventChoice = 1;
            SessionManager.EventAppealTime.EventQuestionId = SessionManager.EventAppealTime.EventChoiceBInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id, 0);
            SessionManager.EventAppealTime.EventChosenChoiceId = SessionManager.EventAppealTime.EventChoiceBInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id, 0);

		    // Runs before the result request, as in choice A.
		    SelectionButtonClickCallback();

            //選択肢を選択する
            EventAppealTimeHelper.GetResultOfEventAppeal();
        });

        return builder;
    }

    /// <summary>
    /// 選択肢Bテキストラベルビルダーを作成
    /// </summary>
    /// <returns>選択肢Bテキストラベルビルダー</returns>
    private IVFGameObjectBuilder CreateChoiceBTextLabelBuilder()
    {
        // ラベルビルダー生成
        IVFGameObjectBuilder builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.EventAppealTime.EventChoiceBInfo.GetString(EventAppealTimeHelper.JsonKey.event_body, string.Empty)),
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

    /// <summary>
    /// 選択肢Cボタンビルダーを作成
    /// </summary>
    /// <returns>選択肢Cボタンビルダー</returns>
    private IVFGameObjectBuilder CreateChoiceCButtonBuilder()
    {
        // ボタンビルダー生成
        VFButtonBuilder builder = new VFButtonBuilder((gameObject) =>
        {
            // Choice C stores its object as EventChoiceC.
            SessionManager.EventAppealTime.EventChoiceC = gameObject;
        });
        builder.NameAndDepth = Depth.Button;
        builder.Texture = EventAppealTimeTexture.ChoiceC;
        builder.Width = 406;
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.SE = ResourceSE.SE_03;
        builder.Children.Add(CreateChoiceCTextLabelBuilder());
        builder.OnClick = builder.OnClick + (() =>
        {
            //選択肢が押下されたらセッションに情報を格納する
            SessionManager.EventAppealTime.EventMaskValidFlag = true;
            // Index 2 marks choice C.
            SessionManager.EventAppealTime.EventChoice = 2;
            SessionManager.EventAppealTime.EventQuestionId = SessionManager.EventAppealTime.EventChoiceCInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id, 0);
            SessionManager.EventAppealTime.EventChosenChoiceId = SessionManager.EventAppealTime.EventChoiceCInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id, 0);

		    // Runs before the result request, as in choice A.
		    SelectionButtonClickCallback();

            //選択肢を選択する
            EventAppealTimeHelper.GetResultOfEventAppeal();
        });

        return builder;
    }

    /// <summary>
    /// 選択肢Cテキストラベルビルダーを作成
    /// </summary>
    /// <returns>選択肢Cテキストラベルビルダー</returns>
    private IVFGameObjectBuilder CreateChoiceCTextLabelBuilder()
    {
        // ラベルビルダー生成
        IVFGameObjectBuilder builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.EventAppealTime.EventChoiceCInfo.GetString(EventAppealTimeHelper.JsonKey.event_body, string.Empty)),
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

    /// <summary>
    /// 選択肢Dボタンビルダーを作成
    /// </summary>
    /// <returns>選択肢Dボタンビルダー</returns>
    private IVFGameObjectBuilder CreateChoiceDButtonBuilder()
    {
        // ボタンビルダー生成
        VFButtonBuilder builder = new VFButtonBuilder((gameObject) =>
        {
            // Choice D stores its object as EventChoiceD.
            SessionManager.EventAppealTime.EventChoiceD = gameObject;
        });
        builder.NameAndDepth = Depth.Button;
        builder.Texture = EventAppealTimeTexture.ChoiceD;
        builder.Width = 406;
        builder.LocalPosition = ScreenUtil.OffscreenPosition;
        builder.SE = ResourceSE.SE_03;
        builder.Children.Add(CreateChoiceDTextLabelBuilder());
        builder.OnClick = builder.OnClick + (() =>
        {
            //選択肢が押下されたらセッションに情報を格納する
            SessionManager.EventAppealTime.EventMaskValidFlag = true;
            // Index 3 marks choice D. Its IDs come from EventChoiceDInfo.
            SessionManager.EventAppealTime.EventChoice = 3;
            SessionManager.EventAppealTime.EventQuestionId = SessionManager.EventAppealTime.EventChoiceDInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id, 0);
            SessionManager.EventAppealTime.EventChosenChoiceId = SessionManager.EventAppealTime.EventChoiceDInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id, 0);

		    // Runs before the result request, as in choice A.
		    SelectionButtonClickCallback();

            //選択肢を選択する
            EventAppealTimeHelper.GetResultOfEventAppeal();
        });

        return builder;
    }

    /// <summary>
    /// 選択肢Dテキストラベルビルダーを作成
    /// </summary>
    /// <returns>選択肢Dテキストラベルビルダー</returns>
    private IVFGameObjectBuilder CreateChoiceDTextLabelBuilder()
    {
        // ラベルビルダー生成
        IVFGameObjectBuilder builder = new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Message = new VFMessage(SessionManager.EventAppealTime.EventChoiceDInfo.GetString(EventAppealTimeHelper.JsonKey.event_body, string.Empty)),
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

    /// <summary>
    /// イベントの表示切替対象swfパネルビルダーを作成
    /// </summary>
    /// <returns>イベントの表示切替対象swfパネルビルダー</returns>
    public IVFPanelBuilder CreateEventAppealTargetSwfPanelBuilder()
    {
        // LWFビルダー生成
        VFLwfBuilder builder = new VFLwfBuilder((gameObject) =>
        {
            // Runs when the LWF object is created. It records the object's original local position
            // in LWFPosition, then moves the object offscreen. Create later restores and shifts
            // the character from that recorded position.
            SessionManager.EventAppealTime.EventCharacter = gameObject;
            //対象swfの座標を記録する
            LWFPosition = gameObject.transform.localPosition;
            //対象swfは画面外に配置される
            gameObject.transform.localPosition = ScreenUtil.OffscreenPosition.Position;
        });
        builder.NameAndDepth = PanelDepth.AppealTimeLwf;
        // The LWF resource is named by EventSwfFileName and loaded from the persistent download
        // directory.
        builder.Lwf = new VFResourceLwf(SessionManager.EventAppealTime.EventSwfFileName, VFDownloadDirectory.Persistent);
        builder.IsRepeat = true;
        // Uses the same destroy flag as the selection panel, so both panels go away together.
        builder.IsDestroy = builder.IsDestroy + (() =>
        {
            return SessionManager.EventAppealTime.IsEventSelectionDestroy;
        });

        return builder;
    }
}
