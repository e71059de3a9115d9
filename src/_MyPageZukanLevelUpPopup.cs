/*
 * Shows a level-up popup over a mask, animating the level number from PreviousLevel to
 * CurrentLevel. The background texture is built at almost zero alpha. Once it is set up, it adds a
 * prefab child whose animation controller gets a label with the old level and takes the new level
 * as its after text. Two frames later a rotate animation is attached to the background and the
 * prefab is moved into place. When that animation ends, the level-up animation plays after a short
 * delay. The OK button marks the status as closing, the panel's Update turns that into the destroy
 * flag, and the AfterDestroy hook then calls the caller's close action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public class MyPageZukanLevelUpPopup : IMyPagePopup
{
    /// <summary>
    /// Assigned by the caller before Create; it becomes the popup's background texture.
    /// </summary>
    public IVFTexture BackgroundTexture;

    /// <summary>
    /// Set during prefab setup and used only after the rotate animation ends, so it is assigned
    /// before PlayLevelUpAnimation reads it.
    /// </summary>
    private OtokoZukanAnimationController LevelUpAnimationController;

    /// <summary>
    /// Both levels are formatted with "000", so 7 shows as "007".
    /// </summary>
    public int CurrentLevel;
    public int PreviousLevel;

    private MyPageZukanLevelUpPopup.Status AnimeStatus;

    /// <summary>
    /// Returned by the panel's IsDestroy check; set only from the panel Update once the status
    /// becomes CloseAnime.
    /// </summary>
    private bool IsPanelDestroy;

    private enum Depth
    {
        Mask,
        Background,
        OKButton,
        LevelLabel,
        LvLetterLabel,
    }

    private enum Status
    {
        Idle,
        OpenAnime,
        CloseAnime
    }

    public void Create(System.Action itemGetPopupCloseAction)
    {
        this.CreatePanel(itemGetPopupCloseAction).Create(null);
    }

    private IVFPanelBuilder CreatePanel(System.Action itemGetPopupCloseAction)
    {
        var builder = new VFPanelBuilder();
        builder.NameAndDepth = PanelDepth.OtokoZukanLvUpPopup;
        builder.IsDestroy = () => this.IsPanelDestroy;
        builder.AfterDestroy = () =>
        {
            if (itemGetPopupCloseAction != null) {
                itemGetPopupCloseAction();
            }
        };
        builder.Children.Add(this.CreateMaskBuilder());
        builder.Children.Add(this.CreateItemGetPopupBuilder());

        var alpha = 1.0f;
        UIPanel panel = null;
        builder.AddSetting += (gameObject) =>
        {
            panel = gameObject.GetComponent<UIPanel>();
            panel.alpha = alpha;
        };

        // Only CloseAnime is tested later; OpenAnime marks the popup as open from the start.
        this.AnimeStatus = Status.OpenAnime;
        
        builder.Update += () =>
        {
            if (this.AnimeStatus == Status.CloseAnime)
            {
                IsPanelDestroy = true;
            }
        };
        return builder;
    }

    private IVFGameObjectBuilder CreateItemGetPopupBuilder()
    {
        var builder = new VFGameObjectBuilder();

        builder.Texture = this.BackgroundTexture;

        builder.LocalPosition = new VFPosition(0, 0);
        builder.NameAndDepth = Depth.Background;
        builder.Children.Add(this.CreateOKButtonBuilder());
        builder.Children.Add(this.CreateLvLetter());

        builder.AddSetting += (gameobject) =>
        {
            gameobject.GetComponent<UITexture>().alpha = 0.01f;
            // The prefab child is added from this setup delegate because it needs the background's
            // GameObject, which the rotate coroutine animates.
            builder.Children.Add(this.CreateMyPageZukanLevelUpPrefab(gameobject));
        };

        return builder;
    }

    private IEnumerator PlayLevelUpAnimation()
    {
        // The 0.2 second wait starts when the rotate animation's end callback launches this
        // coroutine.
        yield return new WaitForSeconds(0.2f);
        LevelUpAnimationController.PlayLevelUp();
    }

    private IVFGameObjectBuilder CreateMyPageZukanLevelUpPrefab(GameObject parent)
    {
        var builder = new VFPrefabBuilder();
        builder.Prefab = new MyPageZukanLevelUpPrefab();
        builder.NameAndDepth = Depth.Background;
        builder.AddSetting += (gameobject) =>
        {
            var animeController = gameobject.GetComponent<OtokoZukanAnimationController>();

            // The label showing PreviousLevel is built under the controller's LabelBeforeRoot and
            // registers itself as LvBeforeLabel, while AfterText holds CurrentLevel.
            this.CreateLevelLabel(animeController).Create(animeController.LabelBeforeRoot, null);
            animeController.AfterText = CurrentLevel.ToString("000");
            this.LevelUpAnimationController = animeController;
            
            VFSceneManager.SceneController.StartCoroutine(this.SetPopupRotateAnimation(parent, gameobject));
        };
        // Starts far outside the popup; the rotate coroutine later resets it to the parent's
        // origin.
        builder.Position = new VFPosition(10000, 10000);
        return builder;
    }

    private IEnumerator SetPopupRotateAnimation(GameObject parent, GameObject self)
    {
        // Waits two frames before attaching the animation controller and the rotate animation to
        // the background.
        yield return null;
        yield return null;

        var animController = parent.AddComponent<VFAnimationController>();
        // The end callback is assigned before the animation is added, so it is already in place
        // when the rotate animation finishes.
        animController.OnAnimationEnd = () =>
        {
            VFSceneManager.SceneController.StartCoroutine(this.PlayLevelUpAnimation());
        };
        VFBuildHelper.AddAnimation(parent, new PopupRotateAnimation());

        self.transform.localPosition = Vector3.zero;
    }

    private IVFGameObjectBuilder CreateLevelLabel(OtokoZukanAnimationController controller)
    {
        var builder = new VFLabelBuilder();
        builder.LocalPosition = new VFPosition(32, 36.5f);
        builder.NameAndDepth = Depth.LevelLabel;
        builder.Message = new VFMessage(this.PreviousLevel.ToString("000"));
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 109;
        builder.FontColor = Color.white;
        builder.Width = 485;
        builder.Height = 400;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ClampContent;

        builder.AddSetting += (gameobject) =>
        {
            // Hands the old-level label to the controller so the level-up animation can act on it.
            controller.LvBeforeLabel = gameobject;
        };
        return builder;
    }


    private IVFGameObjectBuilder CreateLvLetter()
    {
        var builder = new VFLabelBuilder();
        builder.LocalPosition = new VFPosition(-98, 25);
        builder.NameAndDepth = Depth.LvLetterLabel;
        builder.Message = new VFMessage("Lv.");
        builder.Font = ResourceFont.MainFont;
        builder.FontSize = 65;
        builder.FontColor = Color.white;
        builder.Width = 485;
        builder.Height = 400;
        builder.Alignment = NGUIText.Alignment.Center;
        builder.MaxLine = 1;
        builder.Overflow = UILabel.Overflow.ClampContent;
        return builder;
    }

    private IVFGameObjectBuilder CreateOKButtonBuilder()
    {
        var builder = new VFButtonBuilder();
        builder.Sprite = PopUpAtlas.ButtonPopupOK;
        builder.LocalPosition = new VFPosition(0, -140.3f);

        builder.NameAndDepth = Depth.OKButton;

        builder.AddSetting += gameObject =>
        {
            ButtonUtility.PressedScaleUpEffect(gameObject);
        };

        builder.OnClick += () =>
        {
            // Only flags the close; the panel's Update then sets IsPanelDestroy, which ends the
            // panel and triggers the close action.
            this.AnimeStatus = Status.CloseAnime;
        };

        return builder;
    }

    private VFGameObjectBuilder CreateMaskBuilder()
    {
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Mask,
            Sprite = PopUpAtlas.CommonMaskBackground,
            Width = ScreenUtil.MaskWidth,
            Height = ScreenUtil.MaskHeight,
            SpriteType = UIBasicSprite.Type.Sliced,
            LocalPosition = new VFPosition(VFPositionType.Center, null),
        };
    }
}
