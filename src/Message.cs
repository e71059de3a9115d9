/// <summary>
/// Holds the game's player-facing texts as static readonly IVFMessage instances, each built once
/// when the class is first used and then shared by every reader for the rest of the run. Most
/// entries pass a Japanese text and then an English text to VFMessage, while some pass a single
/// string. Many texts contain positional placeholders such as {0} and {1} that the code showing
/// them must fill, along with bracketed tags such as [b] and [-] written into the text. A few
/// entries build a tag from SiteSettings.SiteColor during type initialization, so that setting has
/// to be readable before any member of this class is touched.
/// </summary>
public static class Message
{
	// ダウトパート成績ポップアップ
	public static readonly LANNEZO.Core.IVFMessage DoubtPartMilumeScore = new LANNEZO.Core.VFMessage("ダウトパート成績", "Accusation Portion Score");

	// ダウトパート成績ポップアップ(早期クリアボーナス)
	public static readonly LANNEZO.Core.IVFMessage EarlyClearBonus = new LANNEZO.Core.VFMessage("早期クリアボーナス", "Early Clear Bonus");

	// ダウトパート成績ポップアップ(アプリボーナス)
	public static readonly LANNEZO.Core.IVFMessage AppliInsentiveBonus = new LANNEZO.Core.VFMessage("おすすめアプリボーナス", "Suggested App Bonus");

	// ダウトパート成績ポップアップ(ミルメ)
	public static readonly LANNEZO.Core.IVFMessage AchievementDoubtMilume = new LANNEZO.Core.VFMessage("[b]{0}ミルメ", "[b]{0} Savvy Points");

	// ダウトパート成績ポップアップ(モテド)
	public static readonly LANNEZO.Core.IVFMessage AchievementDoubtMotedo = new LANNEZO.Core.VFMessage("[b]{0}\n　クリア時のモテド", "[b]{0}\n Cool Points after clearing");

	// ストーリーパート以降确认框
	public static readonly LANNEZO.Core.IVFMessage EndSelect = new LANNEZO.Core.VFMessage("{0}\nに進みます\n", "Continue to \n{0}");
	/// <summary>
	/// Takes one argument in {0}, like EndSelect above, and has the same English text. The Japanese
	/// text keeps {0} on the same line as its verb instead of breaking the line after it.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage DoubtTwoEndSelect = new LANNEZO.Core.VFMessage("{0}に進みます\n", "Continue to \n{0}");
	/// <summary>
	/// Fixed warning with no placeholder. It can therefore sit under either end-selection prompt
	/// without any formatting.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage EndSelectAttention = new LANNEZO.Core.VFMessage("※選択後に変更することはできません", "*Cannot be altered once selected");

	/// <summary>
	/// Both texts begin with the [b] tag and take no argument. The label is used as written.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage OtokoFileLabel = new LANNEZO.Core.VFMessage("[b]オトコファイル", "[b]Liar File");
	/// <summary>
	/// Holds only the counter word and has no {0}. Any file count shown with it has to be placed
	/// next to this text by the code that shows it, not formatted into it.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage FileCount = new LANNEZO.Core.VFMessage("[b]枚", "[b]Files");


	// アプリ用容量不足確認ポップアップ
	public static readonly LANNEZO.Core.IVFMessage ShortageDiskSpaceAlert = new LANNEZO.Core.VFMessage("[000000]端末の容量がひっ迫しています[-]\n\n十分な用量を確保しないと\n正常にプレイできない可能性が\nあります", "[000000]Inefficient space on your device.[-]\n\nThe game may not be able to play properly\nwithout the appropriate space.");

	// アプリ用容量不足エラーポップアップ
	public static readonly LANNEZO.Core.IVFMessage ShortageDiskSpaceError = new LANNEZO.Core.VFMessage("端末の空き容量が\n不足しています", "You do not have enough free space \nfor the app on your device.");

	// 容量ひっ迫時のアドバイス
	public static readonly LANNEZO.Core.IVFMessage ShortageDiskSpaceAdvice = new LANNEZO.Core.VFMessage("使用していないアプリや\n写真、動画を削除して\n容量を確保してください", "Delete unused apps, \npictures, or movies and \nfree up space.");

	// 旧モデル端末の注意喚起ポップアップ
	public static readonly LANNEZO.Core.IVFMessage UnsupportedAlert = new LANNEZO.Core.VFMessage("[000000]お客様がお使いの端末は\n非推奨端末です[-]\n\nこのままゲームを続ける場合は\n「close」を押してください", "[000000]Your device is obsolete.[-] \nIf you'd like to continue playing, \npress \"Close.\"");

	// TOPページに戻る際の説明ポップアップ
	public static readonly LANNEZO.Core.IVFMessage BackToTop = new LANNEZO.Core.VFMessage("TOPページに戻ります", "Return to TOP page");

	/// <summary>
	/// Title for the terms-of-use screen. Both variants start with [b].
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PolicyTitle = new LANNEZO.Core.VFMessage("[b]利用規約", "[b]Terms of Use");
	/// <summary>
	/// The two variants differ in content as well as language. Only the English text has the
	/// sentence about minors asking a parent or guardian, and only the Japanese text tells the
	/// reader to check the terms and press the agree button. Keep this in mind when editing one
	/// side.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PolicyText = new LANNEZO.Core.VFMessage("このアプリをご利用いただくには、\n「利用規約」に同意いただく\n必要があります。\n\n\n「利用規約」をご確認のうえ、\n「同意する」ボタンを押して、\nゲームをお楽しみください。", "In order to play this app \nyou must first agree \nto the Terms of Use. \nIf you are a minor, \nplease get permission \nfrom your parent or guardian.");
	/// <summary>
	/// Shown when the terms are not accepted. Neither text has a placeholder, and both say play
	/// cannot begin without agreement.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PolicyDisagree = new LANNEZO.Core.VFMessage("「利用規約」に同意いただけないと\nゲームを開始できません", "You cannot play the game unless \nyou have agreed to the Terms of Use.");
	/// <summary>
	/// The [b] prefix appears only in the first argument. The English text carries no tag.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PolicyAgree = new LANNEZO.Core.VFMessage("[b]利用規約に同意する", "Agree to Terms of Use");
	/// <summary>
	/// Built the same way as PolicyAgree, with [b] only in the first argument, for the privacy
	/// policy check.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PrivacyPolicyAgree = new LANNEZO.Core.VFMessage("[b]プライバシーポリシーに同意する", "Agree to Privacy Policy");

	//初回起動時のポップアップ
	public static readonly LANNEZO.Core.IVFMessage InitDownloadPopup = new LANNEZO.Core.VFMessage("[000000]ゲームデータを取得します[-]\n\n電波の良い場所で\n「OK」を押してください", "[000000]Acquiring game data.[-] \n\nConfirm your device has \na strong signal,\n and then press \"OK.\"");
	/// <summary>
	/// Reports a failed fetch of game data and tells the player a fresh download follows. It has no
	/// placeholder.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage DataBroken = new LANNEZO.Core.VFMessage("データの取得に失敗しました\n再ダウンロードを行います", "Acquiring game data failed.\nRedownload.");

	// 証拠獲得通知
	public static readonly LANNEZO.Core.IVFMessage NoticeGetEvidence = new LANNEZO.Core.VFMessage("証拠を獲得しました", "Evidence Acquired");

	// 未読メッセージ通知
	public static readonly LANNEZO.Core.IVFMessage NoticeUnreadMessage = new LANNEZO.Core.VFMessage("未読メッセージがあります", "Unread Message");

	// メモ追加時の通知
	public static readonly LANNEZO.Core.IVFMessage MemoWrite = new LANNEZO.Core.VFMessage("メモに追加されました", "Added to Memo");

	// ストーリーマップ
	public static readonly LANNEZO.Core.IVFMessage StoryMapIndex = new LANNEZO.Core.VFMessage("ストーリーマップ", "Story Map");

	// ストーリーマップアルバム保存確認
	public static readonly LANNEZO.Core.IVFMessage StoryMapAlbumSaveConfirm = new LANNEZO.Core.VFMessage("イラストを保存しますか？", "Would you like to save the image?");

	// ストーリーマップアルバム保存確認
	public static readonly LANNEZO.Core.IVFMessage StoryMapAlbumSaveComplete = new LANNEZO.Core.VFMessage("保存が完了しました", "Saved");

	// ストーリーマップエンド部分、エンディング選択時に出る確認ポップアップ(エンディング購入編)
	public static readonly LANNEZO.Core.IVFMessage StoryMapEndPurchaseConfirm = new LANNEZO.Core.VFMessage("{0}を\n{1}コインで交換しますか？", "Would you like to exchange {1} Coins for {0}?");

