/*
 * Downloads banner images per banner type and builds the buttons that show them. GetDaoList
 * registers a texture per type in a static map and returns dao tasks. Each task's callback stores
 * the received dto in SessionManager.Banner.DtoDic and hands a download task to the caller.
 * CreateBannerPanel and CreateBannerBuilder later read both maps and build a button only for a
 * type with a dto and a local texture file. Clicking asks for confirmation before opening the
 * store link, and the button's constructor callback drops the type from both maps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LANNEZO.Core;

public static class BannerBuildHelper {
    /// <summary>
    /// Shared across calls: maps each banner type to the texture object GetDaoList created for it,
    /// so the download and the later button use the same instance.
    /// </summary>
    private static readonly IDictionary<BannerType, IVFTexture> BannerTextureDic = new Dictionary<BannerType, IVFTexture>();

    public static IList<IVFDao> GetDaoList(Action<IVFDao> addDaoList, params BannerType[] bannerTypes) {
        IList<IVFDao> list = new List<IVFDao>();
        foreach (BannerType type in bannerTypes) {
            BannerTextureDic[type] = new BannerImage(type);
            list.Add(new BannerDao(type, bannerDto => {
                if (bannerDto == null) {
                    return;
                }
                // Must run before the download is queued, because BannerImage reads its server
                // directory and file name from this dto each time they are asked for.
                SessionManager.Banner.DtoDic[bannerDto.BannerIdType] = bannerDto;
                if (BannerTextureDic[bannerDto.BannerIdType].IsExist) {
                    BannerTextureDic[bannerDto.BannerIdType].Delete();
                }
                // Nothing is downloaded here; the task only goes to the caller through addDaoList,
                // and its failures follow ErrorDelegate's retry rule.
                addDaoList(new VFDownloadDao(BannerTextureDic[bannerDto.BannerIdType], null, ErrorDelegate));
            }, ErrorDelegate));
        }
        return list;
    }

    public static IVFPanelBuilder CreateBannerPanel(params BannerType[] bannerTypes) {
        IVFPanelBuilder panelBuilder = new VFPanelBuilder {
            NameAndDepth = PanelDepth.Banner
        };
        foreach (BannerType type in bannerTypes) {
            if (SessionManager.Banner.DtoDic.ContainsKey(type)) {
                panelBuilder.Children.Add(CreateBannerBuilder(type, Depth.Banner));
            }
        }
        return panelBuilder;
    }

    /// <summary>
    /// Texture whose server directory and file name are looked up from the current dto for its type
    /// on every read, with its local file kept in VFDownloadDirectory.Temporary.
    /// </summary>
    private class BannerImage : AbstractVFTexture {
        private BannerType _BannerType;

        public BannerImage(BannerType bannerType) {
            _BannerType = bannerType;
        }

        protected override IVFLocalDirectory LocalDir {
            get { return VFDownloadDirectory.Temporary; }
        }

        protected override IVFServerDirectory ServerDir {
            get { return new VFServerDirectory(SessionManager.Banner.DtoDic[_BannerType].BannerPath); }
        }

        protected override string Name {
            get { return SessionManager.Banner.DtoDic[_BannerType].FileName; }
        }
    }

    public static IVFGameObjectBuilder CreateBannerBuilder(BannerType bannerType, Enum nameAndDepth) {
        // Null means nothing can be shown yet: either no dto is stored for the type, or its
        // texture file is not present locally.
        if (!(SessionManager.Banner.DtoDic.ContainsKey(bannerType) && BannerTextureDic[bannerType].IsExist)) {
            return null;
        }
        // Read now and captured by the click handler, so the link stays usable after the dto is
        // removed below.
        string url = SessionManager.Banner.DtoDic[bannerType].BannerUrl;
        // Removing both entries makes later panel builds skip this type until GetDaoList registers
        // it again and a new dto arrives.
        VFButtonBuilder builder = new VFButtonBuilder(gameObject => {
            SessionManager.Banner.DtoDic.Remove(bannerType);
            BannerTextureDic.Remove(bannerType);
        }) {
            NameAndDepth = nameAndDepth,
            Texture = BannerTextureDic[bannerType],
            Position = GetBannerPosition(bannerType)
        };
        builder.OnClick += () => {
            PopupBuildHelper.CreateCommonYesNoPopup(CreateGotoAppliStorePopupLabelBuilderList(), PopUpAtlas.ButtonPopupYes, PopUpAtlas.ButtonPopupNO, () => {
                // The store opens only on Yes and only while some network is reachable; otherwise
                // Yes does nothing.
                if (ConnectionUtil.GetConnectionType() != NetworkReachability.NotReachable) {
                    VLinkPlugin.OpenStoreLink(url, "25", SiteSettings.ContentsId, UserPrefs.DlapUid);
                }
            }, null, PopUpAtlas.CommonMaskBackground);
        };
        return builder;
    }

    private static IList<IVFGameObjectBuilder> CreateGotoAppliStorePopupLabelBuilderList() {
        IList<IVFGameObjectBuilder> builderList = new List<IVFGameObjectBuilder>();
        builderList.Add(CreateGotoAppliStoreLabel());
        return builderList;
    }

    private static VFLabelBuilder CreateGotoAppliStoreLabel() {
        return new VFLabelBuilder {
            NameAndDepth = PopupDepth.Label,
            LocalPosition = new VFPosition(0, 40, 0),
            Message = new VFMessage("[b]" + Message.ShowWebSite.Message),
            Height = 172,
            Width = 296,
            Font = ResourceFont.MainFont,
            FontSize = 20,
            MaxLine = 8,
            FontColor = SiteSettings.SiteColor.HexToColor()
        };
    }

    private static VFPosition GetBannerPosition(BannerType bannerType) {
        switch (bannerType) {
            case BannerType.PopupAndroid:
                return new VFPosition(0f, 11f, 0f);
            case BannerType.PopupIOS:
                return new VFPosition(0f, 11f, 0f);
            case BannerType.FooterAndroid:
                return new VFPosition(0f, ScreenUtil.BodyAreaBottom + 37.5f, 0f);
            case BannerType.FooterIOS:
                return new VFPosition(0f, ScreenUtil.BodyAreaBottom + 37.5f, 0f);
            case BannerType.MypageAndroid:
                return new VFPosition(VFPositionType.Bottom, null, 0f);
            case BannerType.MypageIOS:
                return new VFPosition(VFPositionType.Bottom, null, 0f);
            default:
                return new VFPosition(VFPositionType.Bottom, null, 0f);
        }
    }

    /// <summary>
    /// Retries while retryCount is 5 or less and finishes the operation after that; for example a
    /// count of 5 retries, while 6 gives up.
    /// </summary>
    private static void ErrorDelegate(VFAsyncTaskOperation operation, int retryCount, Exception e) {
        if (retryCount <= 5) {
            operation.Retry();
        } else {
            operation.Finish();
        }
    }

    private enum Depth {
        Banner
    }
}
