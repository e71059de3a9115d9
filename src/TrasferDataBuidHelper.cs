/*
 * Builds and runs a two-tab popup for moving save data between devices, using NGUI-style builders.
 * The register tab checks a password and mail address and sends them by mail. The enter tab checks
 * the same fields, asks for confirmation and transfers the account. Only Create is an instance
 * method: it puts a mask, a background holding the register tab, and a close button into one panel
 * and builds it. The code coordinates through static flags that builders poll via IsDestroy
 * delegates. Each tab's off button raises its own flag, so that tab's AfterDestroy builds the
 * other tab under PopupBasePanelGameObject, and IsSwitchTab decides whether the new inputs start
 * empty or prefilled from the session.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// データ移行用ポップアップのビルダー
/// </summary>
public class TrasferDataBuidHelper
{
    #region フィールド
    /// <summary>
    /// ヘルプ画面のスクロールビューの高さ
    /// </summary>
    private const int ScrollViewHeight = 500;

    /// <summary>
    /// ヘルプ画像の高さ
    /// </summary>
    private const int ImageHeight = 770;

    /// <summary>
    /// ポップアップが非表示になるかどうか
    /// </summary>
    private static bool IsDestroy = false;

    /// <summary>
    /// データ移行画面中の登録をクリックしたか
    /// </summary>
    private static bool IsEnterTransferDestroy = false;

    /// <summary>
    /// データ移行画面中の引き継ぎをクリックしたか
    /// </summary>
    private static bool IsRegisterTransferDestroy = false;
    #endregion フィールド

    #region 列挙型

    /// <summary>
    /// ポップアップの階層定義
    /// </summary>
    private enum Depth
    {
        /// <summary>
        /// マスクの階層
        /// </summary>
        Mask,

        /// <summary>
        /// ポップアップ背景の階層
        /// </summary>
        PopupBackground,

        /// <summary>
        /// テキストの階層
        /// </summary>
        Text,

        /// <summary>
        /// OKボタンの階層
        /// </summary>
        OKButton,

        /// <summary>
        /// Closeボタンの階層
        /// </summary>
        CloseButton,

        /// <summary>
        /// データ引き継ぎタイトル背景の階層
        /// </summary>
        CaptionBackground,

        /// <summary>
        /// データ移行IDの階層
        /// </summary>
        TransferIdLabel,

        /// <summary>
        /// 引き継ぎ情報送信ボタンの階層
        /// </summary>
        SendMailButton,

        /// <summary>
        /// データ移行ボタンの階層
        /// </summary>
        TransferButton,

        /// <summary>
        /// データ登録タブ（OFF）の階層
        /// </summary>
        RegisterTabOffButton,

        /// <summary>
        /// データ引き継ぎタブ（ON）の階層
        /// </summary>
        InputTabOnButton,

        /// <summary>
        /// データ引き継ぎタブ（OFF）の階層
        /// </summary>
        InputTabOffButton,

        /// <summary>
        /// データ登録タブ（ON）の階層
        /// </summary>
        RegisterTabOnButton,

        /// <summary>
        /// 入力パスワードの階層
        /// </summary>
        InputPassword,

        /// <summary>
        /// 入力メールアドレスの階層
        /// </summary>
        InputMailAddress
    }

    /// <summary>
    /// 送信ステータスの定義
    /// </summary>
    private enum SendStatus
    {
        /// <summary>
        /// 送信完了（成功）
        /// </summary>
        Complete = 1,

        /// <summary>
        /// 2つある入力が両方必須
        /// </summary>
        ValidateError = 2,

        /// <summary>
        /// パスワードは数字のみ
        /// </summary>
        NumericOnlyError = 3,

        /// <summary>
        /// メールアドレスは記号文字以外よし
        /// </summary>
        CharOnlyError = 4
    }
    #endregion 列挙型

    /// <summary>
    /// PopupPosition places the transfer background. CloseButtonPosition is the fallback
    /// CreateCloseButton uses when given no position; Create passes its own position, so Create
    /// does not use it.
    /// </summary>
    private static VFPosition PopupPosition = new VFPosition(0, 13, 0);
    private static VFPosition CloseButtonPosition = new VFPosition(5, -352, 0);
    /// <summary>
    /// Set by the background builder's AddSetting once the background GameObject exists. Each tab's
    /// AfterDestroy builds the replacement tab under it, so a tab switch relies on the background
    /// having been built first.
    /// </summary>
    public static GameObject PopupBasePanelGameObject = null;
    #region publicメソッド
    /// <summary>
    /// ポップアップを生成する
    /// </summary>
    public void Create()       
    {
        //closeボタン
        var closeButton = CreateCloseButton(new VFPosition(0, -340, 0));
        //背景
        var background = CreateTransferDataBackgroundBuilder();
        //データ引き継ぎポップアップ
        var panel = CreatePanel(background, null, closeButton);
        // Building the panel creates the mask, background, close button and register tab. All
        // later flow runs from button callbacks and the flags they raise.
        panel.Create();
    }

    /// <summary>
    /// These hold the GameObjects of the most recently built password and mail inputs. Every tab
    /// build overwrites both, so the send and transfer buttons read the inputs of the latest built
    /// tab.
    /// </summary>
    private static GameObject PasswordGameObject = null;
    private static GameObject MailAddressGameObject = null;
    /// <summary>
    /// One limit serves two places: UIInput.characterLimit on the password field and the upper
    /// length bound in ValidateInputLabel. Changing it moves both.
    /// </summary>
    private static int PasswordCharacterlimit = 10;
    /// <summary>
    /// False while the register tab is built, so its inputs are prefilled from the session.
    /// Switching to the enter tab sets it true, so those inputs start empty. Switching back or a
    /// successful transfer sets it false again.
    /// </summary>
    private static bool IsSwitchTab = false;
    #endregion publicメソッド

    #region privateメソッド

    #region 共通のメソッド

    /// <summary>
    /// ポップアップビルダーを生成
    /// </summary>
    /// <param name="background">ポップアップ背景ビルダー</param>
    /// <param name="title">タイトルラベルビルダー</param>
    /// <param name="closeButton">閉じるボタンビルダー</param>
    /// <returns>ポップアップビルダー</returns>
    private static IVFGameObjectBuilder CreatePanel(VFGameObjectBuilder background, VFLabelBuilder title = null, VFButtonBuilder closeButton = null)
    {
        // IsDestroy is static and stays true after an earlier popup was closed. Without this
        // reset, a newly built panel's IsDestroy delegate would already report true.
        IsDestroy = false;
        
        // The panel is named and layered as PanelDepth.TransferSetting. Mask and background are
        // added in that order as its children.
        var builder = new VFPanelBuilder(null);
        builder.NameAndDepth = PanelDepth.TransferSetting;
        builder.Children.Add(CreateCommonMask());
        builder.Children.Add(background);
        // The close button is a child of the background, not of the panel, so its position is
        // relative to the background.
        background.Children.Add(closeButton);

        if (title != null)
        {
            builder.Children.Add(title);
        }

        // The panel polls this delegate. The close button, a completed mail send and a successful
        // transfer each set IsDestroy to true.
        builder.IsDestroy += () => IsDestroy;

        return builder;
    }

    /// <summary>
    /// マスクの生成
    /// </summary>
    /// <returns>マスクビルダー</returns>
    private static VFGameObjectBuilder CreateCommonMask()
    {
       // A sliced mask sprite centred at the origin and stretched to ScreenUtil's mask width and
       // height.
       return new VFGameObjectBuilder(null)
            {
                NameAndDepth = Depth.Mask,
                Sprite = StorySeekGuideAtlas.Mask,
                LocalPosition = new VFPosition(0, 0, 0),
                Height = ScreenUtil.MaskHeight,
                Width = ScreenUtil.MaskWidth,
                SpriteType = UIBasicSprite.Type.Sliced
            };
     }

    /// <summary>
    /// ラベル構築共通処理。
    /// </summary>
    /// <param name="position">ラベル位置。</param>
    /// <param name="message">ラベル文字列。</param>
    /// <param name="cl">文字色。指定しない場合はSiteColor。</param>
    /// <param name="fontSize">フォントサイズ。</param>
    /// <returns>作成したラベルビルダ。</returns>
    private static VFLabelBuilder CreateCommonLabel(VFPosition position, IVFMessage message, Color? cl = null, int fontSize = 20)
    {
        // Fixed 400x200 box with at most four lines. Only position, message, colour and font size
        // change per call; font size defaults to 20.
        var label = new VFLabelBuilder(null)
            {
                NameAndDepth = Depth.Text,
                LocalPosition = position,
                Message = message,
                Height = 200,
                Width = 400,
                Font = ResourceFont.MainFont,
                FontSize = fontSize,
                MaxLine = 4
            };

        // A null colour falls back to the site colour parsed from its hex string; any given colour
        // is used as is.
        if (cl == null)
        {
            label.FontColor = StringUtil.HexToColor(SiteSettings.SiteColor);
        }
        else
        {
            label.FontColor = (Color)cl;
        }

        return label;
    }
    #endregion 共通のメソッド

    #region コンポーネント作成

    /// <summary>
    /// 閉じるボタンビルダーを作成
    /// </summary>
    /// <param name="position">ボタンの表示位置</param>
    /// <param name="action">クリック時の処理</param>
    /// <returns>閉じるボタン</returns>
    private static VFButtonBuilder CreateCloseButton(VFPosition position = null, Action action = null)
    {
        var builder = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.CloseButton,
            Sprite = PopUpAtlas.ButtonPopupClose,
         };

        // A null position selects the shared CloseButtonPosition (5, -352, 0).
        if(position == null)
        {
            builder.Position = CloseButtonPosition;
        }else{
            builder.Position = position;
        }

        builder.SE = ResourceSE.SE_02;
        // Adds the shared scale-up effect shown while the button is pressed.
        builder.AddSetting += ButtonUtility.PressedScaleUpEffect;

        // The caller's action is subscribed before the close handler below, so it runs before
        // IsDestroy is set.
        if (action != null)
        {
            builder.OnClick += action;
        }
        // Every close button marks the panel for destruction, whatever action was passed.
        builder.OnClick += () =>
        {
            IsDestroy = true;
        };
        return builder;
    }

    /// <summary>
    /// 背景の作成
    /// </summary>
    /// <param name="title">タイトルテキスト</param>
    /// <returns>背景</returns>
    private static VFGameObjectBuilder CreateSmallBackground(VFLabelBuilder title = null)
    {
        // Small 400x272 animated background placed 50 units up. An optional title becomes its
        // child.
        var builder = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.PopupBackground,
            Sprite = PopUpAtlas.BgPopupSmall,
            LocalPosition = new VFPosition(0, 50, 0),
            Height = 272,
            Width = 400,
            Animation = new PopupAnimation()
        };

        if (title != null)
        {
            builder.Children.Add(title);
        }

        return builder;
    }
    /// <summary>
    /// データ引き継ぎ背景の作成
    /// </summary>
    /// <returns>データ引き継ぎ背景</returns>
    private static VFGameObjectBuilder CreateTransferDataBackgroundBuilder()
    {
        // Outer 442x645 animated background. Its only initial child is the register tab, so the
        // register tab is what the popup opens on.
        var trasferDataBackground = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.PopupBackground,
            Texture = HelpAndSettingTexture.BgTrasferPopup,
            Position = PopupPosition,
            Height = 645,
            Width = 442,
            Animation = new PopupAnimation()
        };

        trasferDataBackground.Children.Add(CreateRegisterTransferDataPopupBuilder());

        // Captures the built GameObject so later tab switches can build the replacement tab as its
        // child.
        trasferDataBackground.AddSetting += (gameObject) => PopupBasePanelGameObject = gameObject;

        return trasferDataBackground;
    }

    /// <summary>
    /// 入力パスワードラベル作成
    /// </summary>
    /// <param name="position">ラベルの表示位置</param>
    /// <returns>入力パスワードラベル</returns>
    private static IVFGameObjectBuilder CreateInputPasswordLabelBuilder(VFPosition position)
    {
        // Width and height are set to 378x30 here, so the zero-size fallbacks inside the setting
        // callback do not apply to this builder.
        var labelBuilder = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.InputPassword,
            Width = 378,
            Height = 30,
            LocalPosition = position
        };

        int fontSize = 18;

        // Runs once the GameObject exists. It records the object for the buttons, then adds a
        // UILabel and a UIInput that edits that label.
        labelBuilder.AddSetting += (gameObject) =>
        {
            PasswordGameObject = gameObject;

            // パスワード入力ラベル
            var passwordLabel = gameObject.AddComponent<UILabel>();

            // A collider is added only when none exists, sized from the builder. A zero width
            // falls back to text length times font size (an 8-character text at 18 gives 144), and
            // a zero height falls back to the font size.
            var col = gameObject.GetComponent<BoxCollider>();
            if (col == null)
            {
                if (labelBuilder.Width == 0)
                {
                    labelBuilder.Width = passwordLabel.text.Length * fontSize;
                }

                if (labelBuilder.Height == 0)
                {
                    labelBuilder.Height = fontSize;
                }

                VFBuildHelper.AddBoxCollider(gameObject, labelBuilder.Width, labelBuilder.Height);
            }

            // Depth 13, main bitmap font, centred and clamped to the 378x30 box.
            passwordLabel.depth = 13;
            passwordLabel.bitmapFont = ResourceFont.MainFont.GetUIFont();
            passwordLabel.width = labelBuilder.Width;
            passwordLabel.height = labelBuilder.Height;
            passwordLabel.fontSize = fontSize;
            passwordLabel.fontStyle = FontStyle.Normal;
            passwordLabel.color = Color.yellow;
            passwordLabel.effectColor = Color.black;
            passwordLabel.effectStyle = UILabel.Effect.None;
            passwordLabel.alignment = NGUIText.Alignment.Center;
            passwordLabel.overflowMethod = UILabel.Overflow.ClampContent;

            // The value is cleared first and replaced by the session's saved password only when
            // IsSwitchTab is false. The enter tab's field therefore starts blank.
            var uiPasswordInput = gameObject.AddComponent<UIInput>();
            uiPasswordInput.label = passwordLabel;
            uiPasswordInput.value = string.Empty;
            if (!IsSwitchTab)
            {
                uiPasswordInput.value = SessionManager.UserStatus.TranferRegistPassword;
            }
            uiPasswordInput.inputType = UIInput.InputType.Standard;
            uiPasswordInput.onReturnKey = UIInput.OnReturnKey.Submit;
            // Typing stops at PasswordCharacterlimit characters, matching the upper length bound
            // checked on submit.
            uiPasswordInput.characterLimit = PasswordCharacterlimit;

            uiPasswordInput.activeTextColor = Color.black;
            uiPasswordInput.caretColor = Color.black;
            // uiPasswordInput.label is the passwordLabel assigned above, so this recolours that
            // same label to black.
            uiPasswordInput.label.color = Color.black;

            uiPasswordInput.label.width = labelBuilder.Width;
            // A single line at the builder width keeps the typed value inside the 378-wide box.
            uiPasswordInput.label.maxLineCount = 1;
        };

        return labelBuilder;
    }

    /// <summary>
    /// 入力メールアドレスラベル作成
    /// </summary>
    /// <param name="position">ラベルの表示位置</param>
    /// <returns>入力メールアドレスラベル</returns>
    private static IVFGameObjectBuilder CreateInputMailAddressLabelBuilder(VFPosition position)
    {
        // Same 378x30 layout and font size 18 as the password input, but with an email keyboard
        // and no character limit.
        var labelBuilder = new VFGameObjectBuilder(null);
        labelBuilder.LocalPosition = position;
        labelBuilder.NameAndDepth = Depth.InputMailAddress;
        labelBuilder.Width = 378;
        labelBuilder.Height = 30;

        int fontSize = 18;
        labelBuilder.AddSetting += (gameObject) =>
        {
            // Recorded so the send and transfer buttons can read the typed mail address.
            MailAddressGameObject = gameObject;

            // メールアドレス入力ラベル
            var passwordLabel = gameObject.AddComponent<UILabel>();

            var col = gameObject.GetComponent<BoxCollider>();
            if (col == null)
            {
                if (labelBuilder.Width == 0)
                {
                    labelBuilder.Width = passwordLabel.text.Length * fontSize;
                }

                if (labelBuilder.Height == 0)
                {
                    labelBuilder.Height = fontSize;
                }

                VFBuildHelper.AddBoxCollider(gameObject, labelBuilder.Width, labelBuilder.Height);
            }

            passwordLabel.depth = 13;
            passwordLabel.bitmapFont = ResourceFont.MainFont.GetUIFont();
            passwordLabel.width = labelBuilder.Width;
            passwordLabel.height = labelBuilder.Height;
            passwordLabel.fontSize = fontSize;
            passwordLabel.fontStyle = FontStyle.Normal;
            passwordLabel.color = Color.black;
            passwordLabel.effectColor = Color.black;
            passwordLabel.effectStyle = UILabel.Effect.None;
            passwordLabel.alignment = NGUIText.Alignment.Center;
            passwordLabel.overflowMethod = UILabel.Overflow.ClampContent;

            var uiPasswordInput = gameObject.AddComponent<UIInput>();
            uiPasswordInput.label = passwordLabel;
            uiPasswordInput.value = string.Empty;
            // Prefilled from the session's saved mail address only while IsSwitchTab is false;
            // otherwise left empty.
            if (!IsSwitchTab)
            {
                uiPasswordInput.value = SessionManager.UserStatus.TranferRegistMailAddress;
            }
            uiPasswordInput.inputType = UIInput.InputType.Standard;
            uiPasswordInput.onReturnKey = UIInput.OnReturnKey.Submit;
            // Asks the on-screen keyboard for its email layout where the platform offers one.
            uiPasswordInput.keyboardType = UIInput.KeyboardType.EmailAddress;

            uiPasswordInput.activeTextColor = Color.black;
            uiPasswordInput.caretColor = Color.black;
            uiPasswordInput.label.color = Color.black;
            uiPasswordInput.label.width = labelBuilder.Width;
            uiPasswordInput.label.maxLineCount = 1;
        };

        return labelBuilder;
    }

    /// <summary>
    /// 入力パスワードとメールアドレスのバリデート
    /// </summary>
    /// <param name="password">入力パスワード</param>
    /// <param name="mailaddress">入力メールアドレス</param>
    /// <returns>エラーメッセージリスト</returns>
    private static List<string> ValidateInputLabel(string password, string mailaddress)
    {
        // The verbatim string yields a character class for backslash, ASCII space, ideographic
        // space U+3000, ^ $ * | ( ) [ ] { } + , : ; & # ' and the double quote. One such character
        // in either value is an error.
        var pattern = @"[\\ \u3000\^\$\*\|\(\)\[\]\{\}\+\,:;\&\#\'\""]";
        // Errors are collected in check order, and callers show only the first. The order below
        // therefore decides which message the user sees.
        var errerList = new List<string>();

        // Mail is checked before password, so when both are empty the mail message is the one
        // shown.
        if (string.IsNullOrEmpty(mailaddress))
        {
            errerList.Add(Message.MailAddressNoInputError.Message);
        }

        if (string.IsNullOrEmpty(password))
        {
            errerList.Add(Message.PasswordNoInputError.Message);
        }

        // Length must be from 4 to PasswordCharacterlimit (10) inclusive. An empty password adds
        // both the no-input and the count error; "abc" adds only the count error, and 11 digits
        // add only the count error.
        if (password.Length < 4 || password.Length > PasswordCharacterlimit)
        {
            errerList.Add(Message.PasswordCountError.Message);
        }

        // The symbol check and the width check below add the same message, so it can appear twice
        // in the list. Callers only test Count and take the first entry.
        if (Regex.IsMatch(mailaddress, pattern) || Regex.IsMatch(password, pattern))
        {
            errerList.Add(Message.InputTransferWidthError.Message);
        }

        //全角判定
        if ((password.Length != Encoding.GetEncoding("utf-8").GetByteCount(password)) 
            || (mailaddress.Length != Encoding.GetEncoding("utf-8").GetByteCount(mailaddress)))
        {
            // Any non-ASCII character takes more than one UTF-8 byte, so a byte count larger than
            // the length flags it. For example, full-width "Ａ" has length 1 but 3 bytes.
            errerList.Add(Message.InputTransferWidthError.Message);
        }

        // An empty list means both values passed every check.
        return errerList;
    }

    /// <summary>
    /// データ登録ポップアップの生成
    /// </summary>
    /// <returns>データ登録ポップアップビルダー</returns>
    private static VFGameObjectBuilder CreateRegisterTransferDataPopupBuilder()
    {
        // Register tab: the active register tab sprite, the enter-tab button and the scrollable
        // body. Its position (0, 27, 0) and depth match the enter tab it swaps with.
        var registerTransferDataPopup = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.CaptionBackground,
            Position = new VFPosition(0, 27, 0)
        };

        registerTransferDataPopup.Children.Add(CreateRegisterTabOnButtonBuilder());
        registerTransferDataPopup.Children.Add(CreateInputTabOffButtonBuilder());
        registerTransferDataPopup.Children.Add(CreateTrasferRegisterScrollViewPanel());

        // ポップに破棄条件を設定
        registerTransferDataPopup.IsDestroy += () => IsRegisterTransferDestroy;

        // When the enter-tab button raises IsRegisterTransferDestroy, this tab is destroyed. The
        // flag is then cleared for the next build, IsSwitchTab is set so the new inputs start
        // empty, and the enter tab is built under the stored background.
        registerTransferDataPopup.AfterDestroy += () =>
        {
            IsRegisterTransferDestroy = false;
            IsSwitchTab = true;
           
           var switchTabBuilder = CreateEnterTransferDataPopupBuilder();          
           switchTabBuilder.Create(PopupBasePanelGameObject);
       };

        return registerTransferDataPopup;
    }

    /// <summary>
    /// データ引き継ぎポップアップスクロールビュー作成
    /// </summary>
    /// <returns>データ引き継ぎポップアップスクロールビュー</returns>
    private static IVFPanelBuilder CreateTrasferRegisterScrollViewPanel()
    {
        // MarginTop and MarginBottom both use ImageHeight (770) around a 500-high vertical view
        // with no drag effect. The build callback resets the view position once.
        return new VFScrollViewBuilder(gameobject =>
               {
                   // ポップアップ下部が見切れてしまうのでポップアップ表示完了時に自動スクロールさせる
                   gameobject.GetComponent<UIScrollView>().ResetPosition();
               })
        {
            Name = PanelDepth.ScrollView.ToString(),
            Depth = 51,
            Height = ScrollViewHeight,
            Width = 380,
            MarginTop = ImageHeight,
            MarginBottom = ImageHeight,
            Movement = UIScrollView.Movement.Vertical,
            DragEffect = UIScrollView.DragEffect.None,
            Position = new VFPosition(0, -38, 0),

            Children = { CreateRegisterBodyBuilder() }
        };
    }

    /// <summary>
    /// データ引き継ぎポップアップ用親背景の生成
    /// </summary>
    /// <units>データ引き継ぎポップアップ用親背景</units>
    private static IVFGameObjectBuilder CreateRegisterBodyBuilder()
    {
        // Scroll content: the register background with the send button and both inputs. The mail
        // input sits at y 217, above the password at y -96.
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.PopupBackground,
            Texture = HelpAndSettingTexture.BgTrasferRegisterGgl,
            Position = new VFPosition(0, -135, 0),
            Children = {
                CreateTransferInfoSendMailButtonBuilder(),
                CreateInputPasswordLabelBuilder(new VFPosition(0, -96, 0)),
                CreateInputMailAddressLabelBuilder(new VFPosition(0, 217, 0))
            }
        };
    }

    /// <summary>
    /// データ登録ボタン(オン)ビルダー
    /// </summary>
    /// <returns>データ登録ボタン(オン)ビルダー</returns>
    private static IVFGameObjectBuilder CreateRegisterTabOnButtonBuilder()
    {
        // A plain sprite rather than a button, so clicking the already active tab does nothing.
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.RegisterTabOnButton,
            Sprite = HelpAndSettingAtlas.RegisterTabOn,
            Position = new VFPosition(-83, 248.5f, 0)
        };
    }

    /// <summary>
    /// データ引き継ぎボタン(オフ)ビルダー
    /// </summary>
    /// <returns>データ引き継ぎボタン(オフ)ビルダー</returns>
    private static IVFGameObjectBuilder CreateInputTabOffButtonBuilder()
    {
        var tabOff = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.InputTabOffButton,
            Sprite = HelpAndSettingAtlas.InputTabOff,
            Position = new VFPosition(110, 240.5f, 0),
            SE = ResourceSE.SE_01
        };

        // Only raises the flag; the register tab's IsDestroy and AfterDestroy pair performs the
        // actual switch.
        tabOff.OnClick += () =>
        {
            IsRegisterTransferDestroy = true;
        };

        return tabOff;
    }

    /// <summary>
    /// 引き継ぎ情報送信ボタンビルダー
    /// </summary>
    /// <returns>引き継ぎ情報送信ボタンビルダー</returns>
    private static IVFGameObjectBuilder CreateTransferInfoSendMailButtonBuilder()
    {
        var sendMailButton = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.SendMailButton,
            Sprite = HelpAndSettingAtlas.SendMailButton,
            LocalPosition = new VFPosition(2.5f, -168, 0),
            SE = ResourceSE.SE_01,
        };

        sendMailButton.AddSetting += ButtonUtility.PressedScaleUpEffect;

        // Assigned with = rather than +=, so this replaces any handler already on OnClick.
        sendMailButton.OnClick = () =>
        {
            // Reads the inputs recorded by the latest input builds, which the register body sets
            // up when it is built.
            var uiPasswordInput = PasswordGameObject.GetComponent<UIInput>();
            var uiMailAddressInput = MailAddressGameObject.GetComponent<UIInput>();

            var errerMessageList = ValidateInputLabel(uiPasswordInput.value, uiMailAddressInput.value);

            //エラーがなければ引き継ぎ情報を送信
            if (errerMessageList.Count == 0)
            {
                // The values go into temporary session fields while the request runs.
                // ResetTransferInfo clears them when a result popup for a known status is
                // dismissed.
                SessionManager.UserStatus.TmpTranferRegistMailAddress = uiMailAddressInput.value;
                SessionManager.UserStatus.TmpTranferRegistPassword = uiPasswordInput.value;
                
                var transferInfoMailSendDao = new TransferInfoMailSendDao((result) =>
                {
                    AfterTransferInfoMailSendProcess(result);
                });

                transferInfoMailSendDao.Execute();

                // Returning here skips the error alert below.
                return;
            }

            // Only the first collected error is shown. The alert has no close action, so the popup
            // and its inputs stay as they are.
            PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(errerMessageList[0]), null, PopUpAtlas.CommonMaskBackground);
        };

        return sendMailButton;
    }

    /// <summary>
    /// 引き継ぎ情報送付後処理
    /// </summary>
    /// <param name="status">OKorNG</param>
    private static void AfterTransferInfoMailSendProcess(int status)
    {
        // status is the integer the mail-send request reports, matched against SendStatus values.
        // Any other value shows nothing and leaves the temporary session values set.
        switch (status)
        {
            case (int)SendStatus.Complete:
                // Closes the transfer popup before the completion popup with its title and body
                // labels appears.
                IsDestroy = true;
                var builderList = new List<IVFGameObjectBuilder>()
                    {
                        CreateSendMailCompleteLabelTitleBuilder(),
                        CreateSendMailCompleteLabelMiddleBuilder()
                    };
                // Pressing OK clears the temporary mail address and password.
                PopupBuildHelper.CreateCommonMiddleOKPopup(builderList, PopUpAtlas.ButtonPopupOK, () => ResetTransferInfo(), PopUpAtlas.CommonMaskBackground);
                break;

            case (int)SendStatus.ValidateError:
                // Each error status shows an alert that clears the temporary values when closed.
                // IsDestroy is not set, so the transfer popup stays open for another try.
                PopupBuildHelper.CreateCommonAlertPopup(Message.TransferInfoInputValueError, () => ResetTransferInfo(), PopUpAtlas.CommonMaskBackground);
                break;

            case (int)SendStatus.NumericOnlyError:
                PopupBuildHelper.CreateCommonAlertPopup(Message.TransferInfoInputNumericOnlyError, () => ResetTransferInfo(), PopUpAtlas.CommonMaskBackground);
                break;

            case (int)SendStatus.CharOnlyError:
                PopupBuildHelper.CreateCommonAlertPopup(Message.TransferInfoInputNumericOnlyError, () => ResetTransferInfo(), PopUpAtlas.CommonMaskBackground);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 一時変数のリセット
    /// </summary>
    private static void ResetTransferInfo()
    {
        // Only the temporary copies are cleared; the saved register values used for prefilling are
        // untouched.
        SessionManager.UserStatus.TmpTranferRegistMailAddress = null;
        SessionManager.UserStatus.TmpTranferRegistPassword = null;
    }
    /// <summary>
    /// メール送信完了ラベル（タイトル）作成
    /// </summary>
    /// <returns>メール送信完了ラベル（タイトル）</returns>
    private static IVFGameObjectBuilder CreateSendMailCompleteLabelTitleBuilder()
    {
        // Bold title: the [b] prefix is NGUI bold markup, and ResizeFreely lets the label grow to
        // fit the text.
        return new VFLabelBuilder(null)
        {
            NameAndDepth = Depth.TransferIdLabel,
            Position = new VFPosition(0, 120, 0),
            Font = ResourceFont.MainFont,
            Message = new VFMessage("[b]" + Message.SendMailCompletionTitle.Message),
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
            FontSize = 25,
            Width = 300,
            Overflow = UILabel.Overflow.ResizeFreely
        };
    }

    /// <summary>
    /// メール送信完了ラベル(中段)作成
    /// </summary>
    /// <returns>メール送信完了ラベル(中段)</returns>
    private static IVFGameObjectBuilder CreateSendMailCompleteLabelMiddleBuilder()
    {
        // Body text at font size 20, wrapped within 300 units and placed 43 below the middle.
        return new VFLabelBuilder(null)
        {
            NameAndDepth = Depth.TransferIdLabel,
            Position = new VFPosition(0, -43, 0),
            Font = ResourceFont.MainFont,
            Message = Message.SendMailCompletionMiddle,
            FontSize = 20,
            Width = 300
        };
    }

    /// <summary>
    /// データ引き継ぎポップアップの生成
    /// </summary>
    /// <returns>データ引き継ぎポップアップビルダー</returns>
    private static VFGameObjectBuilder CreateEnterTransferDataPopupBuilder()
    {
        // Enter tab, the mirror of the register tab: the register-tab button, the active enter tab
        // sprite, and a body with the transfer button and inputs. This tab has no scroll view.
        var registerTransferDataPopup = new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.CaptionBackground,
            Position = new VFPosition(0, 27, 0)
        };

        registerTransferDataPopup.Children.Add(CreateRegisterTabOffButtonBuilder());
        registerTransferDataPopup.Children.Add(CreateInputTabOnButtonBuilder());
        registerTransferDataPopup.Children.Add(CreateReinstallBodyBuilder());

        // ポップに破棄条件を設定
        registerTransferDataPopup.IsDestroy += () => IsEnterTransferDestroy;

        // Clearing IsSwitchTab here makes the rebuilt register tab prefill its inputs from the
        // session again.
        registerTransferDataPopup.AfterDestroy += () =>
        {
            IsEnterTransferDestroy = false;
            IsSwitchTab = false;
            var switchTabBuilder = CreateRegisterTransferDataPopupBuilder();
            switchTabBuilder.Create(PopupBasePanelGameObject);
        };

        return registerTransferDataPopup;
    }

    /// <summary>
    /// データ引き継ぎ用親背景の生成
    /// </summary>
    /// <units>データ引き継ぎ用親背景</units>
    private static IVFGameObjectBuilder CreateReinstallBodyBuilder()
    {
        // Fixed body: the mail input at y 40 above the password at y -29, with the transfer button
        // below.
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.PopupBackground,
            Texture = HelpAndSettingTexture.BgTrasferReinstall,
            LocalPosition = new VFPosition(0, 4, 0),
            Children = {
                CreateTransferButtonBuilder(),
                CreateInputPasswordLabelBuilder(new VFPosition(0, -29, 0)),
                CreateInputMailAddressLabelBuilder(new VFPosition(0, 40, 0))
            }
        };
    }

    /// <summary>
    /// データ登録ボタン(オフ)ビルダー
    /// </summary>
    /// <returns>データ登録ボタン(オフ)ビルダー</returns>
    private static IVFGameObjectBuilder CreateRegisterTabOffButtonBuilder()
    {
        var tabOff = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.RegisterTabOffButton,
            Sprite = HelpAndSettingAtlas.RegisterTabOff,
            Position = new VFPosition(-109, 240.5f, 0),
            Disabled = Color.white,
            SE = ResourceSE.SE_01,
        };

        // Raises the enter tab's destroy flag, which triggers the switch back to the register tab.
        tabOff.OnClick += () =>
        {
            IsEnterTransferDestroy = true;
        };

        return tabOff;
    }

    /// <summary>
    /// データ引き継ぎボタン(オン)ビルダー
    /// </summary>
    /// <returns>データ引き継ぎボタン(オン)ビルダー</returns>
    private static IVFGameObjectBuilder CreateInputTabOnButtonBuilder()
    {
        return new VFGameObjectBuilder(null)
        {
            NameAndDepth = Depth.InputTabOnButton,
            Sprite = HelpAndSettingAtlas.InputTabOn,
            Position = new VFPosition(87, 248.5f, 0)
        };
    }

    /// <summary>
    /// データ移行ボタンビルダー
    /// </summary>
    /// <returns>データ移行ボタンビルダー</returns>
    private static IVFGameObjectBuilder CreateTransferButtonBuilder()
    {
        var registButton = new VFButtonBuilder(null)
        {
            NameAndDepth = Depth.TransferButton,
            Sprite = HelpAndSettingAtlas.TransferDataButton,
            LocalPosition = new VFPosition(1.5f, -160, 0),
            SE = ResourceSE.SE_01,
        };

        registButton.AddSetting += ButtonUtility.PressedScaleUpEffect;

        // Validates first, then asks for confirmation. The transfer request is sent only on Yes;
        // No has no action.
        registButton.OnClick = () =>
        {
            var uiPasswordInput = PasswordGameObject.GetComponent<UIInput>();
            var uiMailAddressInput = MailAddressGameObject.GetComponent<UIInput>();

            var errerMessageList = ValidateInputLabel(uiPasswordInput.value, uiMailAddressInput.value);

            if (errerMessageList.Count > 0)
            {
                // As on the send button, only the first error is shown and the inputs are left for
                // correction.
                PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(errerMessageList[0]), null, PopUpAtlas.CommonMaskBackground);
                return;
            }

            PopupBuildHelper.CreateCommonYesNoPopup(new VFMessage(Message.TransferConfirm.Message)
                , PopUpAtlas.ButtonPopupYes
                , PopUpAtlas.ButtonPopupNO
                , () =>
                {
                    // The values are read when Yes is pressed, taken from the same UIInput objects
                    // fetched at the click.
                    SessionManager.UserStatus.TmpTranferRegistMailAddress = uiMailAddressInput.value;
                    SessionManager.UserStatus.TmpTranferRegistPassword = uiPasswordInput.value;
                    var dao = new TransferDao((result) =>
                    {
                        AfterTransferProcess(result);
                    });
                    dao.Execute();
                }
                , null
                , PopUpAtlas.CommonMaskBackground);
        };

        return registButton;
    }

    /// <summary>
    /// データ移行後処理
    /// </summary>
    /// <param name="dto">移行後の情報</param>
    private static void AfterTransferProcess(TransferDto dto)
    {
        // Status 1 means success. Statuses 2 and 3 show the same failure alert, whose close action
        // returns without doing anything. Other values show nothing.
        switch (dto.TransferStatus)
        {
            case 1:
                // Closes the popup and resets IsSwitchTab, so a later opening starts with
                // prefilled inputs.
                IsDestroy = true;             
                IsSwitchTab = false;
                // Stores the new id and the counts from the response, then saves the id to the key
                // chain before the OK popup appears.
                UserPrefs.DlapUid = dto.NewDlapUid;
                UserPrefs.TransferCount = dto.TransferCount;
                UserPrefs.TransferFbCount = dto.TransferFbCount;
                KeyChainHelper.SaveDlapUid();

                var list = new List<IVFGameObjectBuilder>();
                list.Add(CreateTransferCompLabel());

                //OKボタンを押したらMoveで遷移する
                PopupBuildHelper.CreateCommonOKPopup(list, PopUpAtlas.ButtonPopupOK,
                () =>
                {
                    IsDestroy = true;
                    // After OK the app moves to the start scene.
                    Scene.Start.Move();
                }, PopUpAtlas.CommonMaskBackground);
                break;

            case 2:
                PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(Message.TransferIdFailed.Message)
                    , () =>
                    {
                       return;
                    }, PopUpAtlas.CommonMaskBackground);
                break;

            case 3:
                PopupBuildHelper.CreateCommonAlertPopup(new VFMessage(Message.TransferIdFailed.Message)
                    , () =>
                    {
                        return;
                    }, PopUpAtlas.CommonMaskBackground);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// 移行完了ラベル作成
    /// </summary>
    /// <returns>移行完了ラベル</returns>
    private static VFLabelBuilder CreateTransferCompLabel()
    {
        // Layered with PopupDepth.Label rather than this class's Depth values. It holds the bold
        // completion message 35 above the popup centre and resizes to fit.
        return new VFLabelBuilder(null)
        {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, 35, 0),
            Message = new VFMessage("[b]" + Message.TransferComplete.Message),
            Font = ResourceFont.MainFont,
            Overflow = UILabel.Overflow.ResizeFreely,
            FontSize = 22,
            FontColor = StringUtil.HexToColor(SiteSettings.SiteColor)
        };
    }
    #endregion コンポーネント作成
    #endregion privateメソッド
}
