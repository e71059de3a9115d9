/*
 * Session data for banners: platform, contents and request ids plus the dto map keyed by banner
 * type, which the banner helpers fill and read in place.
 */
using System.Collections.Generic;

public class BannerSession {
    private IDictionary<BannerType, BannerDto> _DtoDic = new Dictionary<BannerType, BannerDto>();
    public BannerSession() {
    }
    public int PlatformId {
        get;
        set;
    }

    public int ContentsId {
        get;
        set;
    }

    public int RequestBannerId {
        get;
        set;
    }

    public IDictionary<BannerType, BannerDto> DtoDic {
        get { return _DtoDic; }
    }
}
