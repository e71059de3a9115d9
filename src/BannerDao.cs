using System;
using LANNEZO.Core;

/// <summary>
/// 誘導バナーＡＰＩ。
/// </summary>
public class BannerDao : AbstractVFHttpConnectDicDao<BannerDto> {
    private BannerType _BannerType;

    public BannerDao(BannerType bannerType, Action<BannerDto> callback, Action<VFAsyncTaskOperation, int, Exception> errorDelegate = null)
        : base(callback, errorDelegate) {
        _BannerType = bannerType;
    }

    protected override IVFCgi Cgi {
        get { return WebCgi.Banner; }
    }

    /// <summary>
    /// The banner id is set just before the request is built, because the CGI reads it from the
    /// session and several banner DAOs share that value.
    /// </summary>
    protected override void OnPreExecute() {
        SessionManager.Banner.RequestBannerId = (int)_BannerType;
        base.OnPreExecute();
    }

    /// <summary>
    /// A reply without an image file name means there is no banner of this type, and gives null.
    /// </summary>
    protected override BannerDto GetResult(VFJsonDictionary result) {
        string fileName = result.GetString(JsonKey.image_file_name, string.Empty);
        if (string.IsNullOrEmpty(fileName)) {
            return null;
        }
        var dto = new BannerDto();
        dto.BannerIdType = _BannerType;
        dto.BannerUrl = result.GetString(JsonKey.link_url, string.Empty);
        dto.BannerPath = result.GetString(JsonKey.image_path, string.Empty);
        dto.FileName = fileName;
        return dto;
    }

    enum JsonKey {
        link_url,
        image_path,
        image_file_name,
    }
}
