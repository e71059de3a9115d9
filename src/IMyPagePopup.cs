using System;

/// <summary>
/// マイページポップアップのインターフェース
/// </summary>
public interface IMyPagePopup
{
    /// <summary>
    /// ポップアップを作成する
    /// </summary>
    /// <param name="afterClosePopup">ポップアップを閉じた後の処理</param>
    void Create(Action afterClosePopup);
}
