/// <summary>
/// Holds one banner's link URL, server directory path, image file name and the banner type it is
/// stored under.
/// </summary>
public class BannerDto {
    public BannerDto() {
    }
    public string BannerUrl {
        get;
        set;
    }

    public string BannerPath {
        get;
        set;
    }

    public string FileName {
        get;
        set;
    }

    public BannerType BannerIdType {
        get;
        set;
    }
}
