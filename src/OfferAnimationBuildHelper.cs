/*
 * Runs the offer promotion. It takes the current offer from the session and fetches store prices
 * for purchase offers. It then waits until every animation image is present and builds a panel
 * with an intro animation and two buttons. State is shared through static members. OfferDto is
 * read by every builder and click handler, so LoadAndStartInitialAnimation must run first.
 * IsOfferAnimationEnd brings the buttons on screen half a second after the animation ends.
 * IsOfferAnimationDestroy tells the panel to tear down. Either button removes the panel, and
 * depending on timing and offer type it starts the my-page slide effect or opens a follow-up
 * popup.
 */
using System;
using System.Collections;
using UnityEngine;
using LANNEZO.Core;


public class OfferAnimationBuildHelper
{
    /// <summary>
    /// Polled by the panel's IsDestroy hook; set by either button and cleared again in
    /// AfterDestroy, so a later offer panel starts intact.
    /// </summary>
    private static bool IsOfferAnimationDestroy { get; set; }
    /// <summary>
    /// Stays false until half a second after the animation ends; while it is false, both buttons'
    /// UpdatePosition keeps them at the offscreen position.
    /// </summary>
    private static bool IsOfferAnimationEnd { get; set; }

    /// <summary>
    /// オファーポップアップデータ
    /// </summary>
    public static OfferDto OfferDto;

    public enum OfferType
    {
        Purchase = 1, // 商品購入訴求
        LovePartExchange = 2 // ラブエピ交換訴求
    }

    public enum OfferTimingType
    {
        Mypage = 1, // マイページ起動時
        ReadEnd = 2 // 話読み終了時
    }

    private enum Depth
    {
        Background,
        StartAnimation,
        CloseButton,
        PopupButton
    }

    /// <summary>
    /// オファー訴求開始
    /// </summary>
    public static void LoadAndStartInitialAnimation()
    {
        // Both flags are reset here because they are static and keep their values from any
        // previous offer run.
        IsOfferAnimationDestroy = false;
        IsOfferAnimationEnd = false;

        // オファーポップアップデータを取得
        OfferDto = SessionManager.Offer.CurrentOfferDto;

        // インタフェースからポップアップに表示する商品の価格情報を取得する
        if (OfferDto.OfferType == (int)OfferType.Purchase)
        {
            // One price request per product id; each result is stored with SavePriceList when its
            // callback runs.
            foreach (var offerItemDto in OfferDto.OfferItemDtoList)
            {
                ShopPriceInfoHelper.Create(offerItemDto.ProductId, (dic) =>
                {
                    // 各商品のストア情報を保存する
                    ShopPriceInfoHelper.SavePriceList(dic);
                });
            }
        }
            
        // 素材リスト取得
        CheckTextureImage();
    }

    private static IVFPanelBuilder CreateInitialAnimationPanel()
    {
        var panel = new VFPanelBuilder
        {
            // ビルドするgameobject
            NameAndDepth = PanelDepth.OfferAnimation,
            Children =
            {
                CreateStartAnimationPrefabBuilder(),
                CreatePopupButtonBuilder(),
                CreateCloseButtonBuilder()
            }
        };
        panel.IsDestroy += () => IsOfferAnimationDestroy;
        panel.AfterDestroy += () => IsOfferAnimationDestroy = false;
        return panel;
    }

