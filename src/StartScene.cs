/*
 * Drives the start screen. Reading Dao adds a tappable full-screen background and a control panel,
 * then picks the first request from the stored policy version. If the stored version is current,
 * TopDao runs straight away. Otherwise InitialPolicyDao may show a policy popup, and accepting it
 * calls StartWakeUp, which runs TopDao with retry handling. Both TopDao paths record IsUnsupported
 * and then run the disk-space check, which leads into the unsupported-device alert. Tapping the
 * background calls SwitchNextScene, which picks the season flow; each flow either starts a
 * download or moves to the scene from GetNextSceneName.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;
using System.IO;
using Facebook.Unity;
using Fabric.Crashlytics;

public class StartScene : AbstractVFScene
{
    /// <summary>
    /// Each button and label takes one of these values as its NameAndDepth.
    /// </summary>
    enum Depth
    {
        Background,
        Button,
        Transfer,
        Label,
        ContuctUs,
    }

    /// <summary>
    /// Required free space in megabytes; CheckDeviceShortage multiplies it by MegaByte.
    /// </summary>
    const long NeedDiskSpace = 400L;
    private static readonly int MegaByte = 1048576;
    /// <summary>
    /// Set from the TopDao callback before CheckDeviceShortage runs, because CheckUnsupportedDevice
    /// reads it at the end of that chain.
    /// </summary>
    bool IsUnsupported;
    PolicyDto PolicyDto;
    /// <summary>
    /// Becomes true after the first IllegalUpdateDao request, so later mismatches only show the
    /// attention popup again.
    /// </summary>
    bool CheckkeyChain;

    public override IVFResourceBGM BGM
    {
        get { return ResourceBGM.BGM14; }
    }

    protected override IVFDao Dao
    {
        // Each read of this getter appends the background and control panels to PanelLists, and
        // PanelList returns that list.
        get
        {
            PanelLists.Add(CreateBackgroundPanel());
            PanelLists.Add(CreateControlPanel());
            // float.Parse throws if the stored version is not numeric. Example: stored "1.2" with
            // TmpPolicyVersion 1.2 takes the TopDao branch; TmpPolicyVersion 1.3 takes the policy
            // branch.
            if (!string.IsNullOrEmpty(UserPrefs.PolicyVersion) && SessionManager.UserStatus.TmpPolicyVersion <= float.Parse(UserPrefs.PolicyVersion))
            {
                return new TopDao
                    (
                        (isUnsupported) =>
                        {
                            FacebookTransferHelper hp = new FacebookTransferHelper();
                            hp.LoginCheckWithSendApi (false, (isSuccess) => {
                            });
                            //アクセス情報を保存する
                            VLinkPlugin.AccessVLinkAPI("25", SiteSettings.ContentsId, UserPrefs.DlapUid);
                            //Fabric Crashlytics UserIDをセットする
                            Crashlytics.SetUserIdentifier (UserPrefs.DlapUid + "_" + SiteSettings.SiteEnvironment ());
                            ScriptDelete();
                            EventFileDelete.DeleteFinishedEvent();
                            // This must be set before CheckDeviceShortage, which ends in
                            // CheckUnsupportedDevice.
                            this.IsUnsupported = isUnsupported;
                            //空き容量に不足が無いかチェックする
                            CheckDeviceShortage();
                        },
                        null
                    );
            }
            else
            {
                // No error handler is passed here, unlike the TopDao in StartWakeUp.
                return new InitialPolicyDao
                    (
                        (PolicyDto dto) =>
                        {
                            FacebookTransferHelper hp = new FacebookTransferHelper();
                            hp.LoginCheckWithSendApi (false, (isSuccess) => {
                            });
                            // The popup's accept callback below reads the DTO through this field.
                            this.PolicyDto = dto;
                            //submitfalseの場合のみ、通常方法で遷移 
                            if (!SessionManager.UserStatus.SubmissionFlag)
                            {
                                //version違う場合
                                if (string.IsNullOrEmpty(UserPrefs.PolicyVersion) || SessionManager.UserStatus.TmpPolicyVersion > float.Parse(UserPrefs.PolicyVersion))
                                {
                                    PanelLists.Add
                                        (
                                            PolicyPopupBuildHeler.CreatePanel
                                                (
                                                    this.PolicyDto,
                                                    () =>
                                                    {
                                                        // Saving the version makes the stored-version check
                                                        // in Dao choose TopDao on later launches.
                                                        // StartWakeUp then runs the skipped TopDao work.
                                                        UserPrefs.PolicyVersion = this.PolicyDto.policy_version.ToString();
                                                        UserPrefs.PrivacyPolicyVersion = this.PolicyDto.privacy_policy_version;
                                                        StartWakeUp();
                                                    }
                                                )
                                        );
                                }
                            }
                        }
                    );
            }
        }
    }

    public override IList<IVFPanelBuilder> PanelList
    {
        get { return PanelLists; }
    }

    List<IVFPanelBuilder> PanelLists = new List<IVFPanelBuilder>();

    IVFPanelBuilder CreateBackgroundPanel()
    {
        return new VFPanelBuilder()
        {
            NameAndDepth = PanelDepth.Background,
            Children = { CreateBackgroundBuilder() }
        };
    }

    IVFGameObjectBuilder CreateBackgroundBuilder()
    {
        // タイトルバック用
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.Background,
            Texture = StartTexture.CommonBackground,
            Hover = Color.white,
            Pressed = Color.white,
            SE = ResourceSE.SE_01,
            OnClick = () => {
                // Any tap on the backdrop starts the move to the next scene.
                SwitchNextScene();
            },
        };
    }

    void SwitchNextScene(){
        // The flow is chosen up front so that either branch below can run it, directly or after
        // the episode list is rebuilt.
        Action moveNextScene = null;
        if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo) {
            moveNextScene = DoubtTwoMoveScene;
        } else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree) {
            moveNextScene = DoubtThreeMoveScene;
        } else {
            moveNextScene = DoubtOneMoveScene;
        }

        long LastUp = DownloadPrefs.GetLastUpdate();
        // 初期データは存在してるか確認
        if (LastUp > 0 && !File.Exists (VFDownloadDirectory.Persistent.Path + "/dl.list")) {
            Debug.Log ("データが何もありません");
            new AllEpisodeIdListDao(
                (allEpisodeIdDto) =>{
                    DownloadPrefs.ResetDownloadPrefs(allEpisodeIdDto);
                    moveNextScene();
                }
            ).Execute(null);
        } else {
            moveNextScene();
        }
    }

    /// <summary>
    /// If the IDFV changed, the keychain UID is compared with the stored UID. A match updates the
    /// IDFV and continues to SwitchNextScene. A mismatch shows the attention popup and does not
    /// move on. With no IDFV change it goes straight to SwitchNextScene.
    /// </summary>
    void PlsitFraudcheck()
    {
        string prefsUid = null;
        // IDFVの差分がある場合
        if (SessionManager.UserStatus.IdfvDifferenceFlag)
        {
            prefsUid = KeyChainHelper.GetKeyChainUid();
            if (prefsUid == UserPrefs.DlapUid)
            {
                // KEYCHAINと一致の場合はIDFVを上書き
                new IdfvUpdateDao
                    (
                        (result) =>
                        {
                            // フローに戻る
                            SwitchNextScene();
                        }
                    ).Execute(null);
            }
            else
            {
                //KEYCHAINの値がUIDと一致しない場合
                if (!this.CheckkeyChain)
                {
                    // Sent only on the first mismatch; CheckkeyChain then stops a resend.
                    new IllegalUpdateDao(
                        (result) =>
                        {
                            // IDFV上書き
                            AttentionPopupBuildHelper.CreateAttentionPlistPopup();       
                            this.CheckkeyChain = true;
                        }
                    ).Execute(null);
                }
                else
                {
                    // FACEBOOK連携の場合、IDFV上書き処理をせずここに入ってきてしまうので、この処理は必要
                    AttentionPopupBuildHelper.CreateAttentionPlistPopup();    
                }
            }
        }
        else
        {
            SwitchNextScene();
        }
    }

    /// <summary>
    /// Runs after the policy is accepted, doing the TopDao work that Dao skipped when the policy
    /// was not yet current.
    /// </summary>
    void StartWakeUp()
	{
        //アクセス情報を保存する
        VLinkPlugin.AccessVLinkAPI ("25", SiteSettings.ContentsId, UserPrefs.DlapUid);

        new TopDao
            (
                (isUnsupported) => 
                {
                    this.IsUnsupported = isUnsupported ;
                },
                (operation, retryCount, e) =>
                {
                    // retryCount 0 through 5 offers a retry; from 6 on the player is told to
                    // restart the app.
                    if (retryCount <= 5)
                    {
                        ErrorPopupBuildHelper.CreateRetryPopup(operation);
                    }
                    else
                    {
                        ErrorPopupBuildHelper.CreateApplicationRestartPopup(operation);
                    }
                }
            ).Execute (
                (result) => 
                {
                    // A false result skips the disk check, the Crashlytics ID and the script
                    // cleanup.
                    if(!result){
			            return;
		            }
                    //空き容量に不足が無いかチェックする
                    CheckDeviceShortage();
                    //Fabric Crashlytics UserIDをセットする
                    Crashlytics.SetUserIdentifier (UserPrefs.DlapUid + "_" + SiteSettings.SiteEnvironment ());
                    ScriptDelete();
                    EventFileDelete.DeleteFinishedEvent();
                }
            );
	}

    /// <summary>
    /// Season two flow. A first launch (LastUp 0) downloads four background textures and then opens
    /// the season-two init download scene. A local timestamp older than the session's starts the
    /// second download. Otherwise it moves to the next scene.
    /// </summary>
    void DoubtTwoMoveScene()
    {
        long LastUp = DownloadPrefs.GetLastUpdate();
        if(LastUp == 0)
        {
            // Stored in the session before any download starts.
            SessionManager.Download.NextSceneName = GetNextSceneName ();
            PopupBuildHelper.CreateCommonOKPopup ( Message.InitDownloadPopup, PopUpAtlas.ButtonPopupOK, () => {
                //ビジー状態入れて、プログレスバーでDL状況を表示する。
                VFLoadingIndicator.Show();
                SessionManager.Download.TextureList = new List<IVFTexture>();
                SessionManager.Download.TextureList.Add(new VFTexture("d2_bg_initdownload_01.png", VFDownloadDirectory.Persistent, SrcServer.Image));
                SessionManager.Download.TextureList.Add(new VFTexture("d2_bg_initdownload_02.png", VFDownloadDirectory.Persistent, SrcServer.Image));
                SessionManager.Download.TextureList.Add(new VFTexture("d2_bg_initdownload_03.png", VFDownloadDirectory.Persistent, SrcServer.Image));
                SessionManager.Download.TextureList.Add(new VFTexture("d2_bg_initdownload_04.png", VFDownloadDirectory.Persistent, SrcServer.Image));

                // Counts finished downloads. The scene moves only when the count equals the list
                // size, here 4, whatever order they finish in.
                int count = 0;
                Action callback = () => {
                    count++;
                    if(count == SessionManager.Download.TextureList.Count){
                        VFLoadingIndicator.Hide();
                        SessionManager.Download.IsInitDownload = true;
                        Scene.DoubtTwoInitDownload.Move();
                    }
                };

                foreach( IVFTexture item in SessionManager.Download.TextureList) {
                    // The callback counts every completion and ignores its arguments.
                    new VFDownloadDao( item , (resorce,ret) =>
                    {
                        callback();

                    }).Execute(); //ダウンロード、アセットバンドル化
                }
            },
            PopUpAtlas.CommonMaskBackground);
        }
        else if(LastUp < SessionManager.Download.LastUpdate)
        {
            SessionManager.Download.IsInitDownload = true;
            SessionManager.Download.NextSceneName = GetNextSceneName ();
            SecondDownloadBuildHelper.DownloadInit();
        }
        else
        {
            Scene.Move(GetNextSceneName());
        }
    }

    /// <summary>
    /// Same as the season two flow, but only two textures are fetched, so the move happens when the
    /// count reaches 2.
    /// </summary>
    void DoubtThreeMoveScene()
    {
        long LastUp = DownloadPrefs.GetLastUpdate();
        if(LastUp == 0)
        {
            SessionManager.Download.NextSceneName = GetNextSceneName ();
            PopupBuildHelper.CreateCommonOKPopup ( Message.InitDownloadPopup, PopUpAtlas.ButtonPopupOK, () => {
                //ビジー状態入れて、プログレスバーでDL状況を表示する。
                VFLoadingIndicator.Show();
                SessionManager.Download.TextureList = new List<IVFTexture>();
                SessionManager.Download.TextureList.Add(new VFTexture("d3_bg_initdownload_01.png", VFDownloadDirectory.Persistent, SrcServer.Image));
                SessionManager.Download.TextureList.Add(new VFTexture("d3_bg_initdownload_07.png", VFDownloadDirectory.Persistent, SrcServer.Image));

                int count = 0;
                Action callback = () => {
                    count++;
                    if(count == SessionManager.Download.TextureList.Count){
                        VFLoadingIndicator.Hide();
                        SessionManager.Download.IsInitDownload = true;
                        Scene.DoubtThreeInitDownload.Move();
                    }
                };

                foreach( IVFTexture item in SessionManager.Download.TextureList) {
                    new VFDownloadDao( item , (resorce,ret) =>
                    {
                        callback();

                    }).Execute(); //ダウンロード、アセットバンドル化
                }
            },
            PopUpAtlas.CommonMaskBackground);
        }
        else if(LastUp < SessionManager.Download.LastUpdate)
        {
            SessionManager.Download.IsInitDownload = true;
            SessionManager.Download.NextSceneName = GetNextSceneName ();
            SecondDownloadBuildHelper.DownloadInit();
        }
        else
        {
            Scene.Move(GetNextSceneName());
        }
    }

    /// <summary>
    /// Season one flow. A first launch goes to the init download scene. This flow also adds a check
    /// placed before the timestamp comparison: a player past DOUBT_ONE_CLEAR without the season
    /// two download gets the second download even when up to date.
    /// </summary>
    void DoubtOneMoveScene()
    {
        long lastUpdate = DownloadPrefs.GetLastUpdate();
        if (lastUpdate == 0)
        {
            SessionManager.Download.NextSceneName = GetNextSceneName ();
            // Unlike the other seasons, no textures are fetched here; the OK button goes straight
            // to the init download scene.
            PopupBuildHelper.CreateCommonOKPopup ( Message.InitDownloadPopup, PopUpAtlas.ButtonPopupOK, () => {
                SessionManager.Download.IsInitDownload = true;
                Scene.InitDownload.Move();
            },
            PopUpAtlas.CommonMaskBackground);
        }
        else if((int)SessionManager.UserStatus.RegStep > (int)UStatusRegStep.DOUBT_ONE_CLEAR 
            && !DownloadPrefs.IsDoubtTwoDownload)
        {
            SessionManager.Download.IsInitDownload = true;
            SessionManager.Download.NextSceneName = GetNextSceneName ();
            SecondDownloadBuildHelper.DownloadInit();
        }
        else if (lastUpdate < SessionManager.Download.LastUpdate)
        {
            SessionManager.Download.IsInitDownload = true;
            SessionManager.Download.NextSceneName = GetNextSceneName ();
            SecondDownloadBuildHelper.DownloadInit();
        } 
        else
        {
            Scene.Move(GetNextSceneName());
        }
    }

    /// <summary>
    /// Season two and three always go to their own my page, whatever the registration step. Season
    /// one compares RegStep as an int, so the result depends on the declared order of
    /// UStatusRegStep: below NameRegistered gives NameSetting, below TUTORIAL_TD00 gives
    /// StartStory, and anything else gives MyPage.
    /// </summary>
    string GetNextSceneName()
    {
        if (SessionManager.Story.SeasonId == SeasonId.DoubtTwo) {
            return Scene.Name.DoubtTwoMypage.ToString ();
        } else if (SessionManager.Story.SeasonId == SeasonId.DoubtThree) {
            return Scene.Name.DoubtThreeMypage.ToString ();
        } else if ((int)SessionManager.UserStatus.RegStep < (int)UStatusRegStep.NameRegistered) {
            return Scene.Name.NameSetting.ToString ();
        } else if ((int)SessionManager.UserStatus.RegStep < (int)UStatusRegStep.TUTORIAL_TD00) {
            return Scene.Name.StartStory.ToString ();
        } else {
            return Scene.Name.MyPage.ToString ();
        }
    }

    IVFPanelBuilder CreateControlPanel()
    {
        // コントロールパネル
        VFPanelBuilder panel = new VFPanelBuilder
        {
            NameAndDepth = PanelDepth.Control,
        };

        // ボタン
        panel.Children.Add(CreateTransferButtonBuilder());
        panel.Children.Add(CreateContuctButtonBuilder());
        
        // The UID label is added only once a UID has been stored.
        if(!string.IsNullOrEmpty(UserPrefs.DlapUid))
        {
            panel.Children.Add(CreateLabelBuilder());
        }

        return panel;
    }

    IVFGameObjectBuilder CreateTransferButtonBuilder()
    {
        // 引き継ぎボタン
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.Transfer,
            Texture = StartTexture.Transfer,
            LocalPosition = new VFPosition(202f, -388f, 0f),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = () =>
            {
                HelpAndSettingBuildHelper.CreateConfirmTransferIdPopup();
            },
        };
    }

    IVFGameObjectBuilder CreateContuctButtonBuilder()
    {
        // お問い合わせボタン
        return new VFButtonBuilder()
        {
            NameAndDepth = Depth.ContuctUs,
            Texture = StartTexture.Contactus,
            LocalPosition = new VFPosition(127, -388f, 0f),
            SE = ResourceSE.SE_01,
            AddSetting = ButtonUtility.PressedScaleUpEffect,
            OnClick = () =>
            {
                HelpAndSettingBuildHelper.CreateInquiryWebViewPopup();
            },
        };
    }

    IVFGameObjectBuilder CreateLabelBuilder()
    {
        // The label shows the UID and the project version joined by an underscore.
        string uid = UserPrefs.DlapUid;
        string projctVersion = WebCgi.PROJECT_VERSION;

        return new VFLabelBuilder()
        {
            NameAndDepth = Depth.Label,
            Font = ResourceFont.MainFont,
            FontSize = 16,
            Width = 300,
            FontColor = SiteSettings.SiteColorMain,
            Message = new VFMessage(uid+"_"+projctVersion),
            Alignment = NGUIText.Alignment.Left,
            LocalPosition = new VFPosition(-85, -415f, 0f),
        };
    }

    /// <summary>
    /// Recursively deletes the Scripts folder under the persistent directory. The existence check
    /// avoids the DirectoryNotFoundException that Delete throws when the folder is missing.
    /// </summary>
    public static void ScriptDelete()
    {
        VFDownloadDirectory downloader = new VFDownloadDirectory (VFDownloadDirectory.Persistent, "Scripts");
        string path = downloader.Path;
        if (Directory.Exists (path)) 
        {
            DirectoryInfo info = new DirectoryInfo (path);
            info.Delete (true);
        }
    }

    void CheckDeviceShortage()
    {
        // The product is long: 400 × 1,048,576 = 419,430,400 bytes.
        if (VFDownloadDirectory.Persistent.FreeSize < NeedDiskSpace * MegaByte)
        {
            //空き容量不足の場合はアラートを出す
            PopupBuildHelper.CreateCommonAlertPopup(
                Message.ShortageDiskSpaceAlert,
                () =>
                {
                    // The unsupported check runs from the alert's callback, so it follows the
                    // shortage alert instead of opening alongside it.
                    CheckUnsupportedDevice();
                }
            );
        }
        else
        {
            CheckUnsupportedDevice();
        }
    }

    void CheckUnsupportedDevice()
    {
        // Reads the flag that the TopDao callback set; the alert gets no follow-up action.
        if (IsUnsupported)
        {
            //非対応端末支援をメッセージを表示する
            PopupBuildHelper.CreateCommonAlertPopup(
                Message.UnsupportedAlert,
                null
            );
        }
    }
}
