using System;

/// <summary>
/// 各シーンでのエフェクト演出をするためのインターフェース
/// </summary>
public interface ISearchEffect
{
    /// <summary>
    /// インターフェース演出のマスクを消すかどうかフラグ
    /// </summary>
    bool IsMaskDestroy { get; }

    /// <summary>
    /// 各演出を行う
    /// </summary>
    /// <param name="callback">演出後の処理</param>
    void Create(Action callback);
}
