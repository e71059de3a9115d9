/// <summary>
/// チュートリアル表示箇所
/// </summary>
public enum UEventTutorialRegStep
{
    /// <summary>
    /// イベント登録済み
    /// </summary>
    EventRegistered = 1,

    /// <summary>
    /// 藍音AP01に到達
    /// </summary>
    EVENT_TUTORIAL_AP01 = 10
}
