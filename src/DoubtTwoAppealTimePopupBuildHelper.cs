/*
 * Builds the popups for a time-limited appeal feature: an explanation popup, stamina and coin
 * shortage notices, a stamina-recovered notice and a missing-information error. Each public method
 * assembles element builders with the private factory helpers and passes them to CreatePanel.
 * CreatePanel nests them under a single panel builder and returns it, and the caller then calls
 * Create on the result. Popup lifetime rests on one captured flag: clicking the positive or close
 * button clears it, and the panel's IsDestroy check reports that change.
 */
using UnityEngine;
using System;
using LANNEZO.Core;

public static class DoubtTwoAppealTimePopupBuildHelper
{
    /// <summary>
    /// 表示深度
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// Values rise in declaration order from Mask (0) to CloseButton (8), and each element
        /// passes its member to NameAndDepth, so reordering these members changes every element's
        /// depth.
        /// </summary>
        Mask,
        Background,
        CautionIcon,
        Charm,
        Title,
        Subtitle,
        Label,
        PositiveButton,
        CloseButton,
    }

    /// <summary>
    /// 追加ポップアップ説明画面表示
    /// </summary>
    public static void CreateExplanationPopup()
    {
        // Only a mask, a textured background, a charm and a close button are passed; the title,
        // labels, positive button and callback slots are all null.
        CreatePanel(
            CreateMask(),
            CreateBackgroundTexture(DoubtTwoAppealTimeTexture.ExplanationBackground, new VFPosition(0, 26, 0)),
            null,
            CreateCharmObject(DoubtTwoAppealTimeAtlas.ObjectPopupCharmBishopRight, new VFPosition(146.5f, 271, 0)),
            null,
            null,
            null,
            null,
            null,
            CreateCloseButton(new VFPosition(5, -290, 0), () =>
            {
                // Closing this popup during the TUTORIAL_TD12 registration step moves the tutorial
                // on to TD12Arrow2; at any other step the close button only dismisses the popup.
                if (SessionManager.UserStatus.RegStep == UStatusRegStep.TUTORIAL_TD12)
                {
                    MotedoMissionTutorialHelper.SetTutorialNumber(
                        MotedoMissionTutorialHelper.TutorialMotedoMission.TD12Arrow2);
                }
            })
        ).Create();
    }

    /// <summary>
    /// スタミナ回復説明ポップアップ画面表示
    /// </summary>
    public static void CreateStaminaShortagePopup()
    {
        // The coin text in the body label is formatted once, when this method runs, so it shows
        // the coin count from the moment the popup opened.
        CreatePanel(
            CreateMask(),
            CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 26, 0)),
            CreateCautionIcon(new VFPosition(0, 110, 0)),
            CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 121, 0)),
            CreateTitleLabel(new VFPosition(0, 51, 0), new VFMessage(Message.StaminaShortageTitle.Message), true, 40, 300, 20),
            CreateSubtitleLabel(new VFPosition(0, 30, 0), new VFMessage(Message.StaminaShortageBody.Message), 20, 300, 20),
            CreateBodyLabel(new VFPosition(0, 4, 0), new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18),
            CreatePositiveButton(DoubtTwoAppealTimeAtlas.StaminaRecoverButton, new VFPosition(0, -49, 0), () =>
            {
                // ExchangeStatus is reset to 0 before the recovery request is built.
                SessionManager.DoubtTwoAppealTime.ExchangeStatus = 0;
                // The DAO receives a callback that takes a boolean result; Execute below starts
                // the request.
                var builder = new StaminaRecoverDao((result) =>
                {
                    // On success the follow-up recovery handling runs; on failure a common OK
                    // popup is shown, and pressing OK returns to the Start scene.
                    if (result)
                    {
                        DoubtTwoAppealTimeHelper.AfterStaminaRecoverProcess();
                    }
                    else
                    {
                        PopupBuildHelper.CreateCommonOKPopup(Message.ConnectErrorAndBackToTop, null, () =>
                        {
                            Scene.Start.Move();
                        }, PopUpAtlas.CommonMaskBackground);
                    }
                });
                // The popup's destroy action is added to this button after the action itself, so
                // the request is started before the popup is marked for removal.
                builder.Execute();
            }),
            null,
            CreateCloseButton(new VFPosition(5, -130, 0))
        ).Create();
    }

    /// <summary>
    /// スタミナとコイン回復説明ポップアップ画面表示
    /// </summary>
    public static void CreateStaminaAndCoinShortagePopup()
    {
        // The layout matches the stamina-only popup, but the subtitle uses a 12-point font instead
        // of 20 and the positive button opens the coin shop.
        CreatePanel(
            CreateMask(),
            CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 26, 0)),
            CreateCautionIcon(new VFPosition(0, 110, 0)),
            CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 121, 0)),
            CreateTitleLabel(new VFPosition(0, 51, 0), new VFMessage(Message.StaminaShortageTitle.Message), true, 40, 300, 20),
            CreateSubtitleLabel(new VFPosition(0, 30, 0), new VFMessage(Message.StaminaAndCoinShortageBody.Message), 20, 300, 12),
            CreateBodyLabel(new VFPosition(0, 4, 0), new VFMessage(string.Format(Message.NowCoin.Message, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18),
            CreatePositiveButton(DoubtTwoAppealTimeAtlas.GoCoinShopButton, new VFPosition(0, -49, 0), () =>
            {
                // CreateCoinShop is passed false.
                var builder = new ShopBuildHelper();
                builder.CreateCoinShop(false);
            }),
            null,
            CreateCloseButton(new VFPosition(5, -130, 0))
        ).Create();
    }

    /// <summary>
    /// スタミナ回復完了画面表示
    /// </summary>
    public static void CreateStaminaRecoveredPopup()
    {
        // There is no caution icon here, so the background, charm, title and body positions are
        // lower than in the shortage popups, and only the close button dismisses it.
        CreatePanel(
            CreateMask(),
            CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 0, 0)),
            null,
            CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 95, 0)),
            CreateTitleLabel(new VFPosition(0, 32, 0), new VFMessage(Message.StaminaRecoveredTitle.Message), false, 40, 250, 22),
            null,
            CreateBodyLabel(new VFPosition(0, -16, 0), new VFMessage(string.Format(Message.StaminaRecoveredBody.Message, SessionManager.UserStatus.Stamina, StringUtil.FormatNumber(SessionManager.UserStatus.CoinCount))), 40, 300, 18),
            null,
            null,
            CreateCloseButton(new VFPosition(5, -156, 0))
        ).Create();
    }

    /// <summary>
    /// 足りない情報エラーポップアップ画面表示
    /// </summary>
    public static void CreateErrorPopup()
    {
        // No close button is passed, so the OK button is the only way to dismiss this popup, and
        // pressing it always moves to the Start scene.
        CreatePanel(
            CreateMask(),
            CreateBackgroundSprite(PopUpAtlas.BgPopupSmall, new VFPosition(0, 156, 0)),
            CreateCautionIcon(new VFPosition(0, 240, 0)),
            CreateCharmObject(PopUpAtlas.ObjectPopupCharmKnigtLeft, new VFPosition(-146.5f, 251, 0)),
            null,
            null,
            CreateBodyLabel(new VFPosition(0, 155, 0), new VFMessage(Message.AppealInfoLackBody.Message), 55, 300, 18),
            CreatePositiveButton(PopUpAtlas.ButtonPopupOK, new VFPosition(0, 80, 0), () =>
            {
                Scene.Start.Move();
            }),
            null,
            null
        ).Create();
    }

        /// <summary>
        /// パネルビルダー作成
        /// </summary>
        /// <param name="mask">マスク</param>
        /// <param name="background">背景</param>
        /// <param name="callback">ポップアップ消去時のコールバック</param>
        /// <returns>パネルビルダー</returns>
        static IVFGameObjectBuilder CreatePanel(
         VFGameObjectBuilder mask,
        VFGameObjectBuilder background,
        VFGameObjectBuilder cautionIcon = null,
        VFGameObjectBuilder charm = null,
        VFLabelBuilder title = null,
        VFLabelBuilder subtitle  = null,
        VFLabelBuilder label = null,
        VFButtonBuilder positiveButton = null,
        Action callback = null,
        VFButtonBuilder closeButton = null)
    {
        // isExist is shared by the destroy action and the IsDestroy check below: it starts true,
        // and the first positive or close click sets it to false for good.
        var isExist = true;
        Action destroy = () => {
            isExist = false;
        };

            #region パネル
            // The panel takes the common popup depth; the mask and background become its direct
            // children.
            VFPanelBuilder builders = new VFPanelBuilder()
            {
                NameAndDepth = PanelDepth.CommonPopup,
            };

            if (mask != null)
            {
                builders.Children.Add(mask);
            }

            if (background != null)
            {
                builders.Children.Add(background);
            }
            // Every element after the background is added to background.Children, so the
            // background must be non-null whenever any of them is passed.
            if (cautionIcon != null)
            {
                background.Children.Add(cautionIcon);
            }
            if (charm != null)
            {
                background.Children.Add(charm);
            }
            if (title != null)
            {
                background.Children.Add(title);
            }
            if (subtitle != null)
            {
                background.Children.Add(subtitle);
            }

            if (label != null)
            {
                background.Children.Add(label);
            }

            if (positiveButton != null)
            {
                // destroy is appended after any action that CreatePositiveButton already attached,
                // so a click runs the button's own action first and then flags the popup for
                // removal.
                positiveButton.OnClick += destroy;
                background.Children.Add(positiveButton);
            }

            // Of the shown callers, none passes a callback, so AfterDestroy gets nothing added
            // from them.
            if (callback != null)
            {
                builders.AfterDestroy += callback;
            }


            // The close button follows the same order as the positive button: its own action
            // first, then destroy.
            if (closeButton != null)
            {
                closeButton.OnClick += destroy;
                background.Children.Add(closeButton);
            }

            // The panel asks this delegate whether to destroy itself; it returns true only after
            // one of the two buttons has been clicked.
            builders.IsDestroy += () =>
            {
                return !isExist;
            };
            #endregion

            return builders;
        }

        /// <summary>
        /// マスク作成
        /// </summary>
        /// <returns>ビルダー</returns>
        static VFGameObjectBuilder CreateMask()
        {
            // The mask is centered and sized from ScreenUtil's mask dimensions. Its sliced sprite
            // type lets NGUI stretch the sprite to that size while keeping its borders.
            return new VFGameObjectBuilder()
            {
                NameAndDepth = Depth.Mask ,
                Sprite = PopUpAtlas.CommonMaskBackground,
                SpriteType = UIBasicSprite.Type.Sliced ,
                LocalPosition = new VFPosition(VFPositionType.Center, null),
                Height = ScreenUtil.MaskHeight,
                Width = ScreenUtil.MaskWidth,
            };
        }

        /// <summary>
        /// 背景作成
        /// </summary>
        /// <param name="sprite">スプライト</param>
        /// <param name="position">ポジション</param>
        /// <returns>ビルダー</returns>
        static VFGameObjectBuilder CreateBackgroundSprite( IVFSprite sprite, VFPosition position)
    {
        // The popup animation is set on the background; the other elements are nested under it by
        // CreatePanel.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.Background,
            Sprite = sprite,
            Position = position,
            Animation = new PopupAnimation(),
        };
    }

        /// <summary>
        /// Same as CreateBackgroundSprite, but it sets Texture instead of Sprite, for backgrounds
        /// that come from a texture rather than an atlas.
        /// </summary>
        static VFGameObjectBuilder CreateBackgroundTexture(IVFTexture texture, VFPosition position)
        {
            return new VFGameObjectBuilder()
            {
                NameAndDepth = Depth.Background,
                Texture = texture,
                Position = position,
                Animation = new PopupAnimation(),
            };
        }

        /// <summary>
        /// 警告アイコン作成
        /// </summary>
        /// <param name="position">ポジション</param>
        /// <returns>ビルダー</returns>
        static VFGameObjectBuilder CreateCautionIcon( VFPosition position )
    {
        // The caution icon is always the same atlas sprite; callers choose only its position.
        return new VFGameObjectBuilder()
        {
            NameAndDepth = Depth.CautionIcon,
                Sprite = PopUpAtlas.IconCaution,
            Position = position,
        };
    }

        static VFGameObjectBuilder CreateCharmObject(IVFSprite sprite, VFPosition position)
        {
            // The setup callback sets the widget pivot to Top, so the given position marks the
            // charm's top edge. Callers mirror the x value, using -146.5 for the left charm and
            // 146.5 for the right one.
            return new VFGameObjectBuilder((gameObject) =>
            {
                // GetComponent assumes the built object has a UIWidget component.
                UIWidget widget = gameObject.GetComponent<UIWidget>();
                widget.pivot = UIWidget.Pivot.Top;
            })
            {
                NameAndDepth = Depth.Charm,
                Sprite = sprite,
                Position = position,
                Animation = new CharmRightAnimation(),
            };
        }


        /// <summary>
        /// タイトル文章作成
        /// </summary>
        /// <param name="position">ポジション</param>
        /// <param name="message">メッセージ</param>
        /// <param name="isBold">文字を太くするかどうか</param>
        /// <param name="height">文字の高さ</param>
        /// <param name="width">文字の幅</param>
        /// <returns>ビルダー</returns>
        static VFLabelBuilder CreateTitleLabel(VFPosition position, IVFMessage message, bool isBold , int height,int width, int fontSize = 28)
    {
            VFLabelBuilder labelBuilder = new VFLabelBuilder();
            labelBuilder.NameAndDepth = Depth.Title;
            labelBuilder.Position = position;
            // With isBold true, the message is wrapped by AddBoldTags before it is stored; with
            // false, it is used unchanged.
            if (isBold == true)
            {
                labelBuilder.Message = StringUtil.AddBoldTags(message);
            }
            else
            {
                labelBuilder.Message = message;
            }
            labelBuilder.Height = height;
            labelBuilder.Width = width;
            labelBuilder.Font = ResourceFont.MainFont;
            labelBuilder.FontSize = fontSize;
            // Titles may wrap to two lines within the given width and height, and use the site
            // colour parsed from a hex string.
            labelBuilder.MaxLine = 2;
            labelBuilder.Alignment = NGUIText.Alignment.Center;
            labelBuilder.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);

            return labelBuilder;

        }

        /// <summary>
        /// A subtitle is limited to one line but otherwise uses the same font, centring and site
        /// colour as the title.
        /// </summary>
        static VFLabelBuilder CreateSubtitleLabel(VFPosition position, IVFMessage message, int height, int width , int fontSize = 20)
        { 
        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Subtitle,
            Position = position,
            Message = message,
            Height = height,
            Width = width,
            Font = ResourceFont.MainFont,
            FontSize = fontSize,
            MaxLine = 1,
            Alignment = NGUIText.Alignment.Center,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),

        };
    }


        /// <summary>
        /// Body text differs from the title and subtitle by its fixed black colour; it allows two
        /// lines.
        /// </summary>
        static VFLabelBuilder CreateBodyLabel(VFPosition position, IVFMessage message, int height, int width, int fontSize = 20)
        {
            return new VFLabelBuilder()
            {
                NameAndDepth = Depth.Label,
                Position = position,
                Message = message,
                Height = height,
                Width = width,
                Font = ResourceFont.MainFont,
                FontSize = fontSize ,
                MaxLine = 2,
                Alignment = NGUIText.Alignment.Center,
                FontColor = Color.black,
            };
        }

        /// <summary>
        /// ポップアップポジティブボタン作成
        /// </summary>
        /// <param name="sprite">ボタン詳細</param>
        /// <param name="action">ボタン処理</param>
        /// <returns>ビルダー</returns>
        static VFButtonBuilder CreatePositiveButton(IVFSprite sprite, VFPosition position , Action action = null)
    {
        // Positive buttons play SE_01, while close buttons play SE_02.
        VFButtonBuilder buttonBuilder = new VFButtonBuilder()
        {
            NameAndDepth = Depth.PositiveButton,
            Sprite = sprite,
            Position = position,
            SE = ResourceSE.SE_01,
        };

        // With a null action nothing is attached here, and the button only receives the destroy
        // action from CreatePanel.
        if (action != null)
        {
            buttonBuilder.OnClick += action;
        }

        return buttonBuilder;
    }


    /// <summary>
    /// 閉じるボタン作成
    /// </summary>
    /// <param name="action">ボタン押下時の処理</param>
    /// <returns>ビルダー</returns>
    static VFButtonBuilder CreateCloseButton( VFPosition position , Action action = null)
    {
            // The close button always uses the shared close sprite; callers choose only its
            // position and an optional extra action.
            VFButtonBuilder buttonBuilder = new VFButtonBuilder()
            {
                NameAndDepth = Depth.CloseButton,
                Sprite = PopUpAtlas.ButtonPopupClose,
                Position = position,
                SE = ResourceSE.SE_02,
            };

            if (action != null)
            {
                buttonBuilder.OnClick += action;
            }            
            // Only close buttons get the pressed scale-up effect; it is applied through AddSetting
            // to the built game object.
            buttonBuilder.AddSetting += (gameObject) =>
            {
                ButtonUtility.PressedScaleUpEffect(gameObject);
            };            
            return buttonBuilder;
    }



    }
