using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// メンテナンス画面
/// </summary>
public class MaintenanceScene : AbstractVFScene
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MaintenanceScene()
    {
    }

    /// <summary>
    /// Scene上で表示するObjを作って表示する
    /// </summary>
    public override void Init()
    {
        // Init adds nothing else, so the screen is only what this popup helper builds.
        MaintenancePopUpBuildHelper.CreatePopup();
    }
}
