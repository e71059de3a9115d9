/*
 * Starts an in-app purchase for one product. It configures a purchase builder with the encoded
 * stored user id, the start and end endpoints and a result callback, then creates it.
 */
using LANNEZO.Core;
using UnityEngine;
using System;
using LANNEZO.Purchase;

public static class PurchaseHelper
{
	/// <summary>
	/// Passed to the builder as the key name that goes with the encoded uid.
	/// </summary>
	private const string UidKeyName = "dlap_uid";

	/// <summary>
	/// POST_DATA_ERROR stands apart at 200, while the other codes run one after another from 1001
	/// to 1007.
	/// </summary>
	public enum errorCode
	{
		POST_DATA_ERROR = 200,
		NETWORK_ERROR = 1001,
		ERROR_UNKNOWN = 1002,
		CLIENT_INVALID = 1003,
		USER_CANCEL = 1004,
		PAYMENT_INVALID = 1005,
		PAYMENT_NOT_ALLOWED = 1006,
		UNRESPONSE_WEB = 1007
	}

	/// <summary>
	/// The uid is encoded with VFEncryptUtil before the builder gets it, and the callback receives
	/// the builder's JSON result.
	/// </summary>
	public static void Create(string productId, Action<VFJsonDictionary> callback)
	{
		VFPurchaseBuilder builder = new VFPurchaseBuilder()
		{
			NameAndDepth = PanelDepth.Purchase,
			Uid = VFEncryptUtil.Encode(UserPrefs.DlapUid),
			UidKeyName = UidKeyName,
			ProductNumber = productId,
			GetPaymentIdCgi = WebCgi.PurchaseStart,
			ComfirmReceiptCgi = WebCgi.PurchaseEnd,
			Callback = callback
		};

		builder.Create();
	}

	public static void FinishTransaction()
	{

	}

	public static void StartCheckRemainTransaction()
	{
	}
}