	// ストーリーマップエンド部分、エンディング選択時に出る確認ポップアップ(エンディング選択編)
	public static readonly LANNEZO.Core.IVFMessage StoryMapEndSelectConfirm = new LANNEZO.Core.VFMessage("{0}に進みます\n[000000]よろしいですか？", "Would you like to continue\n on to {0}?");

	// ストーリーマップの任意再開部分
	public static readonly LANNEZO.Core.IVFMessage StoryMapReStartMessage = new LANNEZO.Core.VFMessage("[b]「{0}」\nを開始します", "[b]Start :\n\" {0} \"");

	// 登録ユーザー名変更の確認ポップアップの表示

	// プレイヤー名変更 確認ダイアログ
	public static readonly LANNEZO.Core.IVFMessage NameSettingConfirmUserName = new LANNEZO.Core.VFMessage("[" + SiteSettings.SiteColor.Replace("#", string.Empty) + "] {0} {1} [-][/b]");
	/// <summary>
	/// Fixed question with no placeholder. The entered family and given names go through the {0}
	/// and {1} slots of NameSettingConfirmUserName, which is built with a single string and a tag
	/// taken from SiteSettings.SiteColor.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage NameSettingConfirm = new LANNEZO.Core.VFMessage("この名前でよろしいですか？", "Is this the name \nyou would like to use?");

	// プレイヤー名変更完了
	public static readonly LANNEZO.Core.IVFMessage ChangeCompletion = new LANNEZO.Core.VFMessage("\n\n変更が完了しました", "\n\nUpdate complete");

	// プレイヤー名入力システムエラーポップアップ
	public static readonly LANNEZO.Core.IVFMessage LastNameNoInputError = new LANNEZO.Core.VFMessage("名字が入力されていません", "You have not entered a name.");
	/// <summary>
	/// Reports a length rule for the family name. The text itself enforces nothing; the input check
	/// that decides to show it lives with the caller.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage LastNameCountError = new LANNEZO.Core.VFMessage("名字は1 〜 5文字以内で入力してください", "Name must be between 1 to 10 letters long.");
	/// <summary>
	/// Shown when the family name holds characters the input check rejects. Same shape as
	/// FirstNameSettingError below.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage LastNameSettingError = new LANNEZO.Core.VFMessage("名字に特殊な文字が含まれています", "Special characters have been entered.");
	/// <summary>
	/// Family-name counterpart of FirstNameNGWordError, for a name containing a blocked word.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage LastNameNGWordError = new LANNEZO.Core.VFMessage("名字にNGワードが含まれています", "Your name includes a word that is not acceptable in this app.");
	/// <summary>
	/// First of the four given-name errors. They mirror the four family-name errors above in the
	/// same order: empty, length, special characters, blocked word.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage FirstNameNoInputError = new LANNEZO.Core.VFMessage("名前が入力されていません", "No name has been entered.");
	/// <summary>
	/// Given-name length error. Like LastNameCountError, the check that shows it is separate from
	/// this text.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage FirstNameCountError = new LANNEZO.Core.VFMessage("名前は1 〜 5文字以内で入力してください", "Name must be between 1 to 10 letters long.");
	/// <summary>
	/// Given-name counterpart of LastNameSettingError.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage FirstNameSettingError = new LANNEZO.Core.VFMessage("名前に特殊な文字が含まれています", "Special characters have been entered.");
	/// <summary>
	/// Given-name counterpart of LastNameNGWordError.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage FirstNameNGWordError = new LANNEZO.Core.VFMessage("名前にNGワードが含まれています", "Your name includes a word that is not acceptable in this app.");
	/// <summary>
	/// Not tied to either name field. It covers a problem with the entered name as a whole.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage NameWidthError = new LANNEZO.Core.VFMessage("入力された名前に不備があります", "Please enter your name using only \nEnglish language characters.");

	// データ引き継ぎシステムエラーポップアップ
	public static readonly LANNEZO.Core.IVFMessage TransferComplete = new LANNEZO.Core.VFMessage("データ引継ぎが\n完了しました", "Data transfer complete");
	/// <summary>
	/// Confirmation before a data transfer. The part after [000000] warns that the original device
	/// can no longer be used, and neither text has a placeholder.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferConfirm = new LANNEZO.Core.VFMessage("データを引継ぎます\nよろしいですか？\n\n[000000]※元の端末では\nご利用できなくなります", "Transfer data? \n[000000]*You will be unable to use\nthis on the original device.");
	/// <summary>
	/// Failure after a transfer ID is entered. There is no placeholder, so the entered ID is not
	/// echoed back to the player.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferIdFailed = new LANNEZO.Core.VFMessage("データ引継ぎに失敗しました\n\n[000000]引継ぎIDの入力を見直してください", "Data transfer failed. \n\n[000000]Please re-enter your Transfer ID.");

	// データ引き継ぎシステム(データ引き継ぎ)入力のエラー通知
	public static readonly LANNEZO.Core.IVFMessage MailAddressNoInputError = new LANNEZO.Core.VFMessage("お客様のアドレスが入力されていません", "Please enter your e-mail address.");
	/// <summary>
	/// Empty-password error. It pairs with MailAddressNoInputError above, one message for each of
	/// the two input fields.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PasswordNoInputError = new LANNEZO.Core.VFMessage("お客様のパスワードが入力されていません", "Please enter your password.");
	/// <summary>
	/// States a 4 to 10 character range in both texts. The length check itself is done by the code
	/// that shows this message.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PasswordCountError = new LANNEZO.Core.VFMessage("パスワードは4 〜 10文字以内の半角英数字で入力してください", "Password must be\nbetween 4 to 10 letters long.");
	/// <summary>
	/// General input error for the transfer form. It is the transfer-side counterpart of
	/// NameWidthError.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage InputTransferWidthError = new LANNEZO.Core.VFMessage("入力された内容に不備があります", "Please enter using only\nEnglish language characters.");

	// データ引き継ぎシステム(データ引き継ぎ)完了通知
	public static readonly LANNEZO.Core.IVFMessage SendMailCompletionTitle = new LANNEZO.Core.VFMessage("入力されたメールアドレスに\nメールを送信しました[-]\n\n[000000]メール本文から登録手続きを\n続けてください", "\nWe have sent an e-mail \nto the e-mail address \nyou have entered.[-]\n\n[000000]Follow the instructions \nin the e-mail \nto complete registration.");
	/// <summary>
	/// Middle part of the mail-sent notice, declared right after SendMailCompletionTitle. It has no
	/// placeholder and no tags.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage SendMailCompletionMiddle = new LANNEZO.Core.VFMessage("※メールが届かない方は\n迷惑メールフォルダに\n入っている可能性がございます。", "※If you believe you have\nnot received the e-mail, \nplease check your spam folder.");
	// データ引き継ぎシステム(データ引き継ぎ登録)エラー通知
	public static readonly LANNEZO.Core.IVFMessage TransferInfoInputValueError = new LANNEZO.Core.VFMessage("入力した内容に誤りがあります[-]\n\n[000000]再度、登録手続きを\n行ってください", "There was an error with the information you entered.[-]\n\n[000000]Please complete\nyour registration again.");
	/// <summary>
	/// Input error for the transfer registration form. It takes no argument.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferInfoInputNumericOnlyError = new LANNEZO.Core.VFMessage("半角英数字で入力してください。", "Please use both numbers and alphabet characters in\nyour password.");

	// データ引き継ぎシステム(データ引き継ぎ登録)の完了通知
	public static readonly LANNEZO.Core.IVFMessage TransferInfoRegComp = new LANNEZO.Core.VFMessage("[000000]引き継ぎ情報の登録が完了しました", "[000000]Registration of\ntransfer information complete.");
	/// <summary>
	/// Failure counterpart of TransferInfoRegComp. Like that entry, both texts start with [000000],
	/// and this one also asks for a new registration.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferInfoRegFail = new LANNEZO.Core.VFMessage("[000000]引き継ぎ情報の登録が登録失敗しました\n再度、登録手続きを行ってください", "[000000]Registration of\ntransfer information failed.\n\nPlease register again.");
	/// <summary>
	/// Used when the submitted information is already registered. It also sends the player back to
	/// register again.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferInfoRegAlready = new LANNEZO.Core.VFMessage("[000000]既に登録された内容です\n再度、登録手続きを行ってください", "[000000]This information has already been recorded.\n\nPlease register again.");
	/// <summary>
	/// Expiry case of the registration flow. Only the first argument begins with [000000], and the
	/// English text tells the player to request a new link.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferInfoRegExpired = new LANNEZO.Core.VFMessage("[000000]登録期限切れです。(仮)\n再度、登録手続きを行ってください", "Time-out error.\nLink can no longer be used.\nPlease redo the registration process to get a new link.");

