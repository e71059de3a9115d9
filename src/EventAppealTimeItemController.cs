/*
 * Builds the item footer and countdown timer for the appeal-time question screen, and runs both.
 * Init must run first: it finds the timer gauge and labels, adds a colour tween and a 15-second
 * TimeLimitController, resets the session's used-item list, and builds the item bar only if some
 * item count is nonzero. After StartTimer, FixedUpdate copies the remaining time into the labels
 * and gauge, and presses choice A when time runs out. Each item button click goes through
 * OnItemClickCommon, which masks input, stops the timer, records the item, plays its effect and
 * runs an item-specific callback once the animation ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// アピールタイムの使用アイテム画面部を作成するクラス
/// </summary>
public class EventAppealTimeItemController : MonoBehaviour
{
    /// <summary>タイマー点滅色</summary>
    private const string TimerTweenColor = "#FFA3F7";

    /// <summary>
    /// パネルの子のDepth
    /// </summary>
    private enum Depth
    {
        /// <summary>タイマー</summary>
        Timer,
        /// <summary>アイテムバー背景</summary>
        ItemBarBackground,
        /// <summary>時間延長</summary>
        ItemStopTimeLimit,
        /// <summary>正解引き</summary>
        ItemDeleteChoice,
        /// <summary>スペシャルフィーバー</summary>
        ItemThreeTimesFever,
        /// <summary>ワンチャン10倍</summary>
        ItemTenTimesOnce,
        /// <summary>ダミー</summary>
        Item5,
        /// <summary>アイテム残数背景</summary>
        ItemCountBase,
        /// <summary>アイテム残数</summary>
        ItemCount,
        /// <summary>フッター背景</summary>
        FooterBack,
        /// <summary>フッターマスク</summary>
        FooterMask,
    }

    /// <summary>
    /// アイテムID
    /// </summary>
    private enum ItemId
    {
        /// <summary>時間延長</summary>
        unlimit_timer = 1,     // 永遠にストップ
        /// <summary>正解引き</summary>
        delete_selection = 2,  // ４択→２択
        /// <summary>スペシャルフィーバー</summary>
        fever_ten_min_three_times = 3, // １０倍3回
        /// <summary>ワンチャン10倍</summary>
        one_chance_ten_times = 4, // ２択フィーバー10倍
        /// <summary>ダミー</summary>
        fever_five_min_five_times = 5, // ５倍５回
    }

    /// <summary>
    /// タイマー動き中フラグ
    /// </summary>
    private bool IsTimerMoving = false;

    /// <summary>
    /// 制限時間管理クラス
    /// </summary>
    private TimeLimitController TimeLimitController;

    /// <summary>
    /// 制限時間減少用ゲージ
    /// </summary>
    private UISprite TimerGageSprite;

    /// <summary>
    /// 制限時間整数部
    /// </summary>
    private UILabel TimerLabelInteger;

    /// <summary>
    /// 制限時間小数部
    /// </summary>
    private UILabel TimerLabelDecimal;

    /// <summary>
    /// 切り替わり時の色変更用Tween
    /// </summary>
    private TweenColor TimerGageTweenColor;

    /// <summary>
    /// 制限時間の初期値
    /// </summary>
    private float InitTime;

    /// <summary>
    /// AnimRootの子のTransform
    /// </summary>
    private Transform FooterTransform;

    /// <summary>
    /// FooterTransformの子のTransform
    /// </summary>
    private Transform FooterBackTransform;

    /// <summary>
    /// フッターマスク
    /// </summary>
    private GameObject FooterMask;

    /// <summary>
    /// アイテムバー非表示決定フラグ
    /// </summary>
    private bool IsHideItemBar = false;

    /// <summary>
    /// 正解引きのデータリスト
    /// </summary>
    private VFJsonArray DeleteSelectionList = null;

    /// <summary>
    /// 1つ目の除外選択肢
    /// </summary>
    private UITexture DeleteTargetSelection1 = null;

    /// <summary>
    /// 2つ目の除外選択肢
    /// </summary>
    private UITexture DeleteTargetSelection2 = null;

    /// <summary>
    /// 選択肢削除フラグ
    /// </summary>
    private bool StartDeleteSelectionFlag = false;

    /// <summary>
    /// 削除中の選択肢の透明化用
    /// </summary>
    private float DeletingSelectionAlpha = 1;

    /// <summary>
    /// アイテム個数表示用ラベル管理テーブル
    /// </summary>
    private Dictionary<int, UILabel> CountLabelDict = new Dictionary<int, UILabel>();

    /// <summary>
    /// 時間延長アイテムのオブジェクト
    /// </summary>
    private GameObject TimeLimitStopItemObject;

	/// <summary>
	/// ゲーム開始直後の処理
	/// </summary>
    public void Init(List<EventAppealTimeItemDto> itemList)
    {
        // These lookups expect the hierarchy AnimRoot/Timer/Base (with Gage, Label1, Label2) and
        // AnimRoot/Footer/Back; if a child is missing, the next FindChild or GetComponent call is
        // made on null.
        Transform animRootTransform = transform.FindChild("AnimRoot");

        // タイマーゲージ、ラベル1, ラベル２の取得
        Transform baseObject = animRootTransform.FindChild("Timer/Base");
        FooterTransform = animRootTransform.FindChild("Footer");
        FooterBackTransform = FooterTransform.FindChild("Back");
        TimerGageSprite = baseObject.FindChild("Gage").GetComponent<UISprite>();
        TimerLabelInteger = baseObject.FindChild("Label1").GetComponent<UILabel>();
        TimerLabelDecimal = baseObject.FindChild("Label2").GetComponent<UILabel>();

        // 0.5秒で元の色になるTween
        TweenColor tweenColor = TimerGageSprite.gameObject.AddComponent<TweenColor>();
        // PingPong swings between white and the timer colour, 0.5 s each way, for as long as it
        // runs; it starts disabled so that only FixedUpdate's PlayForward at 3 seconds left starts
        // it.
        tweenColor.style = UITweener.Style.PingPong;
        tweenColor.from = Color.white;
        tweenColor.to = TimerTweenColor.HexToColor();
        tweenColor.duration = 0.5f;
        tweenColor.enabled = false;
        TimerGageTweenColor = tweenColor;

        // 制限時間管理クラス設定
        TimeLimitController = baseObject.gameObject.AddComponent<TimeLimitController>();
        // InitTime keeps this starting value as the denominator for the gauge; with 7.5 s left,
        // fillAmount becomes 7.5 / 15 = 0.5.
        TimeLimitController.TimeLimit = 15f;
        InitTime = TimeLimitController.TimeLimit;

        // ラベル初期化（残り時間0の場合は小数部0入力）
        string[] numbers = InitTime.ToString("00.00", CultureInfo.InvariantCulture).Split('.');
        TimerLabelInteger.text = numbers[0] + ".";
        TimerLabelDecimal.text = numbers[1];

        // チュートリアルの場合はダミーのアイテムリストを作成
        if(SessionManager.EventAppealTime.TutorialFlag == true) {
            // The caller's list is replaced here, so in tutorial mode the bar shows only the dummy
            // items built below.
            itemList = CreateTutorialItemDtoList();
        }

        // 使用したアイテムを保存する共有リストを初期化
        SessionManager.EventAppealTime.EventUsedItemIdList = new List<int>();

        // アイテムを１個でも所持していなければフッター作らない
        if(itemList.Find( itemDto => itemDto.Count != 0) != null) {
            UITexture backTexture = FooterBackTransform.GetComponent<UITexture>();
            // 初期の位置設定（フッタ全部見えないように（画面外に））
            // 一時的にフッター退避しておく。
            FooterBackTransform.localPosition = new Vector3(0 , -backTexture.height);
            // Create builds the hierarchy under Footer. The AddSetting callbacks receive the
            // created objects here, which is where TimeLimitStopItemObject, FooterMask and
            // CountLabelDict get filled.
            CreateItemBar(itemList).Create(FooterTransform.gameObject);
            backTexture.depth = (int) Depth.FooterBack;   
        }
    }

    /// <summary>
    /// 制限時間タイマーカウント開始
    /// </summary>
    public void StartTimer()
    {
        // The flag gates FixedUpdate; TimeLimitController does the actual counting down.
        IsTimerMoving = true;
        TimeLimitController.StartTimer();
    }

    /// <summary>
    /// 制限時間タイマーカウント終了
    /// </summary>
    public void StopTimer()
    {
        // Only the flag is cleared; TimeLimitController is not called. FixedUpdate returns early
        // from now on, so the labels and gauge keep their last values.
        IsTimerMoving = false;
    }

    /// <summary>
    /// フッターマスクの表示状態切り替え
    /// </summary>
    /// <param name="flag">切り替えフラグ</param>
    public void SwitchFooterMask(bool flag)
    {
        // FooterMask is set only when the item bar was built; without the bar, showing or hiding
        // the mask is skipped.
        if (FooterMask == null)
        {
            return;
        }
        FooterMask.SetActive(flag);
    }

    /// <summary>
    /// チュートリアル時に使用するダミーの使用アイテムデータを返す
    /// </summary>
    /// <returns>アイテムデータ</returns>
    private List<EventAppealTimeItemDto> CreateTutorialItemDtoList()
    {
        List<EventAppealTimeItemDto>itemList = new List<EventAppealTimeItemDto>();
        // Creates ids 1 to 4. Id 3 has no case in CreateItemIconBase, so only three buttons
        // appear. Only id 2 gets a count of 1, so CheckAndCreateCountLabel disables the other two.
        for(int newItemId  = 1; newItemId <= 4; newItemId++) {
            EventAppealTimeItemDto newItem = new EventAppealTimeItemDto();
            newItem.Id = newItemId;
            newItem.Count = (newItemId == (int)ItemId.delete_selection) ? 1 : 0; // ２択をひくのみ１、それ以外は0
            itemList.Add(newItem);
        }
        return itemList;
    }

    /// <summary>
    /// コルーチンを使わない処理をここに記載
    /// </summary>
    private void Update()
    {
        // アイテムバー非表示処理
        if (IsHideItemBar)
        {
            // Slides the footer back up at 350 units per second; a back 140 high starting at -140
            // reaches 0 in 0.4 s. The position is then clamped to 0 and the flag cleared, so the
            // slide stops there.
            float positionY = FooterBackTransform.localPosition.y + (Time.deltaTime * 350);
            if (positionY >= 0)
            {
                // 完全に出たら止めるように
                positionY = 0;
                IsHideItemBar = false;
            }
            FooterBackTransform.localPosition = new Vector3(0, positionY);
        }

        // 選択肢削除処理
        if (StartDeleteSelectionFlag)
        {
            // Alpha falls by 1.5 per second, so both choices fade from 1 to 0 in about 0.67 s. The
            // last frame can write a slightly negative alpha just before the flag is cleared.
            // DeleteSelection sets both targets before it raises the flag.
            DeletingSelectionAlpha -= Time.deltaTime * 1.5f;
            DeleteTargetSelection1.alpha = DeletingSelectionAlpha;
            DeleteTargetSelection2.alpha = DeletingSelectionAlpha;
            if (DeletingSelectionAlpha <= 0)
            {
                StartDeleteSelectionFlag = false;
            }
        }
    }

	/// <summary>
	/// タイマー関連の処理をここに記載
	/// </summary>
    private void FixedUpdate()
    {
        // 経過時間が0で止まるように
        if (!IsTimerMoving)
        {
            return;
        }

        // 残り時間が0秒以下ならAボタンを押す
        if(TimeLimitController.TimeLimit <= 0)
        {
            StopTimer();
            ExecuteButtonA();

            TimerLabelInteger.text = "00.";
            TimerLabelDecimal.text = "00";
            return;
        }

        // ラベルタイマー更新
        string[] numbers = TimeLimitController.TimeLimit.ToString("00.00", CultureInfo.InvariantCulture).Split('.');
        TimerLabelInteger.text = numbers[0] + ".";
        TimerLabelDecimal.text = numbers[1];

        // ゲージタイマー更新
        TimerGageSprite.fillAmount = TimeLimitController.TimeLimit / InitTime;

        // 残り５秒になったら色変える
        if (TimeLimitController.TimeLimit <= 5.0f)
        {
            // At 5 s the gauge takes the highlight colour. The tween that starts at 3 s then
            // pulses between white and this same colour.
            TimerGageSprite.color = TimerTweenColor.HexToColor();
        }

        // 残り３秒になったら点滅させる
        if (TimeLimitController.TimeLimit <= 3.0f)
        {
            // Checking enabled keeps PlayForward from restarting the tween on every fixed step.
            // PlayForward enables it, so the check only passes once.
            if (TimerGageTweenColor.enabled == false)
            {
                TimerGageTweenColor.PlayForward();
            }
        }
    }

    /// <summary>
    /// Aボタンを押す
    /// </summary>
    private void ExecuteButtonA()
    {
        // On time-out, the answer is given by calling the OnClick of choice A's button builder,
        // the same path a tap would take.
        VFButtonController buttonA = SessionManager.EventAppealTime.EventChoiceA.GetComponent<VFButtonController>();
        buttonA.ButtonBuilder.OnClick();
    }

    /// <summary>
    /// アイテムバーオブジェクト作成ビルダー
    /// </summary>
    /// <param name="itemList">アイテムリスト</param>
    /// <returns>アイテムバーオブジェクト作成ビルダー</returns>
    private IVFGameObjectBuilder CreateItemBar(List<EventAppealTimeItemDto> itemList)
    { 
        // For an enum with an int base type, GetHashCode returns its numeric value, so the bar's
        // depth is the AppealTimeSelectionFooter value plus 2.
        IVFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            Name = "ItemBar",
            Depth = PanelDepth.AppealTimeSelectionFooter.GetHashCode() + 2,
            Children =
            {
                CreateItemBarBackground(),
                CreateItemIconBase(itemList)
            }
        };
        return builder;
    }

    /// <summary>
    /// アイテムバー背景オブジェクト作成ビルダー
    /// </summary>
    /// <returns>アイテムバー背景オブジェクト作成ビルダー</returns>
    private VFGameObjectBuilder CreateItemBarBackground()
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.ItemBarBackground;
        builder.Sprite = EventAppealTimeAtlas.BgEventAppealtimeItemFooter;
        // The mask must match the sprite's size, which is only known once the object exists. So
        // the mask builder is added as a child from inside this creation callback.
        builder.AddSetting += (gameobject) =>
        {
            // 画像が作成された段階でサイズを取得し、マスク画像を追加
            UISprite sprite = gameobject.GetComponent<UISprite>();
            builder.Children.Add(CreateFooterMaskBuilder(sprite.width, sprite.height));
        };
        return builder;
    }

    /// <summary>
    /// アイテムアイコン格納基盤オブジェクト作成ビルダー
    /// </summary>
    /// <returns>アイテムアイコン格納基盤オブジェクト作成ビルダー</returns>
    private VFGameObjectBuilder CreateItemIconBase(List<EventAppealTimeItemDto> itemList)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.Name = "ItemIconBase";
        builder.LocalPosition = new VFPosition(0 , -10 , 0);
        // Each known id writes its on and off sprites onto the DTO, for CheckAndCreateCountLabel
        // and the click handlers to use, and adds a button: time at x -121.5, choice at 0,
        // ten-times at 121.5. Ids 3, 5 and any other value fall to default and get no button.
        foreach (EventAppealTimeItemDto item in itemList)
        {
            switch ((ItemId)item.Id)
            {
            case ItemId.unlimit_timer: // 時間延長
                item.OnTexture = EventAppealTimeAtlas.ButtonEventAppealtimeItemTimeOn;
                item.OffTexture = EventAppealTimeAtlas.ButtonEventAppealtimeItemTimeOff;
                builder.Children.Add(CreateItemStopTimeLimit(item));
                break;
            case ItemId.delete_selection: // 正解引き
                item.OnTexture = EventAppealTimeAtlas.ButtonEventAppealtimeItemChoiceOn;
                item.OffTexture = EventAppealTimeAtlas.ButtonEventAppealtimeItemChoiceOff;
                builder.Children.Add(CreateItemDeleteChoice(item));
                break;
            case ItemId.one_chance_ten_times: // ワンチャン10倍
                item.OnTexture = EventAppealTimeAtlas.ButtonEventAppealtimeItemSpecialFeverOn;
                item.OffTexture = EventAppealTimeAtlas.ButtonEventAppealtimeItemSpecialFeverOff;
                builder.Children.Add(CreateItemTenTimesOnce(item));
                break;
            default:
                // ダミー
                break; 
            }
        }
        return builder;
    }

    /// <summary>
    /// 時間延長アイテムオブジェクト作成ビルダー
    /// </summary>
    /// <param name="item">アイテム</param>
    /// <returns>時間延長アイテムオブジェクト作成ビルダー</returns>
    private VFGameObjectBuilder CreateItemStopTimeLimit(EventAppealTimeItemDto item)
    {
        // Leftmost slot. The created object is kept in a field so that
        // ChangeTimeStopItemTextureToDisable can switch this button off when another item is used.
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ItemStopTimeLimit;
        builder.Sprite = item.OnTexture;
        builder.LocalPosition = new VFPosition(-121.5f , 0 , 0);
        builder.AddSetting += (gameobject) =>
        {
            TimeLimitStopItemObject = gameobject;
        };
        builder.OnClick += () =>
        {
            // This item has no end callback. OnItemClickCommon stops the timer, and nothing in
            // this handler starts it again.
            Action specificEffect = () =>
            {
                EventAppealTimeAnimationBuildHelper.ItemAnimationController.PlayTimerEffect();
            };
            OnItemClickCommon(TimeLimitStopItemObject, item, specificEffect);
        };
        CheckAndCreateCountLabel(builder, item);
        return builder;
    }

    /// <summary>
    /// 正解引きアイテムオブジェクト作成ビルダー
    /// </summary>
    /// <param name="item">アイテム</param>
    /// <returns>正解引きアイテムオブジェクト作成ビルダー</returns>
    private VFGameObjectBuilder CreateItemDeleteChoice(EventAppealTimeItemDto item)
    {
        // A local captured by the closures; the AddSetting callback fills it when the button is
        // created, so each button keeps its own object.
        GameObject itemObject = null;
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ItemDeleteChoice;
        builder.Sprite = item.OnTexture;
        builder.LocalPosition = new VFPosition(0 , 0 , 0);
        builder.AddSetting += (gameobject) =>
        {
            itemObject = gameobject;
        };
        builder.OnClick += () =>
        {
            // 問題IDを保存して、除外する選択肢を取得する
            SessionManager.EventAppealTime.EventQuestionIdForDeleteQuestion = SessionManager.EventAppealTime.EventChoiceAInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_question_id);
            // The response arrives through this callback at an unknown time. DeleteSelection polls
            // DeleteSelectionList until it is non-null, so the fade waits for both the animation
            // and the response.
            new EventAppealTimeDeleteSelectionDao((VFJsonArray deleteSelectionList) =>
            {
                DeleteSelectionList = deleteSelectionList;
            }).Execute();

            // 演出を開始して、選択肢を消すコルーチンを起動する
            Action specificEffect = () =>
            {
                EventAppealTimeAnimationBuildHelper.ItemAnimationController.PlayChoiceEffect();
            };
            Action animationEndCallback = () =>
            {
                VFSceneManager.SceneController.StartCoroutine(DeleteSelection());
            };
            // Order after the common handling: move the tutorial to its next step if in tutorial,
            // then turn off the time-extension button, so the two items can't both be used.
            OnItemClickCommon(itemObject, item, specificEffect, animationEndCallback);
            if(SessionManager.EventAppealTime.TutorialFlag)
            {
                EventAppealTimeTutorialHelper.SetTutorialNumber(EventAppealTimeTutorialHelper.TutorialEventAppealTime.WaitNext2);
            }
            ChangeTimeStopItemTextureToDisable();
        };
        CheckAndCreateCountLabel(builder, item);
        return builder;
    }

    /// <summary>
    /// 正解引きアイテムを使用した場合の選択肢削除処理
    /// </summary>
    private IEnumerator DeleteSelection()
    {
        // The mask stays on while DeleteSelection waits for the response, so no taps get through
        // in the meantime.
        EventAppealTimeAnimationBuildHelper.ItemAnimationController.SwitchMaskActive(true);

        while (DeleteSelectionList == null)
        {
            yield return null;
        }

        List<GameObject> deleteObjectList = new List<GameObject>();
        // Takes the first two ids from the response and compares each with choices A, B and C; any
        // id that matches none of them falls through to D. For example, [B's id, an unmatched id]
        // gives B and D.
        for (int index = 0; index < 2; index++)
        {
            EventAppealTimeSession session = SessionManager.EventAppealTime;

            int choiceId = DeleteSelectionList.GetInt(index);
            if (session.EventChoiceAInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id.ToString()) == choiceId)
            {
                deleteObjectList.Add(session.EventChoiceA);
            }
            else if (session.EventChoiceBInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id.ToString()) == choiceId)
            {
                deleteObjectList.Add(session.EventChoiceB);
            }
            else if (session.EventChoiceCInfo.GetInt(EventAppealTimeHelper.JsonKey.m_event_appeal_time_choice_id.ToString()) == choiceId)
            {
                deleteObjectList.Add(session.EventChoiceC);
            }
            else
            {
                deleteObjectList.Add(session.EventChoiceD);
            }
        }

        // 選択不可にする
        deleteObjectList.ForEach(deleteObject => {
            deleteObject.GetComponent<BoxCollider>().enabled = false;
        });

        // 削除する選択肢画像を保存
        DeleteTargetSelection1 = deleteObjectList[0].GetComponent<UITexture>();
        DeleteTargetSelection2 = deleteObjectList[1].GetComponent<UITexture>();

        // 削除開始
        StartDeleteSelectionFlag = true;

        EventAppealTimeAnimationBuildHelper.ItemAnimationController.SwitchMaskActive(false);
    }

    /// <summary>
    /// スペシャルフィーバーアイテムオブジェクト作成ビルダー
    /// </summary>
    /// <param name="item">アイテム</param>
    /// <returns>スペシャルフィーバーアイテムオブジェクト作成ビルダー</returns>
    private VFGameObjectBuilder CreateItemThreeTimesFever(EventAppealTimeItemDto item)
    {
        GameObject itemObject = null;
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ItemThreeTimesFever;
        builder.Sprite = item.OnTexture;
        builder.LocalPosition = new VFPosition(50 , 0 , 0);
        builder.AddSetting += (gameobject) =>
        {
            itemObject = gameobject;
        };
        builder.OnClick += () =>
        {
            Action specificEffect = () =>
            {
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.TurnOnEffectFever3();
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.TurnOffEffectNormal();
            };
            Action animationEndCallback = () =>
            {
                EventAppealTimeAnimationBuildHelper.ItemAnimationController.PlayFever3Effect();
            };
            OnItemClickCommon(itemObject, item, animationEndCallback, specificEffect);
            ChangeTimeStopItemTextureToDisable();
        };
        CheckAndCreateCountLabel(builder, item, false);
        return builder;
    }

    /// <summary>
    /// ワンチャン１０倍アイテムオブジェクト作成ビルダー
    /// </summary>
    /// <param name="item">アイテム</param>
    /// <returns>ワンチャン１０倍アイテムオブジェクト作成ビルダー</returns>
    private VFGameObjectBuilder CreateItemTenTimesOnce(EventAppealTimeItemDto item)
    {
        GameObject itemObject = null;
        VFButtonBuilder builder = new VFButtonBuilder();
        builder.NameAndDepth = Depth.ItemTenTimesOnce;
        builder.Sprite = item.OnTexture;
        builder.LocalPosition = new VFPosition(121.5f , 0 , 0);
        builder.AddSetting += (gameobject) =>
        {
            itemObject = gameobject;
        };
        builder.OnClick += () =>
        {
            Action specificEffect = () =>
            {
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.TurnOnEffectFever10();
                EventAppealTimeAnimationBuildHelper.SelectionAnimationController.TurnOffEffectNormal();
            };
            Action animationEndCallback = () =>
            {
                EventAppealTimeAnimationBuildHelper.ItemAnimationController.PlayFever10Effect();
            };
            // Here the third argument, PlayFever10Effect, runs right away as the effect. The
            // selection-side fever switch runs as the end callback, after the item animation
            // finishes.
            OnItemClickCommon(itemObject, item, animationEndCallback, specificEffect);
            ChangeTimeStopItemTextureToDisable();
        };
        // Passing false disables this button whenever a fever rate is already active.
        CheckAndCreateCountLabel(builder, item, false);
        return builder;
    }

    /// <summary>
    /// 残数表示オブジェクトの作成と、フィーバー中且つ、フィーバー開始前アイテムならば押せるボタンにしない
    /// </summary>
    /// <param name="builder">ボタンビルダー</param>
    /// <param name="item">アイテム</param>
    /// <param name="isFeverEnabled">フィーバーが可能か</param>
    private void CheckAndCreateCountLabel(VFButtonBuilder builder , EventAppealTimeItemDto item , bool isFeverEnabled = true)
    {
        // A fever counts as active when ItemFeverRateTop is a defined value of EventFeverRate.
        bool isFeverNow = Enum.IsDefined(typeof(EventAppealTimeHelper.EventFeverRate) , SessionManager.EventAppealTime.ItemFeverRateTop);
        // The disabled state uses the off sprite and an IsEnabled delegate that returns false. The
        // disabled tint is set to white so the off sprite keeps its own colours.
        if ((isFeverNow && !isFeverEnabled) || item.Count <= 0) // フィーバー中にフィーバー開始前アイテムの場合、または個数0個の場合は押せない
        {
            builder.Sprite = item.OffTexture;
            builder.IsEnabled += () =>
            {
                return false;
            };
            builder.Disabled = Color.white;
        }

        // A count badge is added only outside the tutorial and only for counts above zero.
        // SubtractItemCount depends on this, since it updates only labels that exist.
        if(SessionManager.EventAppealTime.TutorialFlag == false && item.Count > 0) {
            // チュートリアル中ではなく、残り0個ではない場合は個数の表示を追加
            builder.Children.Add(CreateCountBase(item));
        }
    }

    /// <summary>
    /// アイテム個数背景オブジェクト作成ビルダー
    /// </summary>
    /// <param name="item">アイテム</param>
    /// <returns>アイテム個数背景オブジェクト作成ビルダー</returns>
    private VFGameObjectBuilder CreateCountBase(EventAppealTimeItemDto item)
    {
        // Badge background at the upper left of the button, holding the count label.
        VFGameObjectBuilder builder = new VFGameObjectBuilder
        {
            NameAndDepth = Depth.ItemCountBase,
            Texture = EventAppealTimeTexture.ItemCountBase,
            LocalPosition = new VFPosition(-38.5f , 29 , 0),
            Children =
            {
                CreateCountLabel(item)
            }
        };
        return builder;
    }

    /// <summary>
    /// アイテム個数ラベルオブジェクト作成ビルダー
    /// </summary>
    /// <param name="item">アイテム</param>
    /// <returns>アイテム個数ラベルオブジェクト作成ビルダー</returns>
    private VFLabelBuilder CreateCountLabel(EventAppealTimeItemDto item)
    {
        int itemCount = item.Count;
        // The count is capped to two digits: a count of 150 shows "99".
        if(itemCount > 99) {
            itemCount = 99; // 2桁まで
        }

        VFLabelBuilder builder = new VFLabelBuilder();
        builder.NameAndDepth = Depth.ItemCount;
        builder.LocalPosition = new VFPosition(-1.7f , 0 , 0);
        builder.Message = new VFMessage(itemCount.ToString());
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 20;
        builder.FontColor = Color.white;
        builder.Width = 100;
        builder.Height = 100;
        builder.Alignment = NGUIText.Alignment.Center; // はみ出ないように
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ClampContent;
        builder.AddSetting += (gameobject) =>
        {
            // Stores the label under the item id so SubtractItemCount can update it after use.
            CountLabelDict.Add(item.Id, gameobject.GetComponent<UILabel>());
        };
        return builder;
    }

    /// <summary>
    /// アイテムを使用するすべてのボタンで共通した処理
    /// </summary>
    /// <param name="clickedItem">使用したアイテム</param>
    /// <param name="item">アイテム</param>
    /// <param name="effect">エフェクト演出の処理</param>
    /// <param name="animationEndCallback">エフェクトを実行したあとアニメーション終了後に実行したい処理</param>
    private void OnItemClickCommon(GameObject clickedItem, EventAppealTimeItemDto item, Action effect, Action animationEndCallback = null)
    {
        // The mask goes up first, so no other item can be tapped during the 0.15 s before this
        // button is disabled.
        EventAppealTimeAnimationBuildHelper.ItemAnimationController.SwitchMaskActive(true);

        // チュートリアル中は使用アイテム履歴に残さない
        if (SessionManager.EventAppealTime.TutorialFlag == false)
        {
            SessionManager.EventAppealTime.EventUsedItemIdList.Add(item.Id);
        }

        // フッターマスク出現
        SwitchFooterMask(true);

        // 時間停止
        StopTimer();

        // エフェクト演出実行
        effect();
        // テクスチャ変更コルーチン実行（コルーチン実行前にクリックできないように、一度マスクしてアイテム押されなくする）
        VFSceneManager.SceneController.StartCoroutine(ChangeItemTextureToDisable(clickedItem, item.OffTexture));
        // アニメーションが終了した、アニメーション演出後に実行したい処理を実行するマネージャ実行
        VFSceneManager.SceneController.StartCoroutine(ItemAnimationEndCallback(animationEndCallback));
        // 残数個数更新
        SubtractItemCount(item);
    }

    /// <summary>
    /// アイテム演出終了後実行する処理を管理するコルーチン
    /// </summary>
    /// <param name="callback">終了後実行したい処理</param>
    private IEnumerator ItemAnimationEndCallback(Action callback = null)
    {
        // Polls once per frame. Once the animation stops, both masks are removed before the
        // callback runs; the choice item's callback then starts DeleteSelection, which turns the
        // mask back on.
        while (EventAppealTimeAnimationBuildHelper.ItemAnimationController.IsAnimationPlaying)
        {
            yield return null;
        }
        
        // マスク　非表示
        EventAppealTimeAnimationBuildHelper.ItemAnimationController.SwitchMaskActive(false);
        // フッターマスク　非表示
        SwitchFooterMask(false);

        if(callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// アイテムを使用した後の残り個数処理
    /// </summary>
    /// <param name="item">アイテム</param>
    private void SubtractItemCount(EventAppealTimeItemDto item)
    {
        // There is no label for tutorial items or zero counts, so nothing to update.
        if (!CountLabelDict.ContainsKey(item.Id))
        {
            return;
        }

        // アイテムを使用したらUI上の使用したアイテムの残り個数を-1する
        int rest = item.Count - 1;
        CountLabelDict[item.Id].text = rest.ToString();
    }

    /// <summary>
    /// フッターマスクのビルダー
    /// </summary>
    /// <param name="width">マスクサイズ</param>
    /// <param name="height">マスクサイズ</param>
    /// <returns>フッター用のマスク</returns>
    private IVFGameObjectBuilder CreateFooterMaskBuilder(int width, int height)
    {
        VFGameObjectBuilder builder = new VFGameObjectBuilder();
        builder.NameAndDepth = Depth.FooterMask;
        builder.Width = width;
        builder.Height = height;
        builder.AddSetting += (gameobject) =>
        {
            // Note.こちらでマスクオブジェクト格納
            FooterMask = gameobject;
        };
        return builder;
    }

    /// <summary>
    /// 0.15秒後にアイテムのテクスチャを無効状態に変更し、押せないようにする
    /// </summary>
    /// <param name="clickedItem">対象のアイテム</param>
    /// <param name="offTexture">無効状態のテクスチャ</param>
    private IEnumerator ChangeItemTextureToDisable(GameObject clickedItem, IVFSprite offTexture)
    {
        // The texture and button state change only after 0.15 s of real game time.
        yield return new WaitForSeconds(0.15f);
        UISprite sprite = clickedItem.GetComponent<UISprite>();
        sprite.spriteName = offTexture.SpriteName;

        UIButton button = clickedItem.GetComponent<UIButton>();
        button.disabledColor = Color.white;
        // isEnabled false stops further clicks; the white disabled colour keeps the off sprite
        // untinted.
        button.isEnabled = false;
    }

    /// <summary>
    /// 時間切れ停止アイテム利用時に時間切れ停止アイテムの光を消す
    /// </summary>
    private void ChangeTimeStopItemTextureToDisable()
    {
       // Reuses the same delayed routine on the time-extension button, with its off sprite.
       VFSceneManager.SceneController.StartCoroutine(ChangeItemTextureToDisable(TimeLimitStopItemObject, EventAppealTimeAtlas.ButtonEventAppealtimeItemTimeOff));
    }
}

/// <summary>
/// 使用アイテムDTO
/// </summary>
public class EventAppealTimeItemDto
{
    /// <summary>
    /// Id is compared with the ItemId values, and Count comes from the caller or the tutorial list.
    /// CreateItemIconBase fills in the two textures before any button uses them.
    /// </summary>
    public int Id { get; set; }
    public int Count { get; set; }
    public IVFSprite OnTexture { get; set; }
    public IVFSprite OffTexture { get; set; }
}
