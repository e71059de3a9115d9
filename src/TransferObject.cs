/*
 * Takes a URL-style string carrying transfer registration data, strips the scheme prefix, splits
 * it on '&' and decrypts four positional values. If the decoded UID differs from
 * UserPrefs.DlapUid, it sets the failure message and moves to the TransferInfoRegEnd scene.
 * Otherwise it stores the mail address, password and timestamp in SessionManager.UserStatus and
 * runs a TransferRegistDao. The DAO callback clears those values, picks a message from the server
 * status and moves to the same scene. Awake keeps the GameObject alive across scene loads.
 */
using UnityEngine;
using System;

public class TransferObject : MonoBehaviour {

    /// <summary>
    /// Segments are matched by position, not by key: index 0 must be ma=, 1 pw=, 2 du=, 3 tm=. Each
    /// prefix is only stripped with Replace, so a reordered query decrypts the wrong text.
    /// </summary>
    private const string KEY_MAIL_ADDRESS = "ma="; // メールアドレス
    private const string KEY_PASSWORD = "pw=";     // パスワード
    private const string KEY_UID = "du=";          // UID
    private const string KEY_TIMESTAMP = "tm=";    // タイムスタンプ（引継ぎパスワード生成年月日）

    // 引き継ぎ登録 結果通知 サーバーAPIリスポンスステータス
    private enum TransferStatus
    {
        // 失敗
        Failed = 0,

        // 成功
        Success = 1,

        // 重複
        Duplicate = 2,

        // 有効期限切れ
        Expired = 3,
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// 引き継ぎ情報登録
    /// </summary>
    /// <param name="param"></param>
    public void RegistTransferInfo(string param)
    {
        // Null or empty input returns with no state change and no scene move.
        if(string.IsNullOrEmpty(param))
        {
            return;
        }
        
        string ret = param.Replace(SiteSettings.UrlScheme + "://?", string.Empty);

        // '&'で分離
        string[] strArray = ret.Split('&');

        // パラメータ数が足りなければ何もしない
        if (strArray.Length < 4)
        {
            // Fewer than four segments are ignored silently; any segments after the fourth are
            // never read.
            return;
        }

        //デコードして先頭に ma= を取る
        string mailAddress = LANNEZO.Core.VFEncryptType.Cryption.Decrypt(strArray[0].Replace(KEY_MAIL_ADDRESS, string.Empty));
        // Each value is decrypted after its prefix is removed; the check below rejects any that
        // decrypts to null or empty.
        string password = LANNEZO.Core.VFEncryptType.Cryption.Decrypt(strArray[1].Replace(KEY_PASSWORD, string.Empty));
        string uid = LANNEZO.Core.VFEncryptType.Cryption.Decrypt(strArray[2].Replace(KEY_UID, string.Empty));
        string timeStamp = LANNEZO.Core.VFEncryptType.Cryption.Decrypt(strArray[3].Replace(KEY_TIMESTAMP, string.Empty));

        // Uid比較用のキーにnullを入れるとエラーにならないので先にnull判定
        if (string.IsNullOrEmpty(mailAddress) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(timeStamp))
        {
            // Unlike the UID mismatch, an empty value ends the call with no message and no scene
            // change.
            return; 
        }

        // A UID that differs from the one stored on this device is reported as a failure without
        // any request to the server.
        if(uid != UserPrefs.DlapUid)
        {
            // 登録情報のUidと現在のUidが違っていたら登録失敗
            TransferInfoRegEndPopUpBuildHelper.TransferRegEndMassage = Message.TransferInfoRegFail.Message;
            Scene.TransferInfoRegEnd.Move();
        }
        else
        {
            //通信先のサーバーで検証するため、保持
            SessionManager.UserStatus.TranferRegistMailAddress = mailAddress;
            SessionManager.UserStatus.TranferRegistPassword = password;
            SessionManager.UserStatus.TranferRegistTimeStamp = timeStamp;

            // The callback clears the three session values before anything else, so they are held
            // only until the response arrives. Status 0 and any value outside the enum both
            // produce the failure message.
            TransferRegistDao dao = new TransferRegistDao((dto) =>
            {
                //通信で検証したら、破棄
                SessionManager.UserStatus.TranferRegistMailAddress = null;
                SessionManager.UserStatus.TranferRegistPassword = null;
                SessionManager.UserStatus.TranferRegistTimeStamp = null;

                // サーバーからのレスポンスに応じて表示するメッセージ変更
                switch (dto.TransferRegistStatus)
                {
                    // 成功
                    case (int)TransferStatus.Success:
                        TransferInfoRegEndPopUpBuildHelper.TransferRegEndMassage = Message.TransferInfoRegComp.Message; 
                        break;
                    // 失敗(通常通信エラーと違い、パスワードミスなどここで失敗する場合がある)
                    case (int)TransferStatus.Failed:
                        TransferInfoRegEndPopUpBuildHelper.TransferRegEndMassage = Message.TransferInfoRegFail.Message; 
                        break;
                    // すでに登録済み
                    case (int)TransferStatus.Duplicate:
                        TransferInfoRegEndPopUpBuildHelper.TransferRegEndMassage = Message.TransferInfoRegAlready.Message; 
                        break;
                    // パスワードの有効期限切れ
                    case (int)TransferStatus.Expired:
                        TransferInfoRegEndPopUpBuildHelper.TransferRegEndMassage = Message.TransferInfoRegExpired.Message; 
                        break;
                    // それ以外
                    default:
                        TransferInfoRegEndPopUpBuildHelper.TransferRegEndMassage = Message.TransferInfoRegFail.Message; break;
                }
                // Every status path sets TransferRegEndMassage before this move.
                Scene.TransferInfoRegEnd.Move();
            });
            // Execute is passed null; all handling of the response happens in the callback given
            // to the constructor.
            dao.Execute(null);
        }
    }
}