	/// <summary>
	/// First of three entries numbered 1 to 3 that together make up the notice shown once data has
	/// moved away from this device. Each is a separate message with no placeholder, and only this
	/// one starts with [b].
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferAfterNoPlay1 = new LANNEZO.Core.VFMessage("[b]データが引継がれたため\nご利用できなくなりました", "[b]Your device ID is already in use.");
	/// <summary>
	/// Second of the three numbered notice texts. It tells the player how to start over.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferAfterNoPlay2 = new LANNEZO.Core.VFMessage("はじめからプレイする場合は、\nアプリの再インストールを\n行ってください", "Therefore, your device ID\nhas been reset.\nPlease restart the game\nwith the button below.");
	/// <summary>
	/// Third of the three numbered notice texts. It points to a contact option below the notice.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferAfterNoPlay3 = new LANNEZO.Core.VFMessage("引継ぎせずこの画面が表示された方は\n下記よりお問い合わせ下さい", "If you were unable to \ncomplete Data Transfer, \nplease follow the link below to contact us.");


	// データ引き継ぎ : mypage
	public static readonly LANNEZO.Core.IVFMessage TransferInitComp = new LANNEZO.Core.VFMessage("[000000]リセット完了しました", "[000000]Reset Complete");
	/// <summary>
	/// Prompt to choose a transfer method. The English text ends with a line break.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferSelection = new LANNEZO.Core.VFMessage("引き継ぎ方法を\n選択してください", "Please select a Transfer method.\n");
	/// <summary>
	/// Shown when the Facebook login is already linked elsewhere. The English text ends by asking
	/// whether to transfer anyway.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferFbIdUsed = new LANNEZO.Core.VFMessage("別アカウントにおいて\nすでに連携しています\n引き継ぎします", "You are logged into this \naccount on another device.\n\nTransfer anyway?");
	/// <summary>
	/// Success notice after linking the Facebook account.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferFbComplete = new LANNEZO.Core.VFMessage("連携完了しました", "Link completed.");
	/// <summary>
	/// Notice after logging out of the linked Facebook account.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferFbLogout = new LANNEZO.Core.VFMessage("ログアウトしました", "Successfully logged out.");

	/// <summary>
	/// Both arguments carry the same English text, so either variant shows the same words. The
	/// trailing comment names the device case it covers.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferFbError1 = new LANNEZO.Core.VFMessage("Data cannot be transferred to your current device.", "Data cannot be transferred to your current device.");							// 利用不可能大端末
	/// <summary>
	/// Again the same English text in both arguments, ending in a space. The trailing comment lists
	/// network or system failures during Facebook sign-in.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferFbError2 = new LANNEZO.Core.VFMessage("Facebook login could not be completed. ", "Facebook login could not be completed. ");					// 回線障害またはシステム障害のためFacebook認証が出来なかった場合
	/// <summary>
	/// Unlike the two entries above, the Japanese and English texts differ here. Both ask the
	/// player to log in again after the link is removed.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferFbError3 = new LANNEZO.Core.VFMessage("連携が解除されました。\nログインしなおしてください. ", "Facebook account unlinked.\nPlease login again.");					// FacebookログインでもAPIによる別端末引き継ぎを禁止するFBAppからの仕様を受けた場合

	/// <summary>
	/// Button label for ending the Facebook link session.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferFbLogoutLabel = new LANNEZO.Core.VFMessage("ログアウト", "Logout.");
	/// <summary>
	/// Status label shown while the Facebook account is linked.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferFbLoginLabel = new LANNEZO.Core.VFMessage("連携中です", "Linking with Facebook.");
	/// <summary>
	/// Takes one argument, a name placed in {0} before "'s account". The English text wraps {0} in
	/// [FF0000] while the first argument does not. Both switch back to [000000] right after the
	/// name.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferFbConfirmLabel1 = new LANNEZO.Core.VFMessage("[000000]The following player data is linked to\n {0}[000000]’s account.", "[000000]The following player data is linked to\n [FF0000]{0}[000000]’s account.");
	/// <summary>
	/// Second part of the link confirmation, with the same English text in both arguments and no
	/// placeholder. It warns that the current player data stops being usable.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TransferFbConfirmLabel2 = new LANNEZO.Core.VFMessage("Would you like to play using the\nabove player data?\n\n*Please be aware that if you link to\nthe account above,\nyou will be unable to\nplay using your current player data.", "Would you like to play using the\nabove player data?\n\n*Please be aware that if you link to\nthe account above,\nyou will be unable to\nplay using your current player data.");

	// ミルメ獲得ポップアップ
	public static readonly LANNEZO.Core.IVFMessage WholeReceiveCompleteTitle = new LANNEZO.Core.VFMessage("受け取りが完了しました\n\n", "Received\n\n");
	/// <summary>
	/// One of four per-reward lines that follow WholeReceiveCompleteTitle. {0} takes the received
	/// coin amount, so receiving 30 coins gives "Coins: 30".
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage WholeReceiveCoinComplete = new LANNEZO.Core.VFMessage("コイン: {0}", "Coins: {0}");
	/// <summary>
	/// Same single-slot pattern, with {0} holding the ticket amount.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage WholeReceiveTicketComplete = new LANNEZO.Core.VFMessage("チケット: {0}", "Tickets: {0}");
	/// <summary>
	/// Same pattern for stamina, labelled Energy in English.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage WholeReceiveStaminaComplete = new LANNEZO.Core.VFMessage("体力: {0}", "Energy: {0}");
	/// <summary>
	/// Same pattern for the appeal item, labelled Flirt Time Item in English.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage WholeReceiveAppealItemComplete = new LANNEZO.Core.VFMessage("アピールアイテム: {0}", "Flirt Time Item: {0}");
	/// <summary>
	/// Mixes [b]...[/b] and [000000]...[-] tags in one text. The 60-day expiry is fixed wording,
	/// not a placeholder, so changing that rule means editing both strings here.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage ReceiveCoinCaution = new LANNEZO.Core.VFMessage("[000000]特別な場合を除き、[-][b]無料コイン[/b][000000]には[-]\n[b]「60日」[/b][000000]の使用期限がございます\n直近の消滅するコインは[SHOP]→\n[所持コイン内訳/期限]より\nご確認いただけます", "[000000]Excluding special exceptions, [-][b]free coins[/b] have an expiration date of \n[b]60 days[/b].\n [000000]You can confirm how many Coins will disappear by going to the Shop, \nand then checking your current Coins.");
	/// <summary>
	/// Shown when receiving stops because a holding limit for tickets, coins or items was reached.
	/// It takes no argument.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage WholeReceiveMaxOver = new LANNEZO.Core.VFMessage("チケット・コインまたは\nアイテムが所持上限を超えたため、\n受け取りを中断しました", "You cannot have any more \nCoins/Tickets. \nItems cannot be accepted.");

	// ランキング表示吹き出し選択肢
	public static readonly LANNEZO.Core.IVFMessage PopupCloseOK = new LANNEZO.Core.VFMessage("マイページへ", "My Page");
	/// <summary>
	/// Second choice of the pair that starts with PopupCloseOK. OK leads to My Page, NG continues.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PopupCloseNG = new LANNEZO.Core.VFMessage("続ける", "Continue");

	// SNSストーリー部分
	public static readonly LANNEZO.Core.IVFMessage StorySnsHeaderHome = new LANNEZO.Core.VFMessage("ホーム", "Home");
	/// <summary>
	/// Friends label for the SNS story screens. Unlike its neighbours it has no Header part in its
	/// name.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StorySnsFriend = new LANNEZO.Core.VFMessage("友達", "Friends");
	/// <summary>
	/// Timeline header label for the SNS story screens.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StorySnsHeaderTimeline = new LANNEZO.Core.VFMessage("タイムライン", "Timeline");
	/// <summary>
	/// {0} takes the comment count. The Japanese text puts the number after the word and the
	/// English one before it, so the placeholder lets each language keep its own order; 3 gives "3
	/// Comments".
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StorySnsPostComment = new LANNEZO.Core.VFMessage("コメント{0}件", "{0} Comments");
	/// <summary>
	/// {0} takes the number of mutual friends. The word order differs by language in the same way
	/// as StorySnsPostComment.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StorySnsFriendCount = new LANNEZO.Core.VFMessage("共通の友達{0}人", "{0} Mutual Friends");
	/// <summary>
	/// Section label for the profile data on an SNS wall.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StorySnsWallProfile = new LANNEZO.Core.VFMessage("基本データ", "Basic Information");

