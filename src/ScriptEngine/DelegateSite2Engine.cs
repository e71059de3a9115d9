using System.Collections;

namespace ScriptEngine
{
    //各ゲームシーケンスからエンジンを利用するときのデリゲートインターフェース

    public delegate void SetTextOptionHandler(float speed, float wait, UnityEngine.Color color);

    /// <summary>
    /// show is a plain flag; the handler returns nothing, so the caller gets no sign of when the
    /// dialog appears or hides.
    /// </summary>
    public delegate void ShowDialogHandler(bool show);

    /// <summary>
    /// One flag turns a feature on or off; the delegate says nothing of which feature, so each site
    /// decides.
    /// </summary>
    public delegate void EnableHandler(bool flag);

    /// <summary>
    /// コンフィグ画面のティザーリーダーの読み出し速度の変更
    /// </summary>
    public delegate void TextSpeedHandler(TextSpeed speed);

    /// <summary>
    /// コンフィグ初期値の読込
    /// </summary>
    public delegate System.Collections.IEnumerator ConfigHandling(Config config);

    /// <summary>
    /// ティザーリーダーパターンの進捗度
    /// </summary>
    public delegate void TextProgressHandler(TextProgress progress);

    /// <summary>
    /// ティザーリーダー終了時の処理
    /// </summary>
    public delegate void FinishHandler(FinishSetting finish);

    /// <summary>
    /// ティザーリーダー開始時の処理
    /// </summary>
    public delegate void PlaySettingHandler(PlaySetting play);

    /// <summary>
    /// ティザーリーダージャンプ時の処理
    /// </summary>
    public delegate void StoryJumpHandler(StoryJumpType jump);

    /// <summary>
    /// コンフィグ初期情報の書き出し
    /// </summary>
    public delegate void ConfigHandler(Config config);

    /// <summary>
    /// コンフィグ情報の書き出しに失敗した
    /// </summary>
    public delegate void ErrorActionHandler(ErrorActionType error);

    /// <summary>
    /// ティザーリーダーで演出済みかどうか
    /// </summary>
    public delegate bool IsFullTextShownHandler();

    /// <summary>
    /// 履歴要求
    /// </summary>
    public delegate void ReadyToShowHistoryHandler(string json);

    /// <summary>
    /// 履歴要求
    /// </summary>
    public delegate void RequestToShowHistoryHandler(ReadyToShowHistoryHandler callback);

    /// <summary>
    /// 読み込み終了時点でのSCRIPTの終了判断の必要な情報
    /// </summary>
    public delegate void ScriptMilestoneHandler(string scriptName, int sheetNumber, string label);

    /// <summary>
    /// Same shape as IsFullTextShownHandler; one method group converts to either, so check which
    /// type a site expects.
    /// </summary>
    public delegate bool ShowFullTextHandler();

    /// <summary>
    /// callback runs after the movie; an implementation that never invokes it leaves the caller
    /// with no completion signal.
    /// </summary>
    public delegate void PlayMovieHandler(ArticleMovie movie, System.Action callback);

    /// <summary>
    /// テキスト解析
    /// </summary>
    public delegate void ShowTextHandler(ArticleText text);

    /// <summary>
    /// 選択肢時の回答
    /// </summary>
    public delegate void SelectChoiceHandler(int index);

    /// <summary>
    /// The player's pick comes back through callback as an int index, by way of
    /// SelectChoiceHandler.
    /// </summary>
    public delegate void ShowSelectorHandler(ArticleSelector selector, SelectChoiceHandler callback);

    /// <summary>
    /// アラート表示起動解析
    /// </summary>
    public delegate void AlarmHandler(ArticleAlarm alarm);

    public interface DelegateSite2Engine
    {
        /// <summary>
        /// Gameの画面のどこかしらをタッチしたんので全体演出を早めるトリガーをONにする
        /// </summary>
        void OnPressAnywhere();

        /// <summary>
        /// Gameの速読ボタンを押したので、高速再生トリガーをONにする
        /// </summary>
        void OnFastForward();

        /// <summary>
        /// Gameの自動ボタンを押したので、自動再生トリガーをONにする
        /// </summary>
        void OnAutoForward();

        /// <summary>
        /// Game全体を止める
        /// </summary>
        void OnStopForward();

        /// <summary>
        /// テキスト表示速度の変更を受けたので、テキストの表示速度の調節指示を出す
        /// </summary>
        void OnSetTextSpeed(TextSpeed speed);

        /// <summary>
        /// ティザーリーダーパターンタイプの進行状況に変化があったので、調整を行う
        /// </summary>
        void OnReceiveTextProgress(TextProgress progress);

        /// <summary>
        /// 外部からJUMP命令が来たので。次シートを差し出し、演出開始指示を出す
        /// </summary>
        void OnLoadScript(string scriptName, int sheetNumber, string label);

        /// <summary>
        /// BGMの再生フラグを受け取ったので、Coreの指示を出す
        /// </summary>
        void OnSetBgm(bool flag);

        /// <summary>
        ///  SEの再生フラグを受け取ったので、Coreの指示を出す
        /// </summary>
        void OnSetSe(bool flag);

        /// <summary>
        ///  VOICEの再生フラグを受け取ったので、Coreの指示を出す
        /// </summary>
        void OnSetVoice(bool flag);

        /// <summary>
        ///  VIBRATIONの再生フラグを受け取ったので、Coreの指示を出す
        /// </summary>
        void OnSetVibration(bool flag);

        /// <summary>
        /// ティザーリーダーの終了指示通知を受け取ったので、Coreの指示を出す
        /// </summary>
        void OnReceiveFinishSetting(FinishSetting finish);

        /// <summary>
        /// ティザーリーダーの開始指示通知を受け取ったので、Coreの指示を出す
        /// </summary>
        void OnReceivePlaySetting(PlaySetting play);

        /// <summary>
        /// ティザーリーダーの・先送り指示通知を受け取ったので、再生予定のシート群から先送りを実行する
        /// </summary>
        void OnReceiveJumpOrder(StoryJumpType jump);

        /// <summary>
        ///  履歴書き出しの要求を受けたので、Exporterオブジェクトを作って、結果を渡す
        /// </summary>
        void OnRequestToShowHistory(ReadyToShowHistoryHandler callback);

        /// <summary>
        ///  全文表示したので、無効なボタンを有効にして、Exporterオブジェクトを作って、結果を渡す
        /// </summary>
        void OnShownFullText();

        /// <summary>
        ///  コンフィグセーブ失敗時の通知をしてやる
        /// </summary>
        void OnReceiveErrorAction(ErrorActionType error);
    }
}
