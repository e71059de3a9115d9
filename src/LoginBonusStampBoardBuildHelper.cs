/*
 * Shows the login-bonus stamp board, plays the day's stamp, then hands over to the item-get popup.
 * Create stores its arguments, builds the panel (mask, board with earlier stamps, effect prefab)
 * and starts AnimationCoroutine on the scene controller. After one second the coroutine adds an
 * animated stamp at the slot for StampCount under StampBoardObject, which the board's AddSetting
 * must have captured by then. After two more seconds it opens LoginBonusItemGetPopupBuildHelper
 * and starts fading the board. Closing that popup sets IsPanelDestroy, and the board panel's
 * AfterDestroy then runs AfterCloseLoginStamp.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using LANNEZO.Core;

/// <summary>
/// ログインボーナススタンプボード
/// </summary>
public class LoginBonusStampBoardBuildHelper
{
    private enum Depth
    {
        Mask,
        Background,
        StampBoardStamp,
        OKButton,
        Stamp
    }

    private enum Status
    {
        Idle,
        OpenAnime,
        FadeoutAnime
    }

    private string GotCoinIconFileName;
    private string GotBonusBackgroundFileName;
    /// <summary>
    /// StampCount is 1-based: the stamp for day N sits at StampPositionList[N - 1], and earlier
    /// days are drawn statically.
    /// </summary>
    private int StampCount;
    private string StampboardFileName;
    private List<VFPosition> StampPositionList;
    private List<DlTexture> StampBoardStampList;
    private string CommentSubject;
    /// <summary>
    /// Captured in the board's AddSetting; it is the parent of the animated stamp that the
    /// coroutine creates.
    /// </summary>
    private GameObject StampBoardObject;
    private GameObject StampObject;
    private bool IsPanelDestroy;
    private Action AfterCloseLoginStamp;
    private Status AnimeStatus;

    public void Create(string iconFileName, string popupFileName, int stampCount, string stampboardFileName, List<VFPosition> stampPositionList, List<DlTexture> stampBoardStampList,string commentSubject, Action afterCloseLoginStamp)
    {
        this.GotCoinIconFileName = iconFileName;
        this.GotBonusBackgroundFileName = popupFileName;
        this.StampCount = stampCount;
        this.StampboardFileName = stampboardFileName;
        this.StampPositionList = stampPositionList;
        this.StampBoardStampList = stampBoardStampList;
        this.AfterCloseLoginStamp = afterCloseLoginStamp;
        this.CommentSubject = commentSubject;

        IVFPanelBuilder stampBoardPanelBuilder = this.CreatePanel();
        stampBoardPanelBuilder.Create();

        VFSceneManager.SceneController.StartCoroutine(this.AnimationCoroutine());
    }

    private IEnumerator AnimationCoroutine()
    {
        yield return new WaitForSeconds(1f);

        // Needs 1 <= StampCount <= the list's count, or the indexer throws. With the three default
        // positions and StampCount 3, the animated stamp lands at (113,1,0).
        VFPosition stampPosition = StampPositionList[StampCount - 1];
        IVFGameObjectBuilder stampBuilder = this.CreateAnimationStampBuilder(stampPosition);
        stampBuilder.Create(this.StampBoardObject);

        yield return new WaitForSeconds(2f);

        LoginBonusItemGetPopupBuildHelper itemGetPopup = new LoginBonusItemGetPopupBuildHelper();
        // The board stays up until this popup closes, because only its close action sets
        // IsPanelDestroy for this panel.
        itemGetPopup.Create(this.GotBonusBackgroundFileName, this.GotCoinIconFileName, this.CommentSubject, () => this.IsPanelDestroy = true);
        // The fade begins while the popup opens on top, so the board texture fades out behind it.
        this.AnimeStatus = Status.FadeoutAnime;
    }

    private IVFPanelBuilder CreatePanel()
    {
        var panelBuilder = new VFPanelBuilder(null);
        panelBuilder.NameAndDepth = PanelDepth.LoginBonus;

        panelBuilder.IsDestroy = () => this.IsPanelDestroy;
        panelBuilder.AfterDestroy += () => this.AfterCloseLoginStamp();

        panelBuilder.Children.Add(this.CreateMaskBuilder());
        panelBuilder.Children.Add(this.CreateStampBoardBuilder());
        panelBuilder.Children.Add(CreatePrefabBuilder());

        return panelBuilder;
    }

    private IVFGameObjectBuilder CreateStampBoardBuilder()
    {
        // もし設定されていなければ、全て（今までどおり）初期状態に戻す。
        if (this.StampPositionList == null || this.StampBoardStampList == null)
        {
            // If either list is missing, the positions fall back to three fixed slots, even when
            // only the stamp texture list was null, so a given position list is then replaced.
            // This fallback holds three slots, so StampCount has to stay within 1 to 3 with it.
            this.StampPositionList = new List<VFPosition>() { new VFPosition(-120,1,0),
                                            new VFPosition(-2,1,0),
                                            new VFPosition(113,1,0) };
        }

        var gameObjectBuilder = new VFGameObjectBuilder(null);

        gameObjectBuilder.Texture = new DlTexture(this.StampboardFileName);
        gameObjectBuilder.LocalPosition = new VFPosition(0, 0, 0);
        gameObjectBuilder.NameAndDepth = Depth.Background;

        // Shared with the Update lambda below; it is assigned in AddSetting, so the fade relies on
        // the board's GameObject having been created first.
        UITexture uiTexture = null;
        gameObjectBuilder.AddSetting += (gameObject) =>
            {
                this.StampBoardObject = gameObject;
                uiTexture = this.StampBoardObject.GetComponent<UITexture>();
                uiTexture.alpha = 0;
            };

        gameObjectBuilder.Animation = new PopupRotateAnimation();
        float alpha = 1;
        // Per-update fade: the local alpha goes 1, 0.8, 0.6 and so on in steps of 0.2, reaching
        // about zero after five steps. Once it is no longer above zero, the status drops to Idle
        // and the switch stops acting.
        gameObjectBuilder.Update += () =>
            {
                switch (this.AnimeStatus)
                {
                    case Status.FadeoutAnime:
                        if (alpha > 0)
                        {
                            alpha -= 0.2f;
                            uiTexture.alpha = alpha;
                        }
                        else
                        {
                            this.AnimeStatus = Status.Idle;
                        }
                        break;
                } 
            };

        // スタンプボードのスタンプ作成
        if (this.StampPositionList != null && this.StampBoardStampList != null)
        { 
            // Earned stamp textures are paired with positions by index, so StampPositionList needs
            // at least as many entries as StampBoardStampList.
            for (int i = 0; i < this.StampBoardStampList.Count; i++){
                gameObjectBuilder.Children.Add(this.CreateStampBoardStampBuilder(this.StampPositionList[i], this.StampBoardStampList[i]));
            }
        }

        // Starts at 1 and stops before StampCount, so only earlier days get a static stamp. For
        // example, StampCount 3 draws slots 0 and 1 here and leaves slot 2 for the coroutine's
        // animated stamp.
        for (int i = 1; i < this.StampCount; i++)
        {
            VFPosition stampPosition = this.StampPositionList[i - 1];
            gameObjectBuilder.Children.Add(this.CreateStampBuilder(stampPosition));
        }

        return gameObjectBuilder;
    }

    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        var maskBuilder = new VFGameObjectBuilder(null);
        maskBuilder.NameAndDepth = Depth.Mask;
        maskBuilder.LocalPosition = new VFPosition(0, 0, 0);
        maskBuilder.Sprite = PopUpAtlas.CommonMaskBackground;
        // Uses the ScreenUtil mask size with a sliced sprite, so the mask stretches to that size
        // without distorting its borders.
        maskBuilder.Height = ScreenUtil.MaskHeight;
        maskBuilder.Width = ScreenUtil.MaskWidth;
        maskBuilder.SpriteType = UIBasicSprite.Type.Sliced;

        return maskBuilder;
    }

    private IVFGameObjectBuilder CreateStampBuilder(VFPosition stampPosition)
    {
        var gameObjectBuilder = new VFGameObjectBuilder(null);

        gameObjectBuilder.LocalPosition = stampPosition;
        gameObjectBuilder.Sprite = MyPageAtlas.LoginStamp;
        gameObjectBuilder.NameAndDepth = Depth.Stamp;

        return gameObjectBuilder;
    }

    // スタンプ獲得済
    private IVFGameObjectBuilder CreateStampBoardStampBuilder(VFPosition stampPosition, IVFTexture stampBoardStamp)
    {
        var gameObjectBuilder = new VFGameObjectBuilder(null);

        gameObjectBuilder.LocalPosition = stampPosition;
        gameObjectBuilder.Texture = stampBoardStamp;
        gameObjectBuilder.NameAndDepth = Depth.StampBoardStamp;
        // Fixed at 95×95 regardless of the texture's own size.
        gameObjectBuilder.Width = 95;
        gameObjectBuilder.Height = 95;

        return gameObjectBuilder;
    }

    private IVFGameObjectBuilder CreateAnimationStampBuilder(VFPosition stampPosition)
    {
        // Drop-in animation: angle starts at 90 and falls by animeSpeed on each Update, and
        // progress = sin(angle). Trace: on the first Update angle is 87, progress ≈ 0.9986, scale
        // ≈ 5.79 and alpha ≈ 0.50. After 30 updates angle is 0, progress 0, scale 0.8 and alpha
        // 1.5. The next Update finds progress not above zero and settles scale at 1.
        float startScale = 5;
        float animeSpeed = 3;
        float angle = 90f;

        float scale = startScale;
        float progress = 1;

        var gameObjectBuilder = new VFGameObjectBuilder(null);
        gameObjectBuilder.LocalPosition = stampPosition;
        gameObjectBuilder.Sprite = MyPageAtlas.LoginStamp;
        gameObjectBuilder.NameAndDepth = Depth.Stamp;
        // Starts at startScale (5) until the first Update computes the sine-based scale.
        gameObjectBuilder.LocalScale = new Vector3(scale, scale, 1);

        UISprite stampSprite = null;
        gameObjectBuilder.AddSetting += (gameObject) =>
        {
            this.StampObject = gameObject;
            stampSprite = this.StampObject.GetComponent<UISprite>();
            // The stamp is hidden until the first Update sets its alpha from progress.
            stampSprite.alpha = 0;
        };

        gameObjectBuilder.Update += () =>
            {
                angle -= animeSpeed;

                if (progress > 0)
                {
                    float angleInRadian = angle * Mathf.PI / 180;
                    progress = Mathf.Sin(angleInRadian);

                    scale = startScale * progress + 0.8f;

                    stampSprite.alpha = (1 - progress) + 0.5f;
                }
                else
                {
                    scale = 1f;
                }
            };

        // Reads the captured scale on each call, so the changes made in the Update lambda drive
        // the stamp's size.
        gameObjectBuilder.UpdateScale += () => new Vector3(scale, scale);

        return gameObjectBuilder;
    }

    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var builder = new VFPrefabBuilder((gameObject) =>
            {
                var panel = gameObject.GetComponent<UIPanel>();
                // Fixed depth 96 on the effect prefab's own UIPanel, applied when the prefab
                // instance is created.
                panel.depth = 96;
            });

        var prefab = new LoginBonusEffectPrefab();

        builder.Name = "LoginBonusEffect";
        builder.Prefab = prefab;

        return builder;
    }
}