	// チャットストーリー部分
	public static readonly LANNEZO.Core.IVFMessage StoryChatReadMark = new LANNEZO.Core.VFMessage("既読", "Read");
	/// <summary>
	/// Same text in both arguments. {0} takes the unread count and is wrapped in parentheses, so 5
	/// gives "(5)".
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryChatUnreadCount = new LANNEZO.Core.VFMessage("({0})", "({0})");
	/// <summary>
	/// {0} takes the number of friends in the talk.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryChatTalkCount = new LANNEZO.Core.VFMessage("友達{0}人", "{0} Friends");
	/// <summary>
	/// Confirmation before leaving the chat story scene.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryChatCloseLabel = new LANNEZO.Core.VFMessage("TalkTimeを中断しますか？", "Quit TalkTime?");
	/// <summary>
	/// Talk tab label in the chat story.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryChatTalk = new LANNEZO.Core.VFMessage("トーク", "Talk");

	/// <summary>
	/// Currency word alone, with no count.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage ShopCoinFormat = new LANNEZO.Core.VFMessage("コイン", "Coins");
	/// <summary>
	/// Counter unit with no placeholder. The Japanese text is a counter word while the English
	/// repeats "Coins", so a number placed before it reads correctly in both languages.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage ShopCoinNumberFormat = new LANNEZO.Core.VFMessage("枚", "Coins");

	// 復活画面
	public static readonly LANNEZO.Core.IVFMessage CoinShortage = new LANNEZO.Core.VFMessage("コインが足りません", "You do not have enough Coins.");
	/// <summary>
	/// Covers the case where tickets run short and coins must be bought first. The text suggests
	/// buying coins and exchanging them for tickets.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TicketAndCoinShortage = new LANNEZO.Core.VFMessage("チケットが不足しています\nコインを購入し、チケットに交換してください", "You do not have enough Tickets. \nPurchase Coins and exchange them \nfor Tickets.");
	/// <summary>
	/// {0} is the required coin count and {1} the current one. For 100 and 40 it reads "Coins
	/// needed: 100 \nCurrent Coins: 40"; the same text appears in MotedoExchangeConfirmBody and
	/// StoryExchangeConfirmBody.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage RequireAndNowCoin = new LANNEZO.Core.VFMessage("必要なコイン：{0}\n現在のコイン：{1}", "Coins needed: {0} \nCurrent Coins: {1}");
	/// <summary>
	/// Single-slot form showing only the current coins in {0}.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage NowCoin = new LANNEZO.Core.VFMessage("現在のコイン：{0}", "Current Coins: {0}");

	// ショップ購入システムエラーポップアップ
	public static readonly LANNEZO.Core.IVFMessage PurchaseUserCancel = new LANNEZO.Core.VFMessage("\n\n購入をキャンセルしました", "\n\nPurchase Cancelled");
	/// <summary>
	/// Shown when the item cannot be bought at this time.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchasePaymentInvalid = new LANNEZO.Core.VFMessage("この商品は現在購入できません", "You cannot purchase this item \nat this time.");
	/// <summary>
	/// Success message for a finished purchase. It has no placeholder.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseComplete = new LANNEZO.Core.VFMessage("アイテムの購入が\n完了しました", "Purchase complete");
	/// <summary>
	/// Shown when the device cannot make purchases at all.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseClientInvalid = new LANNEZO.Core.VFMessage("お使いの端末では\nご購入いただけません", "You cannot make purchases \non your current device.");

	// ショップページコイン購入時のエラー通知
	public static readonly LANNEZO.Core.IVFMessage CompletePurchaseTicketShortage = new LANNEZO.Core.VFMessage("コインを購入しました\n所持コイン:{0}コイン\n\nストーリーをプレイするには、\nチケットに交換してください", "Coins Purchased: \n{0} Coins \n\nExchange Tickets to advance \nin the story.");
	/// <summary>
	/// Coin purchase refused because it would pass the holding limit.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseCoinLimitOver = new LANNEZO.Core.VFMessage("コインの所持上限数を超えるため\n購入できません", "You have reached \nthe max number of Coins available. \nYou cannot purchase any more.");
	/// <summary>
	/// Coin purchase blocked by the device's settings.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseCoinPaymentNotAllowed = new LANNEZO.Core.VFMessage("コインの購入に失敗しました\nお使いの端末の設定で\n購入が許可されていません", "Coins purchase failed. \nYour device's settings \nprohibit purchases.");
	/// <summary>
	/// Covers a server that did not answer. The text asks the player to wait and try again.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseCoinUnresponseWeb = new LANNEZO.Core.VFMessage("コインの購入に失敗しました\n時間を空けて\n再度お試しください", "Coins purchase failed. \nPlease wait and try again later.");
	/// <summary>
	/// Covers a network error. The text asks for a better connection and another try.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseCoinNetworkError = new LANNEZO.Core.VFMessage("コインの購入に失敗しました\n通信環境の良いところで\n再度お試しください", "Coins purchase failed. \nPlease check your connection \nand try again.");
	/// <summary>
	/// Catch-all coin purchase failure. The Japanese text starts with a line break.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseCoinFailed = new LANNEZO.Core.VFMessage("\nコインの購入に失敗しました\n予期せぬエラーが発生しました", "An unexpected error has occurred. \nCoins purchase failed.");

	// ショップページチケット購入時のエラー通知
	public static readonly LANNEZO.Core.IVFMessage TicketExchangeMaxOver = new LANNEZO.Core.VFMessage("チケットの所持上限数を超えるため\n購入できません", "You have reached \nthe max number of tickets available. \nYou cannot purchase any more.");
	/// <summary>
	/// Ticket version of PurchaseCoinPaymentNotAllowed. The four ticket errors keep the same order
	/// and cases as the four coin errors above.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseTicketPaymentNotAllowed = new LANNEZO.Core.VFMessage("チケットの購入に失敗しました\nお使いの端末の設定で\n購入が許可されていません", "Ticket purchase failed. \nYour device's settings \nprohibit purchases.");
	/// <summary>
	/// Ticket version of PurchaseCoinUnresponseWeb.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseTicketUnresponseWeb = new LANNEZO.Core.VFMessage("チケットの購入に失敗しました\n時間を空けて\n再度お試しください", "Ticket purchase failed. \nPlease wait and try again later.");
	/// <summary>
	/// Ticket version of PurchaseCoinNetworkError.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseTicketNetworkError = new LANNEZO.Core.VFMessage("チケットの購入に失敗しました\n通信環境の良いところで\n再度お試しください", "Ticket purchase failed. \nPlease check your connection \nand try again.");
	/// <summary>
	/// Ticket version of PurchaseCoinFailed. The Japanese text again starts with a line break.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage PurchaseTicketFailed = new LANNEZO.Core.VFMessage("\nチケットの購入に失敗しました\n予期せぬエラーが発生しました", "An unexpected error has occurred. \nTicket purchase failed.");

	// 交換アイテム購入時のシステムエラーポップアップ
	// モテド交換
	public static readonly LANNEZO.Core.IVFMessage MotedoExchangeConfirmTitle = new LANNEZO.Core.VFMessage("コインをモテドに\n交換しますか？\n{0}モテド", "Exchange Coins \nfor Cool Points? \n{0} Cool Points");
	/// <summary>
	/// Needed coins go in {0} and current coins in {1}. The text is the same as RequireAndNowCoin.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MotedoExchangeConfirmBody = new LANNEZO.Core.VFMessage("必要なコイン：{0}\n現在のコイン：{1}", "Coins needed: {0} \nCurrent Coins: {1}");
	/// <summary>
	/// Completion title, with the same texts as StoryExchangeCompleteTitle.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MotedoExchangeCompleteTitle = new LANNEZO.Core.VFMessage("交換が完了しました", "Exchange Completed");
	/// <summary>
	/// After the exchange, {0} shows the current points and {1} the current coins.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MotedoExchangeCompleteBody = new LANNEZO.Core.VFMessage("現在のモテド：{0}\n現在のコイン：{1}", "Current Cool Points: {0} \nCurrent Coins: {1}");
	/// <summary>
	/// Shown when the exchange would pass the points holding limit.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MotedoExchangeMaxOver = new LANNEZO.Core.VFMessage("モテドの所持上限を超えるため\n交換できません", "You cannot have any more Cool Points. \nExchange cannot be completed.");
	/// <summary>
	/// Shown when the player lacks coins for the exchange.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MotedoExchangeCoinShortage = new LANNEZO.Core.VFMessage("コインが不足しています\nコインを購入し、モテドに交換してください", "You do not have enough Coins. \nPurchase Coins and exchange them \nfor Cool Points.");
	/// <summary>
	/// Exchange failure. The text asks for a better connection.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MotedoExchangeFailed = new LANNEZO.Core.VFMessage("モテドの交換に\n失敗しました\n通信環境の良いところで\n再度お試しください", "Cool Point exchange failed. \nCheck your signal strength and try again.");

