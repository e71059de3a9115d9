using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ログインボーナススタンプ（ポップアップ）
/// </summary>
public class LoginBonusPopup : IMyPagePopup
{
    /// <summary>
    ///     獲得アイテム画像ファイル名
    /// </summary>
    public string GotItemObjectFileName { get; set; }

    /// <summary>
    ///     獲得報酬の背景画像ファイル名
    /// </summary>
    public string GotBonusBackgroundFileName { get; set; }

    /// <summary>
    /// ログイン回数
    /// </summary>
    public int StampCount { get; set; }

    /// <summary>
    /// ポップアップ画像の名前
    /// </summary>
    public string StampboardFileName { get; set; }

    /// <summary>
    /// コメント題名.
    /// </summary>
    public string CommentSubject { get; set; }

    /// <summary>
    /// スタンプボードのスタンプリスト
    /// 画像
    /// </summary>
    public List<DlTexture> StampBoardStampList;
    /// <summary>
    /// スタンプボードの画像の位置調整リスト
    /// スタンプの現在のスタンプ位数%7を添字として取得し、値として使用
    /// </summary>
    public List<VFPosition> StampPositionList;

    /// <summary>
    /// ポップアップ表示
    /// </summary>
    /// <param name="afterCloseLoginStamp">明示的にポップアップを閉じて行う後処理を指定可能</param>
    public void Create(Action afterCloseLoginStamp)
    {
        // All drawing and closing is delegated to the helper; this class only carries the values.
        LoginBonusStampBoardBuildHelper loginBonusStampBoardBuildHelper
            = new LoginBonusStampBoardBuildHelper();

        // Arguments are positional, so this order must stay in step with the helper's parameters.
        // Both lists are passed as they are, so null or short lists reach the helper unchanged.
        loginBonusStampBoardBuildHelper.Create(
            this.GotItemObjectFileName, this.GotBonusBackgroundFileName, StampCount,
            this.StampboardFileName,this.StampPositionList, 
            this.StampBoardStampList, this.CommentSubject,afterCloseLoginStamp);
    }
}
