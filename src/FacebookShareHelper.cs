/*
 * Shares a store link to Facebook and, when the post succeeds, reports an incentive conversion to
 * the server. Create stores the campaign values and starts the chain: SDK initialization if
 * needed, then login if needed, then the feed dialog. The dialog's result decides between a
 * failure popup and the conversion request. The DTO's values wait in fields until ShareResult
 * reads them, so a second Create before the result arrives overwrites them.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;
using LANNEZO.Core;

/// <summary>
/// ファイル名 : FacebookShareHelper
/// 機能 : Facebookシェアヘルパークラス
/// </summary>
public class FacebookShareHelper
{
	// シェア先FBページ
	private string FeedToId = string.Empty;
	
	// リンク先URL
	private string FeedLink = string.Empty;

	// リンク名
	private string FeedLinkName = string.Empty;

	// リンクキャプション
	private string FeedLinkCaption = string.Empty;

	// リンク説明
	private string FeedLinkDescription = string.Empty;
	
	// ソースパス
	private string FeedMediaSource = string.Empty;
	
	//終了処理
	System.Action RedrawAction = null;
	
	//コンテンツID
	int ContensId = 0;
	
	//コンバージョンポイントID
	int ConversionPointId = 0;
	
	// 起動フラグ
	public bool FacebookInit = false;
	
	public void Create( IncentiveCampaignDto dto, System.Action redrawAction = null ){
		FeedLink = dto.StoreUrl;
		ContensId = dto.ContentsId;
		ConversionPointId = dto.IncentiveConversionPointId;
		RedrawAction = redrawAction;
		CallFBInit ();
	}
	
	private void CallFBInit()
	{
		if(!FB.IsInitialized)
		{
			FB.Init(this.OnInitComplete, this.OnHideUnity, null);
			// Set only on this path, right after requesting initialization and before it
			// completes; nothing in this class resets it.
			FacebookInit = true;
		}
		else
		{
			FB.ActivateApp();

			CallFBFeed();
		}
	}
	
	private void OnInitComplete()
	{
		Debug.Log( "Facebook : FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		
		if(FB.IsInitialized)
		{
			FB.ActivateApp();
		}

		// After a fresh init the user may not be logged in, so the feed is deferred to
		// LoginCallback; a failed or cancelled login ends the chain without any popup.
		if(!FB.IsLoggedIn)
		{
			List<string> perms = new List<string>(){"public_profile", "email", "user_friends"};
			FB.LogInWithReadPermissions(perms, this.LoginCallback);
		}
		else
		{
			CallFBFeed();
		}
	}
	
	private void OnHideUnity(bool isGameShown)
	{
		// 処理無し
	}

	private void LoginCallback(ILoginResult result)
	{
		if(FB.IsLoggedIn)
		{
			Debug.Log("FB Session: " + AccessToken.CurrentAccessToken);
			CallFBFeed();
		}
	}
	

	/// <summary>
	/// new Uri throws if FeedLink is null or not an absolute URI, so Create needs a usable
	/// StoreUrl; the other Feed fields are never assigned in this class and are passed as empty
	/// strings.
	/// </summary>
	private void CallFBFeed()
	{
		
		//ブログ投稿
		FB.FeedShare(
			toId: FeedToId,
			link: new Uri(FeedLink),
			linkName: FeedLinkName,
			linkCaption: FeedLinkCaption,
			linkDescription: FeedLinkDescription,
			picture: null,
			mediaSource: FeedMediaSource,
			callback: ShareResult
		);
		
	}
	
	/// <summary>
	/// 投稿結果取得後処理
	/// </summary>
	/// <param name="result">Result.</param>
	private void ShareResult(IShareResult result)
	{
	    if (result.Cancelled || !string.IsNullOrEmpty (result.Error)) 
		{
			// エラー
			Debug.Log( "Error Response:" + result.Error);
			PopupBuildHelper.CreateCommonOKPopup(message:Message.FacebookShareFailed);
		} 
		else if (!string.IsNullOrEmpty (result.PostId)) 
		{
			SessionManager.Shop.ContentsId = ContensId;
			SessionManager.Shop.ConversionPointId = ConversionPointId;
			
			//コンバージョン発行
			IncentiveConversionDao incentiveConversionDao = new IncentiveConversionDao(//API結果取得後コールバック
					(bool ret) => 
					{
						if(ret == true)
						{
							ShopPopupBuildHelper.CreateFacebookShareCompletePopup( Message.FacebookShareComplete.Message );
							if(RedrawAction != null )
							{
								RedrawAction();
							}
						}
					});
			incentiveConversionDao.Execute();
	    } 
		else 
		{
			PopupBuildHelper.CreateCommonOKPopup(message:Message.FacebookShareFailed);
	    }
		// Runs on every outcome, right after Execute is called, without waiting for the conversion
		// callback.
		FB.LogOut();
	}
}