	//体力交換付き
	public static readonly LANNEZO.Core.IVFMessage StaminaExchangeConfirmTitle = new LANNEZO.Core.VFMessage(string.Empty, "Exchange Coins for Energy? \n {0} Energy");
	/// <summary>
	/// In this entry and in every stamina exchange entry through StaminaExchangeFailed, the first
	/// argument is string.Empty and only the second holds text. Here {0} is the needed coins and
	/// {1} the current coins.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaExchangeConfirmBody = new LANNEZO.Core.VFMessage(string.Empty, "Coins needed: {0} \nCurrent Coins: {1}");
	/// <summary>
	/// Stamina completion title, with an empty first argument.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaExchangeCompleteTitle = new LANNEZO.Core.VFMessage(string.Empty, "Exchange Completed");
	/// <summary>
	/// {0} takes the current energy and {1} the current coins after the exchange.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaExchangeCompleteBody = new LANNEZO.Core.VFMessage(string.Empty, "Current Energy: {0} \nCurrent Coins: {1}");
	/// <summary>
	/// Shown when the exchange would pass the energy limit.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaExchangeMaxOver = new LANNEZO.Core.VFMessage(string.Empty, "You cannot have any more Energy. \nExchange cannot be completed.");
	/// <summary>
	/// Shown when coins run short for the stamina exchange.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaExchangeCoinShortage = new LANNEZO.Core.VFMessage(string.Empty, "You do not have enough Coins. \nPurchase Coins and then exchange \nfor Energy.");
	/// <summary>
	/// Stamina exchange failure. The text asks for a better connection.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaExchangeFailed = new LANNEZO.Core.VFMessage(string.Empty, "Energy exchange failed. \nCheck your signal strength and try again.");

	// インベモテド交換
	public static readonly LANNEZO.Core.IVFMessage EventMotedoExchangeConfirmTitle = new LANNEZO.Core.VFMessage("コインをイベモテドに\n交換しますか？\n{0}イベモテド", "Exchange Coins for \nEvent Cool Points? \n{0} Event Cool Points.");
	/// <summary>
	/// {0} is the current event points and {1} the current coins after the exchange.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage EventMotedoExchangeCompleteBody = new LANNEZO.Core.VFMessage("現在のイベモテド：{0}\n現在のコイン：{1}", "Current Event \nCool Points: {0} \nCurrent Coins: {1}");
	/// <summary>
	/// Shown when the exchange would pass the event points holding limit.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage EventMotedoExchangeMaxOver = new LANNEZO.Core.VFMessage("イベモテドの所持上限を超えるため\n交換できません", "You cannot have any more \nEvent Cool Points. \nExchange cannot be completed.");
	/// <summary>
	/// Shown when coins run short for the event points exchange.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage EventMotedoExchangeCoinShortage = new LANNEZO.Core.VFMessage("コインが不足しています\nコインを購入し、イベモテドに交換してください", "You do not have enough Coins.\nPurchase Coins and then \nexchange for Event Cool Points.");
	/// <summary>
	/// Event points exchange failure, asking for a better connection.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage EventMotedoExchangeFailed = new LANNEZO.Core.VFMessage("イベモテドの交換に\n失敗しました\n通信環境の良いところで\n再度お試しください", "Event Cool Point \nexchange failed. \nCheck your signal strength \nand try again.");
	/// <summary>
	/// Covers the exchange failing because the event has ended. This is kept apart from the network
	/// failure above.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage EventMotedoExchangeTermOver = new LANNEZO.Core.VFMessage("イベントが終了したため\nイベモテドの交換に失敗しました", "The Event has finished. \nEvent Cool Point exchange \ncould not be completed.");

	// ストーリー交換
	public static readonly LANNEZO.Core.IVFMessage StoryExchangeConfirmTitle = new LANNEZO.Core.VFMessage("コインをストーリーに\n交換しますか？\n", "Exchange Coins \nfor Story?\n");
	/// <summary>
	/// Two-slot body with needed coins in {0} and current coins in {1}. It has the same layout as
	/// RequireAndNowCoin.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryExchangeConfirmBody = new LANNEZO.Core.VFMessage("必要なコイン：{0}\n現在のコイン：{1}", "Coins needed: {0} \nCurrent Coins: {1}");
	/// <summary>
	/// Story exchange completion title.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryExchangeCompleteTitle = new LANNEZO.Core.VFMessage("交換が完了しました", "Exchange Completed");
	/// <summary>
	/// Shown when coins run short for the story.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryExchangeCoinShortage = new LANNEZO.Core.VFMessage("コインが不足しています\nコインを購入し、ストーリーに交換してください", "You do not have enough Coins. \nPurchase Coins and exchange \nfor stories.");
	/// <summary>
	/// Shown when the chosen story has already been bought.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryExchangePurchased = new LANNEZO.Core.VFMessage("このストーリーは\n既に購入済みです", "You have already \npurchased this story.");
	/// <summary>
	/// Story exchange failure, asking for a better connection.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryExchangeFailed = new LANNEZO.Core.VFMessage("ストーリーの交換に\n失敗しました\n通信環境の良いところで\n再度お試しください", "Story exchange failed. \nCheck your signal strength \nand try again.");
	/// <summary>
	/// First of three completion notes numbered by episode. Each names the screen where the
	/// exchanged story can be read, and none takes an argument.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryExchangeCompleteEpisode1 = new LANNEZO.Core.VFMessage("ストーリーはダウト編ストーリーマップから\n読むことができます", "Story available \non the Liar Story Map.");
	/// <summary>
	/// Second completion note, pointing to the chapter screen of the romance part.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryExchangeCompleteEpisode2 = new LANNEZO.Core.VFMessage("ストーリーは恋愛編チャプター画面から\n読むことができます", "Story available \non the Lovers Route \nchapter screen.");
	/// <summary>
	/// Third completion note, pointing to the chapter screen of the event part.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryExchangeCompleteEpisode3 = new LANNEZO.Core.VFMessage("ストーリーはイベント編チャプター画面から\n読むことができます", "Story available \non the Event pages \nchapter selection screen.");

	// ストーリーページシステムエラーポップアップ(アプリ時)
	public static readonly LANNEZO.Core.IVFMessage ConfirmStillSave = new LANNEZO.Core.VFMessage("イラストを保存しますか？", "Save the image?");
	/// <summary>
	/// Result shown after ConfirmStillSave succeeds.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StillSaveSuccess = new LANNEZO.Core.VFMessage("保存が完了しました", "Saved");
	/// <summary>
	/// Result shown when saving the image fails.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StillSaveFailed = new LANNEZO.Core.VFMessage("保存に失敗しました", "Save failed");

	/// <summary>
	/// Confirmation before launching another app.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage BargainAppLaunchConfirm = new LANNEZO.Core.VFMessage("アプリを起動しますか？", "Launch app?");
	/// <summary>
	/// Both texts build a tag from SiteSettings.SiteColor with "#" removed, so a value such as
	/// "#AABBCC" becomes "[AABBCC]", and the following [-] closes it. As a static readonly field,
	/// the color is captured once at type initialization and later changes to the setting are not
	/// seen. A null SiteColor would make this initializer throw, and the class would become
	/// unusable.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage BargainMoviePlayEnd = new LANNEZO.Core.VFMessage("[" + SiteSettings.SiteColor.Replace("#", string.Empty) + "]ムービーの再生が\n完了しました[-]", "[" + SiteSettings.SiteColor.Replace("#", string.Empty) + "]Movie has finished playing[-]");
	/// <summary>
	/// {0} takes the number of coins earned.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage BargainGetCoin = new LANNEZO.Core.VFMessage("獲得コイン：{0}", "Coins earned: {0}");
	/// <summary>
	/// Builds the same SiteColor tag inside the text, around the present box name. The delay of
	/// about five minutes is fixed wording.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage BargainGetCoinComment = new LANNEZO.Core.VFMessage("※プレゼントはマイページの\n[" + SiteSettings.SiteColor.Replace("#", string.Empty) + "]プレゼントBOX[-]からお受け取りください\n※プレゼントBOXに表示されるまで、\n5分ほどお時間かかる場合がございます", "*Receive presents from [" + SiteSettings.SiteColor.Replace("#", string.Empty) + "]the present box[-] on My Page. \n*Presents may take up to five minutes \nto appear in the present box.");


	// アプリ用：webサイトを表示確認ポップアップ
	public static readonly LANNEZO.Core.IVFMessage ShowWebSite = new LANNEZO.Core.VFMessage("WEBサイトを表示しますか？", "Open up website?");