    private static IVFGameObjectBuilder CreateStartAnimationPrefabBuilder()
    {
        return new VFPrefabBuilder(
            (gameObject) =>
            {
                var controller = gameObject.GetComponentInChildren<VFAnimationController>();
                var spriteController = gameObject.GetComponentInChildren<OfferAnimationController>();
                // Each of the three textures is assigned only when its file name is non-empty; an
                // empty name leaves that controller slot untouched.
                if (!string.IsNullOrEmpty(OfferDto.OfferAnimationImageFileNameLeft.FileName))
                {
                    spriteController.Item00 = OfferDto.OfferAnimationImageFileNameLeft.GetTexture();
                }
                if (!string.IsNullOrEmpty(OfferDto.OfferAnimationImageFileNameRight.FileName))
                {
                    spriteController.Item01 = OfferDto.OfferAnimationImageFileNameRight.GetTexture();
                }
                if (!string.IsNullOrEmpty(OfferDto.OfferAnimationImageFileNameCenter.FileName))
                {
                    spriteController.Doubtyna = OfferDto.OfferAnimationImageFileNameCenter.GetTexture();
                }
                // The end handler is attached before Play. When the animation ends it starts
                // AnimationCoroutine on the scene controller, since this class is not a
                // MonoBehaviour.
                controller.OnAnimationEnd += () => VFSceneManager.SceneController.StartCoroutine(AnimationCoroutine());
                spriteController.Play();
            })
        {
            Prefab = new OfferAnimationPrefab(),
            NameAndDepth = OfferAnimationBuildHelper.Depth.StartAnimation
        };
    }

    private static IEnumerator AnimationCoroutine()
    {
        // A half-second pause after the animation before the buttons move in.
        yield return new WaitForSeconds(0.5f);
        IsOfferAnimationEnd = true;
    }

