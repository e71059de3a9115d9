/*
 * Shows a login-bonus stamp board: a mask, a board texture holding earlier stamps and board stamp
 * images, and an effect prefab. Create builds the panel, then starts a coroutine on the scene
 * controller. After one second the coroutine adds today's stamp with a shrinking animation. After
 * two more seconds it opens a LimitedLoginBonusItemGetPopupBuildHelper popup and switches the
 * board to FadeoutAnime. Closing that popup sets IsPanelDestroy, so the panel is destroyed and
 * AfterCloseLoginStamp runs. The public fields must be filled before Create is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class LimitedLoginBonusStampBoardBuildHelper : IMyPagePopup
{
    public string GotItemObjectFileName;

    public string GotBonusBackgroundFileName;

    /// <summary>
    /// StampCount counts stamps including today's, which sits at StampPositionList[StampCount - 1].
    /// It must therefore be at least 1 and no larger than the position list, or indexing throws.
    /// </summary>
    public int StampCount;

    public string StampboardFileName;

    /// <summary>
    /// Its indexes pair with StampBoardStampList, so it must be at least as long as that list.
    /// </summary>
    public List<VFPosition> StampPositionList;

    public List<DlTexture> StampBoardStampList;

    public string CommentSubject;

    /// <summary>
    /// This is assigned when the board's GameObject is set up. The coroutine parents the animated
    /// stamp to it after its first wait.
    /// </summary>
    private GameObject StampBoardObject;

    private GameObject StampObject;

    private bool IsPanelDestroy;

    private System.Action AfterCloseLoginStamp;

    private Status AnimeStatus;

    enum Status
    {
        Idle,
        OpenAnime,
        FadeoutAnime,
    }

    /// <summary>
    /// The panel is created before the coroutine starts, so StampBoardObject can be assigned before
    /// the coroutine needs it.
    /// </summary>
    public void Create(System.Action afterCloseLoginStamp)
    {
        AfterCloseLoginStamp = afterCloseLoginStamp;

        var panel = CreatePanel();
        panel.Create();

        VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());
     }

    private IEnumerator AnimationCoroutine()
    {
        yield return new WaitForSeconds(1.0f);
        //拡大を行ったあと、StampBoardにスタンプを押す
        var stampPosition = StampPositionList[StampCount - 1];
        var stampBuilder = CreateAnimationStampBuilder(stampPosition);
        stampBuilder.Create(StampBoardObject);

        yield return new WaitForSeconds(2.0f);

        var itemGetPopupBuilder = new LimitedLoginBonusItemGetPopupBuildHelper();

        itemGetPopupBuilder.Create
        (
            GotBonusBackgroundFileName, 
            GotItemObjectFileName, 
            CommentSubject,
            () => 
            {
                // Closing the item popup is what ends the board: IsDestroy starts returning true.
                IsPanelDestroy = true;
            }
        );

        // The fade is set right after the popup opens, so the board fades out behind it.
        AnimeStatus = Status.FadeoutAnime;
    }

    private IVFPanelBuilder CreatePanel()
    {
        var panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.LoginBonus,
            IsDestroy = () => 
            {
                return IsPanelDestroy;
            },
            AfterDestroy = () => 
            {
                AfterCloseLoginStamp();
            }
        };

        //インスタンス化
        panel.Children.Add(CreateMaskBuilder());
        panel.Children.Add(CreateStampBoardBuilder());
        panel.Children.Add(CreatePrefabBuilder());

        return panel;
    }

    enum Depth
    {
        Mask,
        Background,
        StampBoardStamp,
        OKButton,
        Stamp,
    }

    private IVFGameObjectBuilder CreateStampBoardBuilder()
    {
        var objectBuilder = new VFGameObjectBuilder
        {
            Texture = new DlTexture(StampboardFileName),
            LocalPosition = new VFPosition(0f, 0f, 0f),
            NameAndDepth = Depth.Background
        };

        // The board starts at alpha 0 as set here. The fade later writes into the same captured
        // UITexture.
        UITexture tex = null;
        objectBuilder.AddSetting += go => 
        {
            StampBoardObject = go;
            tex = StampBoardObject.GetComponent<UITexture>();
            tex.alpha = 0;
        };

        objectBuilder.Animation = new PopupRotateAnimation();

        // colorAlpha drops by 0.2 per Update call while it is above zero, reaching zero or below
        // after about five calls. The next call sets Idle, after which the switch changes nothing.
        var colorAlpha = 1f;
        objectBuilder.Update += () =>
        {
            switch (AnimeStatus)
            {
                case Status.FadeoutAnime:
                    //徐々にフェードアウトしていく
                    if (colorAlpha > 0f)
                    {
                        colorAlpha -= 0.2f;
                        tex.alpha = colorAlpha;
                    }
                    else
                    {
                        AnimeStatus = Status.Idle;
                    }
                    break;
            }
        };

        // Each board stamp image is placed at the position with the same index.
        for (var i = 0; i < StampBoardStampList.Count; i++)
        {
            objectBuilder.Children.Add(CreateStampBoardStampBuilder(StampPositionList[i], StampBoardStampList[i]));
        }

        // This adds static stamps for days before today. With StampCount 3 it adds positions 0 and
        // 1; with StampCount 1 it adds none. Today's stamp comes from the coroutine instead.
        for (var i = 1; i < StampCount; i++)
        {
            var stampPosition = StampPositionList[i-1];
            objectBuilder.Children.Add(CreateStampBuilder(stampPosition));
        }

        return objectBuilder;
    }

    private IVFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder
        {
            NameAndDepth = Depth.Mask,
            LocalPosition = new VFPosition(0f, 0f, 0f),
            Sprite = PopUpAtlas.CommonMaskBackground,
            Height = ScreenUtil.MaskHeight,
            Width = ScreenUtil.MaskWidth ,
            SpriteType= UIBasicSprite.Type.Sliced
        };
    }

    /// <summary>
    /// A finished stamp is drawn without animation, above the board stamp images in the Depth
    /// order.
    /// </summary>
    private IVFGameObjectBuilder CreateStampBuilder(VFPosition stampPosition)
    {
        return new VFGameObjectBuilder
        {
            LocalPosition = stampPosition,
            Sprite = MyPageAtlas.LoginStamp,
            NameAndDepth = Depth.Stamp
        };
    }

    private IVFGameObjectBuilder CreateStampBoardStampBuilder(VFPosition stampPosition, IVFTexture stampBoardStamp)
    {
        return new VFGameObjectBuilder
        {
            LocalPosition = stampPosition,
            Texture = stampBoardStamp,
            NameAndDepth = Depth.StampBoardStamp,
            Width=95,
            Height=95
        };
    }

    /// <summary>
    /// Animation trace: angle starts at 90 and drops 3 per Update. The stamp shows at scale 5 and
    /// alpha 0 until the first Update. That call sets angle 87, progress sin(87°)≈0.9986,
    /// scale≈5.79 and alpha≈0.50. After 30 calls the angle is 0, so progress is 0, scale 0.8 and
    /// alpha 1.5. Because the progress check runs before the new value is computed, the following
    /// call takes the else branch and snaps scale to 1. UpdateScale then reports the current scale.
    /// </summary>
    private IVFGameObjectBuilder CreateAnimationStampBuilder(VFPosition stampPosition)
    {
        var startScale = 5.0f;
        var animeSpeed = 3.0f;
        var angle = 90.0f;
        var scale = startScale;
        var progress = 1.0f;

        UISprite stampSprite = null;
        var objectBuilder = new VFGameObjectBuilder
        {
            LocalPosition = stampPosition,
            Sprite = MyPageAtlas.LoginStamp,
            NameAndDepth = Depth.Stamp,
            LocalScale = new Vector3(scale, scale, 1.0f)
        };


        objectBuilder.AddSetting += go => 
        {
            StampObject = go;
            stampSprite = StampObject.GetComponent<UISprite>();
            stampSprite.alpha = 0.0f;
        };

        objectBuilder.Update += () =>
        {
            // The angle keeps decreasing after the stamp settles, but progress is no longer
            // recomputed, so it has no effect.
            angle -= animeSpeed;
            if (progress > 0f)
            {
                progress = Mathf.Sin(angle * Mathf.Deg2Rad);
                //入場から退場する間に、徐々に縮小していく 最小0.8
                scale = (startScale) * progress + 0.8f;

                stampSprite.alpha = 1 - progress + 0.5f;
            }
            else
            {
                scale = 1;
            }
        };

        objectBuilder.UpdateScale += () =>
        {
            return new Vector3(scale, scale);
        };

        return objectBuilder;
    }

    /// <summary>
    /// This static builder uses no instance state. It only names the LoginBonusEffect prefab and
    /// forces its UIPanel depth to 96.
    /// </summary>
    private static IVFGameObjectBuilder CreatePrefabBuilder()
    {
        var objectBuilder = new VFPrefabBuilder(go =>
        {
            var panel = go.GetComponent<UIPanel>();
            panel.depth = 96;
        });

        var prefab = new LoginBonusEffectPrefab();

        objectBuilder.Name = "LoginBonusEffect";
        objectBuilder.Prefab = prefab;

        return objectBuilder;
    }
}