	// FaceBookの共有完了画面表示
	public static readonly LANNEZO.Core.IVFMessage FacebookShareComplete = new LANNEZO.Core.VFMessage("シェアが完了しました", "Successfully shared \non Facebook.");
	/// <summary>
	/// Failure counterpart of FacebookShareComplete.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage FacebookShareFailed = new LANNEZO.Core.VFMessage("シェアに失敗しました", "Could not shared \non Facebook.");

	//  twitterのフォロー成功かしっぱいを表示
	public static readonly LANNEZO.Core.IVFMessage FollowComplete = new LANNEZO.Core.VFMessage("フォローが完了しました", "Now Following");
	/// <summary>
	/// Failure counterpart of FollowComplete.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage FollowFailed = new LANNEZO.Core.VFMessage("フォローに失敗しました", "Unable to Follow");
	/// <summary>
	/// Shown when no Twitter account is available. It starts with two line breaks, like NoGranted.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage NoTwitterAccount = new LANNEZO.Core.VFMessage("\n\nTwitterのアカウントがありません", "\n\nYou do not have a Twitter account");
	/// <summary>
	/// Access-denied text. It has the same two leading line breaks as NoTwitterAccount.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage NoGranted = new LANNEZO.Core.VFMessage("\n\nアクセスが拒否されました", "\n\nAccess Denied");

	// 無料コイン消滅日時表示
	public static readonly LANNEZO.Core.IVFMessage FreeCoinLostDateNotice = new LANNEZO.Core.VFMessage("に下記枚数が消滅します", "Coins will disappear on ");

	// ミッションページ
	public static readonly LANNEZO.Core.IVFMessage MotedoMissionClear = new LANNEZO.Core.VFMessage("モテドMissionに必要な\nモテドが貯まりました", "You have collected \nenough Cool Points \nto complete the mission!");
	/// <summary>
	/// Event counterpart of MotedoMissionClear, reporting that enough event points were collected.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage EventMotedoMissionClear = new LANNEZO.Core.VFMessage("イベモテドMissionに必要な\nイベモテドが貯まりました", "You have earned \nenough Event Cool Points \nto complete the Mission.");

	// ヘルプページ
	public static readonly LANNEZO.Core.IVFMessage GameClose = new LANNEZO.Core.VFMessage("ゲームを終了しますか？", "Close game?");

	//本編(ストーリマップ)
	public static readonly LANNEZO.Core.IVFMessage StorySave = new LANNEZO.Core.VFMessage("※ストーリーはセーブされます", "*Story saved");
	/// <summary>
	/// Counterpart of StorySave, stating that the story is not saved.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StoryNotSave = new LANNEZO.Core.VFMessage("※ストーリーはセーブされません", "*Story not saved");

	// オトコ部屋調査パート
	public static readonly LANNEZO.Core.IVFMessage SeekRoomClose = new LANNEZO.Core.VFMessage("部屋調査を中断しますか？\n※ストーリーはセーブされます", "Quit Room Investigation? \n*Story will automatically save.");

	// 部屋調査
	public static readonly LANNEZO.Core.IVFMessage SeekClose = new LANNEZO.Core.VFMessage("調査を中断しますか？\n※ストーリーはセーブされます", "Quit Investigation?\n*Story will automatically save.");

	// 証拠検索
	public static readonly LANNEZO.Core.IVFMessage SearchCloose = new LANNEZO.Core.VFMessage("FindFriendを中断しますか？\n※ストーリーはセーブされます", "Quit FindFriend? \n*Story will automatically save.");

	// 証拠獲得ラベル
	public static readonly LANNEZO.Core.IVFMessage GainEvidenceLabel = new LANNEZO.Core.VFMessage("獲得した\n証拠", "Acquired \nEvidence");

	//証拠獲得箱画面名
	public static readonly LANNEZO.Core.IVFMessage EvidenceBoxTitleLabel = new LANNEZO.Core.VFMessage("獲得した証拠", "Acquired Evidence");

	//すべての証拠獲得後
	public static readonly LANNEZO.Core.IVFMessage BackToStory = new LANNEZO.Core.VFMessage("ストーリーへ戻る", "Back to Story");

	/// <summary>
	/// Same Japanese text as GameClose, but a different English text.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage AskFinishingStory = new LANNEZO.Core.VFMessage("ゲームを終了しますか？", "End the Game?");

	/// <summary>
	/// Ticket use failure. The text tells the player they are being sent back to the TOP page.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage UseTicketFailed = new LANNEZO.Core.VFMessage("チケット消費に失敗しました\nTOPページに戻ります", "Ticket use failed. \nReturn to TOP page.");

	// STORYCLEAR表記 テキスト
	public static readonly LANNEZO.Core.IVFMessage NextStory = new LANNEZO.Core.VFMessage("次のストーリー", "Next Story");

	// 追加コメント（文が途中で切れているのはそのまま使用したい場合を考慮しているため）
	public static readonly LANNEZO.Core.IVFMessage ReceivedBonusMilume = new LANNEZO.Core.VFMessage("おすすめアプリボーナスの\nミルメを獲得しました♥", "Earned Suggested \nApp Bonus Savvy Points!");

	// エピソードセレクトメニューのエピソード番号テキスト
	public static readonly LANNEZO.Core.IVFMessage LoveSeason = new LANNEZO.Core.VFMessage("恋愛編  {0}", "Lovers Route  {0}");

	// チャプター解放演出 チャプター名
	public static readonly LANNEZO.Core.IVFMessage Release = new LANNEZO.Core.VFMessage("が解放されました♥", "has been unlocked!");

	/// <summary>
	/// Connection failure with no retry offer, unlike ConnectionFailed below, which asks whether to
	/// reconnect.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage NetworkMissed = new LANNEZO.Core.VFMessage("通信に失敗しました\nネットワークに接続できません", "Could not connect. \nCould not connect to network.");

	//通信エラー
	public static readonly LANNEZO.Core.IVFMessage ConnectionFailed = new LANNEZO.Core.VFMessage("通信に失敗しました\n再接続しますか？", "Could not connect. \nTry again?");

	//通信エラー→TOPに飛ばす
	public static readonly LANNEZO.Core.IVFMessage ConnectErrorAndBackToTop = new LANNEZO.Core.VFMessage("通信に失敗しました\nTOPページに戻ります", "Could not connect. \nReturn to Top Page.");

	//通信エラー→app再起動
	public static readonly LANNEZO.Core.IVFMessage ApplicationRestart = new LANNEZO.Core.VFMessage("通信に失敗しました\nアプリを再起動します", "Could not connect. \nRestart app.");

	// WebViewの表示に失敗した(close)
	public static readonly LANNEZO.Core.IVFMessage WebViewDisplayFailed = new LANNEZO.Core.VFMessage("ポップアップの表示に\n失敗しました\ncloseボタンを押して\nポップアップを閉じてください", "The pop-up has failed to display.\nTap the close button.");

	// エラー コード:xx  再起動
	public static readonly LANNEZO.Core.IVFMessage UnexpectedErrorAndGoToTop = new LANNEZO.Core.VFMessage("予期せぬエラーが発生しました\nTOPページに戻ります", "An unexpected error \nhas occurred. \nReturn to the TOP page.");

	//アップデート画面
	public static readonly LANNEZO.Core.IVFMessage ForceUpdate = new LANNEZO.Core.VFMessage("[000000]アプリが更新されています\n重要な更新なので必ず\nアップデートをお願いいたします", "[000000]The app has received an important update. \nPlease update your app.");

	// メンテナンス
	public static readonly LANNEZO.Core.IVFMessage MaintenanceTitle = new LANNEZO.Core.VFMessage("[b]メンテナンスのお知らせ", "[b]Maintenance Notice");
	// URLが無い場合
	public static readonly LANNEZO.Core.IVFMessage MaintenanceTop = new LANNEZO.Core.VFMessage("[000000]いつも「ダウト」を\nお楽しみいただき\nありがとうございます\n\n\n現在メンテナンスを\n行っております", "[000000]Thank you for playing! \n\nThis app is currently \nundergoing maintenance.");
	// URLが指定されている場合
	public static readonly LANNEZO.Core.IVFMessage MaintenanceBottom = new LANNEZO.Core.VFMessage("[000000]ご迷惑をおかけしますが、\n復旧まで今しばらくお待ち下さい\n今後とも「ダウト」を\nよろしくお願いいたします", "[000000]App is currently undergoing maintenance. \nWe appreciate your patience \nwhile we work to bring the app back.");
	/// <summary>
	/// Uses the [336666] tag, while the other maintenance texts use [000000]. The end time may
	/// change, as the text states.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MaintenanceAttention = new LANNEZO.Core.VFMessage("[336666]※終了日時は予告なく変更することがございます", "[336666]*May change without warning");

