/*
 * Links the game account to a Facebook login and drives the server-side registration, takeover and
 * logout that follow. LoginCheck, LoginCheckWithSendApi and ButtonFacebookLogin each store a
 * result callback and a popup flag, then run SDK initialization and login checks. With the API
 * variant, or after a button login, the profile is fetched, copied into the Facebook session and
 * sent through AppliRegInfoFbDao. The returned status code picks an error, completion or
 * takeover-confirmation popup. CallbackAction and OutputMessage are shared by all steps, so a new
 * call overwrites them for any flow still running.
 */
using System;
using System.Collections.Generic;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;
using LANNEZO.Core;


/// <summary>
/// ファイル名 : FacebookTransferHelper
/// 機能 : FacebookTransferユーティリティ
/// </summary>
public class FacebookTransferHelper
{
    /// <summary>
    /// Status codes found in AppliRegInfoFbDto.FbStatusCode; FetchProfileCallback and FbLogout
    /// switch on them, and any other value falls to default with no popup.
    /// </summary>
    private const int FbStatusRegistError      = 0;                                 //FBユーザ登録済みでなかった
    private const int FbStatusRegistComplete   = 1;                                 //FBユーザ持ち越し完了
    private const int FbStatusRegistAlready    = 2;                                 //FBユーザ登録済み
    private const int FbStatusRegistOtherError = 3;                                 //FB連携有効化に失敗
	
	/// <summary>
	/// Graph API path requesting the profile fields that SaveFacebookInfo reads back, including the
	/// nested age_range and picture objects.
	/// </summary>
	public const string ApiGetFields = "/me?fields=id,email,name,first_name,last_name,age_range,link,gender,locale,picture,timezone,updated_time";
	
	private System.Action<bool> CallbackAction;
	private bool OutputMessage = false;

    /// <summary>
    /// FB認証チェック
    /// </summary>
    /// <param name="isOutput">エラーメッセージ表示</param>
    public void LoginCheck(bool isOutput, System.Action<bool> callbackAction = null)
    {
		OutputMessage = isOutput;
		// A null callback is replaced with an empty delegate, so every later CallbackAction(...)
		// call works without a null check.
		CallbackAction = callbackAction ?? delegate { };
		CallFBInit(false);
	}
	
	public void LoginCheckWithSendApi(bool isOutput, System.Action<bool> callbackAction = null)
    {
		OutputMessage = isOutput;
		CallbackAction = callbackAction ?? delegate { };
		CallFBInit(true);
	}
	
	/// <summary>
	/// isSendApi is carried through initialization by choosing between the two init handlers,
	/// because FB.Init's completion callback takes no argument.
	/// </summary>
	private void CallFBInit(bool isSendApi)
	{
		Debug.Log("Facebook : CallFBInit IsInitialized:  " + FB.IsInitialized);
		if(!FB.IsInitialized)
		{
			if(isSendApi)
			{
				FB.Init(this.OnInitCompleteWithSendApi, this.OnHideUnity, null);
			}
			else
			{
				FB.Init(this.OnInitComplete, this.OnHideUnity, null);
			}
		}
		else
		{
			FB.ActivateApp();

			FBLoggedInCheck(isSendApi);
		}
	}
	
