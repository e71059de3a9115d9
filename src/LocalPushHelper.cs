/*
 * Schedules and cancels local push notifications through a static Java class on Android, sending
 * each request as a JSON string with message, tag and time keys. SetInstallAfterPush posts one
 * request for each entry in MessageDic, paired with the matching TimeSpanDic value. Stamina
 * recovery is scheduled separately and cancelled by its tag alone.
 */
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class LocalPushHelper
{
    /// <summary>
    /// Numbering starts at 1, so tags are sent as the integers 1 to 4. The stamina tag appears in
    /// neither dictionary, so SetInstallAfterPush never sends it.
    /// </summary>
    private enum TagType
    {
        TagInstallAfterThreeDays = 1,
        TagInstallAfterSevenDays,
        TagInstallAfterTenDays,
        TagStaminaRecover,
    }

    private enum JsonKey
    {
        message,
        tag,
        time,
    }

    /// <summary>
    /// Sent as strings. Each day value equals its day count times 1440, for example 3 × 1440 =
    /// 4320.
    /// </summary>
    private const string TimeSpanThreeDay = "4320";
    private const string TimeSpanSevenDay = "10080";
    private const string TimeSpanTenDay = "14400";
    private const string TimeSpanStaminaRecover = "300";

    private static IDictionary<TagType, string> MessageDic = new Dictionary<TagType, string>()
    {
        {TagType.TagInstallAfterThreeDays, Message.PushInstallAfterDayThree.Message}, 
        {TagType.TagInstallAfterSevenDays, Message.PushInstallAfterDaySeven.Message}, 
        {TagType.TagInstallAfterTenDays, Message.PushInstallAfterDayTen.Message}, 
    };

    private static IDictionary<TagType, string> TimeSpanDic = new Dictionary<TagType, string>()
    {
        {TagType.TagInstallAfterThreeDays, TimeSpanThreeDay}, 
        {TagType.TagInstallAfterSevenDays, TimeSpanSevenDay}, 
        {TagType.TagInstallAfterTenDays, TimeSpanTenDay}, 
    };

    /// <summary>
    /// A new AndroidJavaClass is made on every access. Callers wrap it in using so it is disposed
    /// after the single call.
    /// </summary>
    private static AndroidJavaClass AlartSender
    {
        get {
            return new AndroidJavaClass("com.voltage.g.doubt.en.AlartSender");
        }
    }

    private static void reserveLocalPush(string json)
    {
        using(var alart = AlartSender)
        {
            alart.CallStatic("localPushInJava",json);
        }
    }

    private static void cancelLocalPush(string json)
    {
        using(var alart = AlartSender)
        {
            alart.CallStatic("localPushCancelInJava",json);
        }
    }

    /// <summary>
    /// インストール後定期的に送られるプッシュメールの予約する。<p />
    /// すでに同通知が予約されている場合は上書きする。
    /// </summary>
    public static void SetInstallAfterPush()
    {
        // Indexes TimeSpanDic with each MessageDic key, so every message key needs a time-span
        // entry or a KeyNotFoundException is thrown.
        foreach(var key in MessageDic.Keys)
        {
                VFJsonDictionary j = new VFJsonDictionary();
                j[JsonKey.message] = MessageDic[key];
                j[JsonKey.tag] = (int)key;
                j[JsonKey.time] = TimeSpanDic[key];
                reserveLocalPush(j.Json);
        }
    }

    public static void SetStaminaRecoverPush()
    {
        VFJsonDictionary j = new VFJsonDictionary();
        j[JsonKey.message] = Message.PushStaminaRecover.Message;
        j[JsonKey.tag] = (int)TagType.TagStaminaRecover;
        j[JsonKey.time] = TimeSpanStaminaRecover;
        reserveLocalPush(j.Json);
    }

    public static void CancelStaminaRecoverPush()
    {
        // Only the tag is sent, and it identifies which scheduled notification to cancel.
        VFJsonDictionary j = new VFJsonDictionary();
        j[JsonKey.tag] = (int)TagType.TagStaminaRecover;
        cancelLocalPush(j.Json);
    }
}