	// システムエラーポップアップ(PlistErrorPopup)
	public static readonly LANNEZO.Core.IVFMessage AttentionTitle = new LANNEZO.Core.VFMessage("[b]ATTENTION", "[b]ATTENTION");
	//オリジナルIDが使われているだったらplistエラーコードを表示
	public static readonly LANNEZO.Core.IVFMessage AttentionPlistMessage = new LANNEZO.Core.VFMessage("[000000]お使いの端末IDは他の端末で使用されているため、本アプリをご利用いただけません。本アプリをご利用の際は、ストアよりアプリを再インストールしてください。ご不明点がございましたら下記お問い合わせまでご連絡ください。", "[000000]Your device ID could not be verified. It is possible that the ID is arleady in use on another device.If you have questions about playing the app, please contact us using the button below.");
	//キャラ登録、Vガードのエラーの時 +　オリジナルIDでゲームを再度プレイして下さいの表示を消す
	public static readonly LANNEZO.Core.IVFMessage AttentionVguardMessage = new LANNEZO.Core.VFMessage("", "[000000]An activation error has occurred.");

	// 開催期間表記
	public static readonly LANNEZO.Core.IVFMessage TermStartTitle = new LANNEZO.Core.VFMessage("開催期間:", "Offer available until:");
	/// <summary>
	/// Closing word of the period label, with TermStartTitle as the opening word. Neither holds a
	/// placeholder for the date, so the date is placed between them outside these texts.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage TermToTitle = new LANNEZO.Core.VFMessage("まで！", "Until");

	// チケット消費数表記
	public static readonly LANNEZO.Core.IVFMessage TotalTicketUseTitle = new LANNEZO.Core.VFMessage("期間中のチケット消費 ", "Total Tickets Used ");

	// キャンペーンページ オファーの必要条件
	public static readonly LANNEZO.Core.IVFMessage NeedTicketCount = new LANNEZO.Core.VFMessage("チケットを{0}枚使うたびに…", "Use {0} Tickets...");
	/// <summary>
	/// Same English text as NeedTicketCount. The Japanese texts differ: that one says "each time
	/// you use" and this one says "when you use".
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage NeedTicketCountOneTime = new LANNEZO.Core.VFMessage("チケットを{0}枚使うと…", "Use {0} Tickets...");

	//　ジャッジミルメGETボタン
	public static readonly LANNEZO.Core.IVFMessage Get = new LANNEZO.Core.VFMessage("GET!", "Got it!");

	// カウントダウン終了時のエラー通知
	public static readonly LANNEZO.Core.IVFMessage FinishCampaign = new LANNEZO.Core.VFMessage("キャンペーンの期間が終了しました", "The campaign period has ended.");

	//体力交換ポップアップ
	public static readonly LANNEZO.Core.IVFMessage StaminaShortageTitle = new LANNEZO.Core.VFMessage("体力が足りません", "You do not have enough Energy.");
	/// <summary>
	/// Body placed under StaminaShortageTitle, offering to restore energy with coins.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaShortageBody = new LANNEZO.Core.VFMessage("コインで体力を回復できます", "Restore Energy with Coins.");
	/// <summary>
	/// The 100-coin price is fixed wording in both texts, not a placeholder.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaAndCoinShortageBody = new LANNEZO.Core.VFMessage("体力は100コインで全回復することができます", "Energy can be completely restored with 100 Coins.");
	/// <summary>
	/// Title after a full recovery.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaRecoveredTitle = new LANNEZO.Core.VFMessage("体力を全回復しました", "Energy Restored");
	/// <summary>
	/// {0} takes the energy and {1} the current coins.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaRecoveredBody = new LANNEZO.Core.VFMessage("体力：{0}\n現在のコイン：{1}", "Energy: {0} \nCurrent Coins: {1}");

	//アピールタイム終了時のエラー通知
	public static readonly LANNEZO.Core.IVFMessage AppealInfoLackBody = new LANNEZO.Core.VFMessage("アピール情報の取得に失敗しました\nTOPページに戻ります", "Unable to acquire \nFlirt Time data. \nReturn to TOP page.");
	/// <summary>
	/// Shown when energy has already been restored, so no recovery is needed.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage StaminaRecoverUnnecessary = new LANNEZO.Core.VFMessage("既に体力が回復しています", "Your Energy has already \nbeen restored.");

	//体力回復プッシュの文言
	public static readonly LANNEZO.Core.IVFMessage PushStaminaRecover = new LANNEZO.Core.VFMessage("体力が全回復したよ☆\nアピールタイムでモテドをGETしよう！", "Energy restored! \nFlex your flirting skills in Flirt Time \nand rack up those Cool Points!");

	//起動３日目の状態で未読プレイがあった場合の文言
	public static readonly LANNEZO.Core.IVFMessage PushInstallAfterDayThree = new LANNEZO.Core.VFMessage("10人のうち、9人が嘘つきオトコ！？ \n9人のダメ男を全員ダウトしよう！", "Nine out of ten are no-good liars?! \nFind those nine liars!");

	//起動から７日目の状態で未読プレイがあった場合の文言
	public static readonly LANNEZO.Core.IVFMessage PushInstallAfterDaySeven = new LANNEZO.Core.VFMessage("アナタはもう「マザコン男」をダウトした？ \nダメ男をダウトすると衝撃の結末が…！", "You call out that mama's boy? \nCall out those scumbags \nand discover the shocking ending!");

	//起動から１０日目の状態で未読プレイがあった場合の文言
	public static readonly LANNEZO.Core.IVFMessage PushInstallAfterDayTen = new LANNEZO.Core.VFMessage("静雄「他の男を見て、オレの良さに気付いた？」", "Shizuo: \"Are you starting to see what a catch I am?\"");

	//Androidの端末の「戻る」ボタンを押した時に表示するポップアップ
	public static readonly LANNEZO.Core.IVFMessage ApplicationFinish = new LANNEZO.Core.VFMessage("アプリを終了します\nよろしいですか？", "Are you sure \nyou want to quit the app?");

	//ファイルpt
	public static readonly LANNEZO.Core.IVFMessage FilePoint = new LANNEZO.Core.VFMessage("ファイルpt：", "Data Pts：");


	//イベント編終了報告
	public static readonly LANNEZO.Core.IVFMessage EventFinish = new LANNEZO.Core.VFMessage("{0}をもって\n本イベントを[E3007D]終了[-]いたしました", "This Event [E3007D]closed[-] on\n{0}");

	/// <summary>
	/// Label ending with a colon. The value is appended outside this text.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage EventMotedo = new LANNEZO.Core.VFMessage("イベモテド：", "Event Cool Points:");
	/// <summary>
	/// Label for the mistake count. The value is not part of this text.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MissCountTitle = new LANNEZO.Core.VFMessage("ミスの回数", "Number of Mistakes:");

	// 順位表示

	public static readonly LANNEZO.Core.IVFMessage NoRank = new LANNEZO.Core.VFMessage("--");
	/// <summary>
	/// Unit for a rank with no placeholder. Its position relative to the number is set where the
	/// two are put together.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage RankUnit = new LANNEZO.Core.VFMessage("位", "#");
	/// <summary>
	/// Range word with no placeholder, used next to a rank.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage Within = new LANNEZO.Core.VFMessage("以内", "TOP");

	/// <summary>
	/// Ends with a line break so that an update time can follow on the next line.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage RankingUpdateDate = new LANNEZO.Core.VFMessage("ランキング更新時間\n", "Rankings last updated\n");

	// 非クリア済みキャラ選択時
	public static readonly LANNEZO.Core.IVFMessage NotClearCharaSelectedBody = new LANNEZO.Core.VFMessage("[E3007D]{0}に進みます\nよろしいですか？", "Would you like to continue\n on to [E3007D]{0}?");

	//ダウト2、3　激推しシステムのマイページのチュートリアル
	public static readonly LANNEZO.Core.IVFMessage DoubtTwoMypageTutorial = new LANNEZO.Core.VFMessage("You can change the Liar route under [E3007D]\"Menu\"[-]!");
	/// <summary>
	/// Same single English text as DoubtTwoMypageTutorial, built with one argument.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage DoubtThreeMypageTutorial = new LANNEZO.Core.VFMessage("You can change the Liar route under [E3007D]\"Menu\"[-]!");

	//ダウト2、3解放時のポップアップ
	public static readonly LANNEZO.Core.IVFMessage DoubtTwoThreeReleaseGuide = new LANNEZO.Core.VFMessage("The tutorial for Uncover the Truth is about to begin!");
	/// <summary>
	/// Note that follows DoubtTwoThreeReleaseGuide, built with one English string.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage DoubtTwoThreeReleaseComments = new LANNEZO.Core.VFMessage("*Office Deception and Scheming Socialites can be accessed from My Page, after you've cleared this tutorial.");

