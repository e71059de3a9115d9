/*
 * Shows one full-screen logo image per visit to this scene and advances a small state machine kept
 * in SessionManager.Logo across visits. Init first calls SetLogoImageInfo, which reads
 * BgImageType, sets the wait time and image name for the current step and stores the next step.
 * Init then builds the background panel, whose texture reads that image name, so the two calls
 * must stay in this order. Once the image object is set up, a coroutine waits WaitTime seconds and
 * MoveScene either reloads this scene for the next image or moves to Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class LogoScene : AbstractVFScene
{
    /// <summary>
    /// Filled once in Init and handed out as-is by PanelList.
    /// </summary>
    private List<IVFPanelBuilder> PanelLists = new List<IVFPanelBuilder>();

    private enum Depth
    {
        Background,
    }

    /// <summary>
    /// 読み込み画像種別
    /// </summary>
    private enum LogoImageStatus
    {
        Warning,
        Attention,
        VolLogo,
        LogoEnd,
    }

    public override void Init()
    {
        SetLogoImageInfo();
        PanelLists.Add(CreateBackgroundPanel());
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get { return this.PanelLists; }
    }

    /// <summary>
    /// Depth0のビルダを作成します
    /// </summary>
    /// <returns>Depth0のビルダ</returns>
    private IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Background,
            Children = { 
                this.CreateBackgroundBuilder(),
            }
        };
    }

    /// <summary>
    /// ロゴイメージのビルダを作成します
    /// </summary>
    /// <returns>ロゴイメージのビルダ</returns>
    private IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        return new VFButtonBuilder
        {
            NameAndDepth = Depth.Background,
            Texture = new VFTexture(SessionManager.Logo.BgImageName, ResourceDirectory.LogoTexture),
            Hover = Color.white,
            Pressed = Color.white,
            OnClick = !UserPrefs.InitFlag ? () => { Scene.Init.Move(); } : (Action)null,
            AddSetting = (GameObject gameObject) =>
            {
                // The coroutine is started on the scene controller when the object is set up, so
                // the wait begins as soon as the image exists.
                VFSceneManager.SceneController.StartCoroutine(this.SkipScene());
            }
        };
    }

    /// <summary>
    /// 指定時間待機後にシーン遷移するコルーチン
    /// </summary>
    private IEnumerator SkipScene()
    {
        yield return new WaitForSeconds((float)SessionManager.Logo.WaitTime);
        this.MoveScene();
    }

    private void MoveScene()
    {
        // SetLogoImageInfo has already stored the next step, so this reads the step after the one
        // shown. After the vol image it reads LogoEnd and goes to Init. After the warning image it
        // reads Attention and reloads Logo.
        switch (SessionManager.Logo.BgImageType)
        {
            case (int)LogoImageStatus.LogoEnd:
                Scene.Init.Move();
                break;
            default:
                Scene.Logo.Move();
                break;
        }
    }

    /// <summary>
    /// ロゴイメージの表示方を指定するメソッド
    /// </summary>
    private void SetLogoImageInfo()
    {
        // Trace from type 0 (Warning): show the warning image for 4 s and store Attention. On the
        // next visit, show the attention image for 4 s and store VolLogo. Then show the vol image
        // for 3 s and store LogoEnd. The default covers LogoEnd and any other value, and restarts
        // at the warning image.
        switch (SessionManager.Logo.BgImageType)
        {
            // 注意ロゴはwait4秒
            case (int)LogoImageStatus.Warning:
                SessionManager.Logo.WaitTime = 4;
                SessionManager.Logo.BgImageName = "bg_logo_warning.png";
                SessionManager.Logo.BgImageType = (int)LogoImageStatus.Attention; // 次回に備えて状態更新
                break;
            // アテンションロゴはwait4秒
            case (int)LogoImageStatus.Attention:
                SessionManager.Logo.WaitTime = 4;
                SessionManager.Logo.BgImageName = "bg_logo_attention.png";
                SessionManager.Logo.BgImageType = (int)LogoImageStatus.VolLogo; // 次回に備えて状態更新
                break;
            // 会社ロゴはwait3秒
            case (int)LogoImageStatus.VolLogo:
                SessionManager.Logo.WaitTime = 3;
                SessionManager.Logo.BgImageName = "bg_logo_vol.png";
                SessionManager.Logo.BgImageType = (int)LogoImageStatus.LogoEnd; // 次回に備えて状態更新
                break;

            default:
                SessionManager.Logo.WaitTime = 4;
                SessionManager.Logo.BgImageName = "bg_logo_warning.png";
                SessionManager.Logo.BgImageType = (int)LogoImageStatus.Attention; // 次回に備えて状態更新
                break;
        }
    }
}
