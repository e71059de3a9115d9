using System;

/// <summary>
/// かけらなどの特典取得用アラートのインターフェース
/// </summary>
public interface IBenefitGetPopup
{
    /// <summary>
    /// Poopupを作成する
    /// </summary>
    /// <param name="afterClosePopup">Popup（×など)ボタンを押した時の処理</param>
    void Create(Action afterClosePopup);
}