    /// <summary>
    /// Facebook初期化処理
    /// </summary>
	private void OnInitComplete()
	{
		
		if(FB.IsInitialized)
		{
			FB.ActivateApp();
			
			Debug.Log("Facebook : OnInitComplete:Initialized  ");
			FBLoggedInCheck(false);
		}
		else
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
			CallbackAction( false );
		}
	}
	/// <summary>
	/// Identical to OnInitComplete except that it passes true, so a logged-in user's profile is
	/// fetched and sent to the server.
	/// </summary>
	private void OnInitCompleteWithSendApi()
	{
		
		if(FB.IsInitialized)
		{
			FB.ActivateApp();
			
			Debug.Log("Facebook : OnInitComplete:Initialized  ");
			FBLoggedInCheck(true);
		}
		else
		{
			Debug.Log("Failed to Initialize the Facebook SDK");
			CallbackAction( false );
		}
	}
	
    /// <summary>
    /// FB認証チェック
    /// </summary>
    public void FBLoggedInCheck(bool isSendApi)
    {
        
		Debug.Log("Facebook : FBLoggedInCheck:  " + FB.IsLoggedIn);
		
        if (FB.IsLoggedIn == true)
        {
			// A logged-in SDK session is not enough: the stored FacebookId must be non-empty and
			// not "0". ClearFacebookSession sets it empty, so after a clear this check signs out
			// and reports false.
			if(!string.IsNullOrEmpty(SessionManager.Facebook.FacebookId) && SessionManager.Facebook.FacebookId != "0"){
				if(isSendApi)
				{
					FB.API(ApiGetFields, HttpMethod.GET, this.FetchProfileCallback);
				}
				else
				{
					CallbackAction( true );
				}
			}else{
				Debug.Log("Facebook : FBLoggedInCheck:FacebookId is null:  ");
				FB.LogOut();
				CallbackAction( false );
			}
        }else{
			CallbackAction( false );
		}
    }
    
	/// <summary>
	/// プロフィール取得
	/// </summary>
	/// <param name="result">Result.</param>
	private void FetchProfileCallback(IGraphResult result)
	{
		// The profile is used only when there is no error, no cancellation, and the user is still
		// logged in; otherwise the else branch below unlinks the account.
		if( string.IsNullOrEmpty(result.Error) 
			&& !result.Cancelled 
			&& FB.IsLoggedIn )
		{
			// A body that is not a JSON object yields null here and takes the error branch.
			var dict = Json.Deserialize(result.RawResult) as Dictionary<string, object>;
			if( dict != null )
			{
				// プロフィール情報を保存
				SaveFacebookInfo( dict );
				// Marked as logged in locally before the server has answered; no status code below
				// undoes it.
				SessionManager.Facebook.LoginState = (int)FacebookLoginState.Login;
				
				AppliRegInfoFbDao dao = new AppliRegInfoFbDao(ret => {
						// 結果取得
						AppliRegInfoFbDto dto = ret;
	
						switch (dto.FbStatusCode)
						{
							case FbStatusRegistError:
								//エラー
								ErrorMsg( Message.TransferFbError1 );
							break;

							case FbStatusRegistComplete:
								//完了
								Debug.Log("Facebook : FetchProfileCallback:AppliRegInfoFbDao:result true  ");
								CompletePopUp( Message.TransferFbComplete );
							break;

							case FbStatusRegistAlready:
								//持ち越し確認
								
								string checkMessage = dto.NewFirstName + " " + dto.NewLastName;
								
								
								// Status 2 asks the user to confirm taking over the account shown
								// by the new first and last name. Confirming runs
								// ExecuteTakeoverProcessing, whose outcome arrives separately in
								// AfterTransferProcess.
								TransferFbConfirmPopUpBuildHelper.Create(checkMessage, ExecuteTakeoverProcessing);
							break;

							case FbStatusRegistOtherError:
								//エラー
								ErrorMsg( Message.TransferFbError1 );
							break;

							default:
							break;
						}
						// Reached for every status, including the error codes, so true means the
						// server answered, not that linking succeeded; it fires before the user
						// responds to any popup.
						CallbackAction( true );
					});

				dao.Execute(null);
			}else{
				Debug.Log("Facebook : FetchProfileCallback:result is null:  ");
				//エラー
				ErrorMsg( Message.TransferFbError2 );
				CallbackAction( false );
			}
		}else{
			// On this path UnlinkedErrorMsg shows its popup regardless of OutputMessage.
			// FbLogout(false) then turns OutputMessage off, so error and completion popups from
			// the logout request stay hidden.
			Debug.Log("Facebook : FetchProfileCallback:result is Error:  ");
			//エラー
			UnlinkedErrorMsg( Message.TransferFbError3 );
			//facebookログアウト
			FbLogout( false );
			CallbackAction( false );
		}
	}

    private void OnHideUnity(bool isGameShown)
    {
        // 処理無し
    }
    
	/// <summary>
	/// Facebookログインボタン処理
	/// </summary>
	public void ButtonFacebookLogin(System.Action<bool> callbackAction = null)
	{
		OutputMessage = true;
		CallbackAction = callbackAction ?? delegate { };
		
        var perms = new List<string>() { "public_profile", "email", "user_friends" };
		// Always shows popups for this flow; a successful login continues in AuthCallback with the
		// profile request.
		FB.LogInWithReadPermissions(perms, this.AuthCallback);
	}
	
    /// <summary>
    /// FB認証後処理
    /// </summary>
    /// <param name="result">処理結果</param>
    private void AuthCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
			Debug.Log("Facebook : AuthCallback:login true ");
			
			AccessToken aToken = AccessToken.CurrentAccessToken;
			Debug.Log(aToken.UserId);
			foreach (string perm in aToken.Permissions) {
			    Debug.Log(perm);
			}
			
            FB.API(ApiGetFields, HttpMethod.GET, this.FetchProfileCallback);
        }
        else
        {
			Debug.Log("Facebook : AuthCallback:login false ");
			CallbackAction( false );
            ErrorMsg( Message.TransferFbError2 );
        }
    }
	
	
	
	/// <summary>
	/// Copies only the keys that are present, so a missing field keeps its previous session value.
	/// Any exception, such as calling ToString on a null value, is caught and logged, and fields
	/// assigned before it stay set.
	/// </summary>
	public static void SaveFacebookInfo( Dictionary<string, object> dict )
	{
		try
		{
			if(dict.ContainsKey("id")){
				SessionManager.Facebook.FacebookId  = dict["id"].ToString();
			}
			if(dict.ContainsKey("email")){
				SessionManager.Facebook.Email       = dict["email"].ToString();
			}
			if(dict.ContainsKey("name")){
				SessionManager.Facebook.Name        = dict["name"].ToString();
			}
			if(dict.ContainsKey("first_name")){
				SessionManager.Facebook.FirstName   = dict["first_name"].ToString();
			}
			if(dict.ContainsKey("last_name")){
				SessionManager.Facebook.LastName    = dict["last_name"].ToString();
			}
			// age_range and picture are nested objects; a value that is not a dictionary is
			// skipped instead of throwing.
			if(dict.ContainsKey("age_range")){
				Dictionary<string, object> age_range = dict["age_range"] as Dictionary<string, object>;
				if(age_range != null && age_range.ContainsKey("max")){
					SessionManager.Facebook.MaxAge      = age_range["max"].ToString();
				}
				if(age_range != null && age_range.ContainsKey("min")){
					SessionManager.Facebook.MinAge      = age_range["min"].ToString();
				}
			}
			if(dict.ContainsKey("link")){
				SessionManager.Facebook.Link        = dict["link"].ToString();
			}
			if(dict.ContainsKey("gender")){
				string gender = dict["gender"].ToString();
				// Gender is stored as a number: "male" gives 1, "female" gives 2, and any other
				// string gives 0.
				if( gender == "male" ){
					SessionManager.Facebook.Gender = 1;
				}else if( gender == "female" ){
					SessionManager.Facebook.Gender = 2;
				}else{
					SessionManager.Facebook.Gender = 0;
				}
				
			}
			if(dict.ContainsKey("locale")){
				SessionManager.Facebook.Locale      = dict["locale"].ToString();
			}
			
			if(dict.ContainsKey("picture")){
				Dictionary<string, object> picture = dict["picture"] as Dictionary<string, object>;
				
				if(picture != null && picture.ContainsKey("data")){
					Dictionary<string, object> data = picture["data"] as Dictionary<string, object>;
					if(data != null && data.ContainsKey("url")){
						
						SessionManager.Facebook.Picture     = data["url"].ToString();
					}
				}
			}
			
			if(dict.ContainsKey("timezone")){
				SessionManager.Facebook.Timezone    = dict["timezone"].ToString();
			}
			if(dict.ContainsKey("updated_time")){
				SessionManager.Facebook.UpdatedTime = dict["updated_time"].ToString();
			}
		}catch(Exception e){
			Debug.Log(e.StackTrace);
		}
	}
	
	/// <summary>
	/// sdk FBログアウト
	/// </summary>
	public void InitFbLogout()
	{
		// Signs out of the SDK and clears the session without any server request, unlike FbLogout.
		FB.LogOut();
		ClearFacebookSession();
		
	}
	/// <summary>
	/// FBログアウト処理
	/// </summary>
	/// <param name="isOutputMsg">エラーメッセージ表示を行うか</param>
	public void FbLogout(bool isOutputMsg) 
	{
        OutputMessage = isOutputMsg;

		// The local state is set to Logout before the server request and stays so whatever status
		// comes back.
		SessionManager.Facebook.LoginState = (int)FacebookLoginState.Logout;
		
        AppliRegInfoFbDao dao = new AppliRegInfoFbDao(ret => {
			// 結果取得
			AppliRegInfoFbDto dto = ret;

			switch (dto.FbStatusCode)
			{
				case FbStatusRegistError:
					//エラー
					ErrorMsg( Message.TransferFbError1 );
				break;

				case FbStatusRegistComplete:
					//完了
					Debug.Log("Facebook : FetchProfileCallback:AppliRegInfoFbDao:result true  ");
					// Only a completed unlink also signs out of the SDK; for the other statuses
					// the SDK session is left as it is, though the session below is still cleared.
					FB.LogOut();
					CompletePopUp( Message.TransferFbLogout );
				break;

				case FbStatusRegistAlready:
					//エラー
					ErrorMsg( Message.TransferFbError1 );
				break;

				case FbStatusRegistOtherError:
					//エラー
					ErrorMsg( Message.TransferFbError1 );
				break;

				default:
				break;
			}
			ClearFacebookSession();
		});

		dao.Execute(null);
    }
	
    /// <summary>
    /// エラーメッセージ表示
    /// </summary>
    /// <param name="msg">メッセージ</param>
    private void ErrorMsg(IVFMessage msg)
    {
        // Error and completion popups depend on OutputMessage, which the most recent public entry
        // point set.
        if (OutputMessage)
        {
            PopupBuildHelper.CreateCommonAlertPopup( msg );
        }
    }
	
    /// <summary>
    /// エラーメッセージ表示
    /// </summary>
    /// <param name="msg">メッセージ</param>
    private void UnlinkedErrorMsg(IVFMessage msg)
    {
            PopupBuildHelper.CreateCommonAlertPopup( msg );
    }

	private void CompletePopUp(IVFMessage msg, System.Action next = null ) 
	{
		if (OutputMessage)
        {
			PopupBuildHelper.CreateCommonOKPopup(new List<IVFGameObjectBuilder>() { CompleteConfLabel(msg) }, callback: next);
		}
	}
	/// <summary>
	/// 完了ラベル作成
	/// </summary>
	/// <returns>label</returns>
	private static VFLabelBuilder CompleteConfLabel( IVFMessage msg )
	{
		// Both label builders share one layout: local position (0, 35, 0), size 22, resizing
		// freely to the text, in the site colour converted from hex.
		return new VFLabelBuilder {
				NameAndDepth = PopupDepth.Label,
				LocalPosition = new VFPosition(0.0f, 35.0f, 0.0f),
				Message = msg,
				Font = ResourceFont.MainFont,
				Overflow = UILabel.Overflow.ResizeFreely,
				FontSize = 22,
				FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
		};
	}

	/// <summary>
	/// 登録情報持ち越し
	/// </summary>
	private void ExecuteTakeoverProcessing()
	{
		// The DAO's result goes straight to AfterTransferProcess; CallbackAction is not called
		// again on this path.
		var dao = new TransferFbDao(result => {
			AfterTransferProcess( result );
		});
        dao.Execute();
	}
	
	/// <summary>
	/// 完了ラベル作成
	/// </summary>
	/// <returns>label</returns>
	private static VFLabelBuilder CreateTransferCompLabel()
	{
		return new VFLabelBuilder {
				NameAndDepth = PopupDepth.Label,
				LocalPosition = new VFPosition(0.0f, 35.0f, 0.0f),
				Message = new VFMessage( "[b]" + Message.TransferComplete.Message ),
				Font = ResourceFont.MainFont,
				Overflow = UILabel.Overflow.ResizeFreely,
				FontSize = 22,
				FontColor = StringUtil.HexToColor(SiteSettings.SiteColor),
		};
	}

	/// <summary>
	/// 引継ぎ承認ポップ
	/// </summary>
	/// <param name="dto"></param>
	private void AfterTransferProcess(TransferFbDto dto)
	{
		
		// Status 1 replaces the local user ID and transfer counts with the server's, saves the ID
		// through KeyChainHelper, and shows the transfer-complete label; closing that popup moves
		// to the start scene.
		switch (dto.TransferFbStatus)
		{
			case 1:
				//ユーザIDの更新
				UserPrefs.DlapUid = dto.NewDlapUid;
				UserPrefs.TransferFbCount = dto.TransferFbCount;
				UserPrefs.TransferCount = dto.TransferCount;
				
				KeyChainHelper.SaveDlapUid();
				
				List<IVFGameObjectBuilder> ppbList = new List<IVFGameObjectBuilder>();
				ppbList.Add( CreateTransferCompLabel() );

				PopupBuildHelper.CreateCommonOKPopup( ppbList,
													  callback: delegate ()
					{
						Scene.Start.Move();
				});
				
				break;
			case 2:
				ErrorMsg( Message.TransferIdFailed );
				break;
			// Statuses 2 and 3 show the same failure message, and only when OutputMessage is set;
			// other values do nothing.
			case 3:
				ErrorMsg( Message.TransferIdFailed );
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// FB情報削除
	/// </summary>
	public static void ClearFacebookSession(){
		// FB情報
		SessionManager.Facebook.FacebookId = string.Empty;
		// Email, MaxAge and MinAge are reset to "0", while the other text fields become empty.
		SessionManager.Facebook.Email       = "0";
		SessionManager.Facebook.Name        = string.Empty;
		SessionManager.Facebook.FirstName   = string.Empty;
		SessionManager.Facebook.LastName    = string.Empty;
		SessionManager.Facebook.MaxAge      = "0";
		SessionManager.Facebook.MinAge      = "0";
		SessionManager.Facebook.Link        = string.Empty;
		SessionManager.Facebook.Gender      = 0;
		SessionManager.Facebook.Locale      = string.Empty;
		SessionManager.Facebook.Picture     = string.Empty;
		SessionManager.Facebook.Timezone    = string.Empty;
		SessionManager.Facebook.UpdatedTime = string.Empty;
		SessionManager.Facebook.LoginState = (int)FacebookLoginState.Logout;
	}
	
}
