using System;
using ScriptEngine;

/// <summary>
/// Callbacks the story scene supplies to other screens. Any member may be unset, so callers check
/// for null first, as the history viewer does with PlayFromOthers.
/// </summary>
public class StoryDelegateDto
{
    /// <summary>
    /// 早送りを行う
    /// </summary>
    /// <remarks>
    /// onClick等で設定が必要
    /// </remarks>
    public Action FastForward { get; set; }
    /// <summary>
    /// 早送りを停止する
    /// </summary>
    /// <remarks>
    /// onClick等で設定が必要
    /// </remarks>
    public Action StopForward { get; set; }
    /// <summary>
    /// 文字速度を設定する
    /// <para>
    /// 今現在出力している文字列もすぐに、速度を変えるための処理をする
    /// </para>
    /// </summary>
    /// <remarks>
    /// onClick等で設定が必要
    /// </remarks>
    public TextSpeedHandler SetTextSpeed { get; set; }
    /// <summary>
    /// 外部の画面から、指定のラベルに飛ぶ
    /// <para>
    /// Sceneは外部から任意で移動しており、Sceneは作成されている前提をとる
    /// </para>
    /// </summary>
    /// <remarks>
    /// onClick等で設定が必要
    /// </remarks>
    public ScriptMilestoneHandler PlayFromOthers { get; set; }
    /// <summary>
    /// BGMの設定を行う
    /// </summary>
    public EnableHandler SetBgmSetting { get; set; }
    /// <summary>
    /// SEの設定を行う
    /// </summary>
    public EnableHandler SetSeSetting { get; set; }
    /// <summary>
    /// バイブレーションの設定を行う
    /// </summary>
    public EnableHandler SetVibrationSetting { get; set; }
    public RequestToShowHistoryHandler RequestToShowHistory { get; set; }
}