    private static IVFGameObjectBuilder CreateCloseButtonBuilder()
    {
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = OfferAtlas.CloseButton,
            LocalPosition = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_02,
            Width = 38,
            Height = 32,
            OnClick = () =>
            {
                // Set before the session is reset and the follow-up runs; the panel reads it
                // through IsDestroy.
                IsOfferAnimationDestroy = true;
                SessionManager.Offer.ResetSession();
                // Mypage timing sets the slide flag on the my-page scene that matches the story
                // season; DoubtPart and LovePart share MyPageScene, and other seasons set nothing.
                // ReadEnd timing opens the ask-finishing-story popup instead.
                switch (OfferDto.OfferTimingType)
                {
                    // マイページ起動時
                    case (int)OfferTimingType.Mypage:
                        if (SessionManager.Story.SeasonId == SeasonId.DoubtPart || SessionManager.Story.SeasonId == SeasonId.LovePart)
                        {
                            MyPageScene.IsSlideEffectStart = true;
                        }
                        else if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
                        {
                            DoubtTwoMyPageScene.IsSlideEffectStart = true;
                        }
                        else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
                        {
                            DoubtThreeMyPageScene.IsSlideEffectStart = true;
                        }
                        break;
                    // 話読み終了時
                    case (int)OfferTimingType.ReadEnd:
                        StoryPopupBuildHelper.CreateAskFinishingStoryPopup();
                    break;
                    default:
                    break;
                }
            }
        };
        // Example: while the animation runs, the button sits at ScreenUtil.OffscreenPosition; half
        // a second after it ends, the next position read gives (214, 232).
        button.UpdatePosition += () => IsOfferAnimationEnd ? new VFPosition(214, 232) : ScreenUtil.OffscreenPosition;
        button.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        return button;
    }

    private static IVFGameObjectBuilder CreatePopupButtonBuilder()
    {
        var button = new VFButtonBuilder
        {
            NameAndDepth = Depth.PopupButton,
            Sprite = OfferAtlas.CheckNowButton,
            LocalPosition = ScreenUtil.OffscreenPosition,
            SE = ResourceSE.SE_01,
            Width = 230,
            Height = 56,
            OnClick = () =>
            {
                // All follow-up work waits for the display-history request. Its callback removes
                // the panel and sets the slide flag for Mypage timing. It then opens the item
                // popup for Purchase offers or the episode popup for LovePartExchange offers.
                var offerDisplayHistoryDao = new OfferDisplayHistoryDao((ret) =>
                {
                    IsOfferAnimationDestroy = true;
                    switch (OfferDto.OfferTimingType)
                    {
                        // マイページ起動時
                        case (int)OfferTimingType.Mypage:
                            if (SessionManager.Story.SeasonId == SeasonId.DoubtPart || SessionManager.Story.SeasonId == SeasonId.LovePart)
                            {
                                MyPageScene.IsSlideEffectStart = true;
                            }
                            else if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo)
                            {
                                DoubtTwoMyPageScene.IsSlideEffectStart = true;
                            }
                            else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree)
                            {
                                DoubtThreeMyPageScene.IsSlideEffectStart = true;
                            }
                            break;
                        // 話読み終了時
                        case (int)OfferTimingType.ReadEnd:
                            break;
                        default:
                        break;
                    }
                    switch (OfferDto.OfferType)
                    {
                        // 商品購入訴求
                        case (int)OfferType.Purchase:
                            OfferItemPopupBuildHelper.Create();
                            break;
                        // ラブエピ交換訴求
                        case (int)OfferType.LovePartExchange:
                            OfferEpisodePopupBuildHelper.Create();
                            break;
                        default:
                        break;
                    }
                });
                
                offerDisplayHistoryDao.Execute(null);
            }
        };
        // Same rule as the close button, with (100, -207) once IsOfferAnimationEnd is true.
        button.UpdatePosition += () => IsOfferAnimationEnd ? new VFPosition(100, -207) : ScreenUtil.OffscreenPosition;
        button.AddSetting += (gameObject) => ButtonUtility.PressedScaleUpEffect(gameObject);
        return button;
    }

    /// <summary>
    /// オファーポップアップ画像ダウンロード
    /// </summary>
    private static void CheckTextureImage()
    {
        // Counts every image, whether downloaded or already present. The panel is built when the
        // count reaches the list size. With an empty list the callback runs once after the loop.
        int count = 0;
        // Shown before any download starts and hidden only when the last image is counted.
        VFLoadingIndicator.Show();

        Action callback = () =>
        {
            // 全ての画像DLを待ち合わせる。
            count++;
            // Example: with three images, one of them missing, the two present ones bring count to
            // 1 and 2 during the loop. The download callback then brings it to 3, which builds the
            // panel.
            if (count >= OfferDto.OfferAnimationImageList.Count)
            {
                // 素材のDLが終了すればポップアップを作成する
                VFLoadingIndicator.Hide();
                CreateInitialAnimationPanel().Create(null);

                // ポップアップ表示したことを記録
                switch (OfferDto.OfferTimingType)
                {
                    // マイページ起動時
                    case (int)OfferTimingType.Mypage:
                        // The Unix time of this showing is saved under the key for its timing
                        // type; other timing values record nothing.
                        UserPrefs.ShowedOfferMypageDateAndTime = TimeUtil.GetUnixTime().ToString();
                        break;
                    // 話読み終了時
                    case (int)OfferTimingType.ReadEnd:
                        UserPrefs.ShowedOfferReadendDateAndTime = TimeUtil.GetUnixTime().ToString();
                        break;
                    default:
                    break;
                }

                // seに鳴らすオファーIDを覚えておく
                UserPrefs.ShowedLastOfferId = OfferDto.OfferId;
            }
        };

        // 必要な画像のみダウンロード（id未登録の場合はダウンロードしない）
        foreach (IVFTexture resource in OfferDto.OfferAnimationImageList)
        {
            // IsExist is checked per texture; present textures call the callback at once, inside
            // this loop.
            if (!resource.IsExist)
            {
                // ダウンロードが完了したらコールバック呼び出し
                new VFDownloadDao(resource, (_resource, result) =>
                {
                    // The result argument is not inspected. Every download callback advances the
                    // count after setting the backup attribute on the persistent download
                    // directory.
                    NoBackUpHelper.SetBackupAttribute(VFDownloadDirectory.Persistent.Path);
                    callback();
                }).Execute(null);
            }
            else
            {
                callback();
            }
        }
        if (OfferDto.OfferAnimationImageList.Count == 0)
        {
            callback();
        }
    }
}