	//マイページ背景カメラが撮った画像を背景に設定する時に表示する確認画面と完了画面
	public static readonly LANNEZO.Core.IVFMessage SettingConfirmMypage = new LANNEZO.Core.VFMessage("Use this Data as your\nbackground image?");
	/// <summary>
	/// Reset counterpart of SettingConfirmMypage, asking whether to restore the My Page background.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage ResetConfirmMypage = new LANNEZO.Core.VFMessage("Would you like to restore your\nMy Page background?");
	/// <summary>
	/// Completion notice for the background setting.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage SettingComplete = new LANNEZO.Core.VFMessage("Settings changed.");

	//メニュー画面の項目のケージ
	public static readonly LANNEZO.Core.IVFMessage MyPageMenuNews = new LANNEZO.Core.VFMessage("[E3007D]N[-]ews");
	/// <summary>
	/// {0} takes the present box stock count, so 3 gives "Present Box(3)" with only the first
	/// letter inside [E3007D]...[-]. PresentBox below is the form without a count.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MyPageMenuPresentBoxStockCount = new LANNEZO.Core.VFMessage("[E3007D]P[-]resent Box({0})");
	/// <summary>
	/// Form of the present box label without a count.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MyPageMenuPresentBox = new LANNEZO.Core.VFMessage("[E3007D]P[-]resent Box");
	/// <summary>
	/// Status menu label. Only its first letter is tagged, like the other menu labels.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MyPageMenuStatus = new LANNEZO.Core.VFMessage("[E3007D]S[-]tatus");
	/// <summary>
	/// Story map menu label.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MyPageMenuStoryMap = new LANNEZO.Core.VFMessage("[E3007D]S[-]tory Map");
	/// <summary>
	/// Menu label for changing the route.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MyPageMenuChangeRoute = new LANNEZO.Core.VFMessage("[E3007D]C[-]hange Liar Route");
	/// <summary>
	/// Menu label for the character files.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MyPageMenuZukan = new LANNEZO.Core.VFMessage("[E3007D]L[-]iar Files");
	/// <summary>
	/// {0} takes the mission clear count, so 2 gives "Missions(2)". MypageMenuMission below is the
	/// form without a count.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MypageMenuMissionClearCount = new LANNEZO.Core.VFMessage("[E3007D]M[-]issions({0})");
	/// <summary>
	/// Form of the missions label without a count.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MypageMenuMission = new LANNEZO.Core.VFMessage("[E3007D]M[-]issions");
	/// <summary>
	/// Help menu label, with its first letter tagged like the others.
	/// </summary>
	public static readonly LANNEZO.Core.IVFMessage MyPageMenuHelp = new LANNEZO.Core.VFMessage("[E3007D]H[-]elp");

	//　上記総投票数 ロジック
	public static readonly LANNEZO.Core.IVFMessage VoteCountAmount = new LANNEZO.Core.VFMessage("総投票数：");

	//　投票時足りなかったら表示　左ラベル
	public static readonly LANNEZO.Core.IVFMessage ShortageCoinAndJudgeCard1 = new LANNEZO.Core.VFMessage("[E3007D]コイン・ジャッジカード\nが足りません");

	//　投票時足りなかったら表示　右ラベル
	public static readonly LANNEZO.Core.IVFMessage ShortageCoinAndJudgeCard2 = new LANNEZO.Core.VFMessage("投票にはジャッジカード{0}枚\nまたは{1}コインが必要です");

	//　ハッピーアワー終了時
	public static readonly LANNEZO.Core.IVFMessage HappyHourTimeOut = new LANNEZO.Core.VFMessage("ハッピーアワーが終了しました");

	//　予想投票時にエラーが起こったら
	public static readonly LANNEZO.Core.IVFMessage VoteFailed = new LANNEZO.Core.VFMessage("投票に失敗しました");

	//　予想なしの手続き不足時
	public static readonly LANNEZO.Core.IVFMessage NoForecast = new LANNEZO.Core.VFMessage("キャラを予想\nしていません");

	//コメ出しなしの手続き不足時
	public static readonly LANNEZO.Core.IVFMessage NoComment = new LANNEZO.Core.VFMessage("送信したコメントが\nありません");

	//ルーレットのタイトルラベル
	public static readonly LANNEZO.Core.IVFMessage JudgeMapSelect = new LANNEZO.Core.VFMessage("イケメンジャッジを選択してください");

	// ルーレットスターナビ
	public static readonly LANNEZO.Core.IVFMessage GradeListGuide = new LANNEZO.Core.VFMessage("各キャラの称号一覧はアイコンをTAP♡");

	//　抽選結果ラベル
	public static readonly LANNEZO.Core.IVFMessage ForecastResult = new LANNEZO.Core.VFMessage("予想結果");

	//　確定画面にて
	public static readonly LANNEZO.Core.IVFMessage CommentRightAsking = new LANNEZO.Core.VFMessage("このコメントでよろしいですか？");

	//　確定ボタン
	public static readonly LANNEZO.Core.IVFMessage CommentSendAsking = new LANNEZO.Core.VFMessage("コメントを送りますか？");

	//　前回のコメントは上書かれます（
	public static readonly LANNEZO.Core.IVFMessage CommentOverrideWarning = new LANNEZO.Core.VFMessage("※前回のコメントは上書きされます");

	//　送信完了ラベル
	public static readonly LANNEZO.Core.IVFMessage CommentSendFinish = new LANNEZO.Core.VFMessage("コメントの送信が\n完了しました");

	//　送信したコメントが確認できます
	public static readonly LANNEZO.Core.IVFMessage CommentSendFinishNotice = new LANNEZO.Core.VFMessage("送信したコメントは確認する画面で\n見ることができます");

	//　プロフィール未登録
	public static readonly LANNEZO.Core.IVFMessage NotDefineProfile = new LANNEZO.Core.VFMessage("プロフィールが設定されていません");

	// 初回プロフィール設定
	public static readonly LANNEZO.Core.IVFMessage ProfileFirstSetting = new LANNEZO.Core.VFMessage("[E3007D]コメントで使用する\nあなたのプロフィールです");

	// 初回じゃないならば
	public static readonly LANNEZO.Core.IVFMessage ProfileNotFirtstSetting = new LANNEZO.Core.VFMessage("[E3007D]プロフィールを変更される場合は\n入力してください");

	//　生年月日左ラベル
	public static readonly LANNEZO.Core.IVFMessage UserBirthday = new LANNEZO.Core.VFMessage("[E3007D]生[-]年月日");

	//　生年月日非表示ラベル
	public static readonly LANNEZO.Core.IVFMessage UserBirthdayArea = new LANNEZO.Core.VFMessage("生年月日を選択してください");

	//　職業左ラベル
	public static readonly LANNEZO.Core.IVFMessage UserJobArea = new LANNEZO.Core.VFMessage("[E3007D]職[-]業");

	//　職業非表示ラベル
	public static readonly LANNEZO.Core.IVFMessage SelectUserJob = new LANNEZO.Core.VFMessage("職業を選択してください");

	// 職業補足ラベル
	public static readonly LANNEZO.Core.IVFMessage UserJobInfo = new LANNEZO.Core.VFMessage("職業詳細");

	//　設定完了画面
	public static readonly LANNEZO.Core.IVFMessage FinishEditProfile = new LANNEZO.Core.VFMessage("[E3007D]プロフィールの設定が\n完了しましたのラベル");

	//　年齢左ラベル
	public static readonly LANNEZO.Core.IVFMessage UserAge = new LANNEZO.Core.VFMessage("[E3007D]年[-]齢");

	//　年齢表示
	public static readonly LANNEZO.Core.IVFMessage DefineBirthday = new LANNEZO.Core.VFMessage("{0}年{1}月{2}日");

	//　コメント確定時
	public static readonly LANNEZO.Core.IVFMessage CommentSendConfirm = new LANNEZO.Core.VFMessage("このコメントでよろしいですか？");

	//　コメント送信時
	public static readonly LANNEZO.Core.IVFMessage CommentUpdateNotice = new LANNEZO.Core.VFMessage("[E3007D]※前回のコメントが上書きされます");

	//　送信確定ボタン
	public static readonly LANNEZO.Core.IVFMessage CommentUpdateConfirm = new LANNEZO.Core.VFMessage("コメントを送りますか？");

	// ミッション
	public static readonly LANNEZO.Core.IVFMessage NoMission = new LANNEZO.Core.VFMessage("No missions\ncurrently available.");
}
