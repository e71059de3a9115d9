/*
 * Copies the DLAP uid from UserPrefs to the keychain under one fixed key and records in UserPrefs
 * that the copy was made. CheckKeyChainDlapUid does nothing once that flag is set. Otherwise
 * SaveDlapUid encodes the current uid with VFEncryptUtil and hands it to SaveKeyValue.
 */
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// KeyChainへ、DLAPUidを保存するためのHelper
/// </summary>
public static class KeyChainHelper
{
    private const string UidKeyName = "KEYCHAIN_DLAP_UID";

    private static void SaveKeyValue(string value, string key)
    {
    }

    private static string GetKeyChainValue(string key)
    {

        string str = null;

        return str;
    }

    /// <summary>
    /// DlapUidをkeychainに保存する
    /// </summary>
    public static void SaveDlapUid()
    {
        SaveKeyValue(VFEncryptUtil.Encode(UserPrefs.DlapUid), UidKeyName);
        // The flag is set after the save call, and it is what makes later CheckKeyChainDlapUid
        // calls skip.
        UserPrefs.SaveKeychainFlag(UidKeyName, true);
    }

    /// <summary>
    /// kehcainからDlapUidを取得する
    /// </summary>
    /// <returns></returns>
    public static string GetKeyChainUid()
    {
        return GetKeyChainValue(UidKeyName);
    }

    /// <summary>
    /// Userdefaultのuidをkeychainに保存する
    /// </summary>
    public static void CheckKeyChainDlapUid()
    {
        if (UserPrefs.GetKeychainFlag(UidKeyName))
        {
            // 保存する処理は行わない
            return;
        }

        // UserPrefsからkeychainに保存する
        // 引き継ぎ処理の回数によっては、UserPrefsのUIDとkeychainのUIDが異なる場合がある
        // 現状のUserPrefsのUIDで上書きする
        SaveDlapUid();
    }
}
