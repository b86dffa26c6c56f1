namespace Obsalin;

public class AppSettings
{
    /// <summary>
    /// Thong tin ve cau tu cho so dien thoai
    /// </summary>
    private string phoneFormat;

    /// <summary>
    /// Cho phep nguoi dang xac dinh danh sach so dien thoai chi lay (ho cac nha mang) cu the
    /// </summary>
    private string filterPhoneInitial;

    /// <summary>
    /// Ten tai khoan
    /// </summary>
    private string username;

    /// <summary>
    /// Mat khau
    /// </summary>
    private string password;

    /// <summary>
    /// Loc du lieu da co phone moi luu
    /// </summary>
    private bool isSaveOnlyHasPhone;

    /// <summary>
    /// Doi giua moi lan tai danh sach bai dang
    /// </summary>
    private int intervalListMin;

    /// <summary>
    /// Doi giua moi lan tai danh sach bai dang
    /// </summary>
    private int intervalListMax;

    /// <summary>
    /// Khoang tg doi giua moi lan sang trang ke
    /// </summary>
    private int intervalNextPageMin;

    /// <summary>
    /// Khoang tg doi giua moi lan sang trang ke
    /// </summary>
    private int intervalNextPageMax;

    /// <summary>
    /// Khoang tg doi giua moi lan lay chi tiet
    /// </summary>
    private int intervalDetailMin;

    /// <summary>
    /// Khoang tg doi giua moi lan lay chi tiet
    /// </summary>
    private int intervalDetailMax;

    /// <summary>
    /// Thong tin bo lọc
    /// </summary>
    private string filterUrls;

    
    public string PhoneFormat
    {
        get => phoneFormat;
        set => phoneFormat = value;
    }

    
    public string FilterPhoneInitial
    {
        get => filterPhoneInitial;
        set => filterPhoneInitial = value;
    }

    
    public string Username
    {
        get => username;
        set => username = value;
    }

    
    public string Password
    {
        get => password;
        set => password = value;
    }

    
    public bool IsSaveOnlyHasPhone
    {
        get => isSaveOnlyHasPhone;
        set => isSaveOnlyHasPhone = value;
    }

    
    public int IntervalListMin
    {
        get => intervalListMin;
        set => intervalListMin = value;
    }

    
    public int IntervalListMax
    {
        get => intervalListMax;
        set => intervalListMax = value;
    }

    
    public int IntervalNextPageMin
    {
        get => intervalNextPageMin;
        set => intervalNextPageMin = value;
    }

    
    public int IntervalNextPageMax
    {
        get => intervalNextPageMax;
        set => intervalNextPageMax = value;
    }

    
    public int IntervalDetailMin
    {
        get => intervalDetailMin;
        set => intervalDetailMin = value;
    }

    
    public int IntervalDetailMax
    {
        get => intervalDetailMax;
        set => intervalDetailMax = value;
    }

    public string FilterUrls
    {
        get => filterUrls;
        set => filterUrls = value;
    }

    public AppSettings()
    {
        Username = "";
        Password = "";
        PhoneFormat = Module1.SERT("‚ó∞‚ó≥‚óø‚ñº‚óº‚ó†‚ñø‚ó∂‚ó≥‚ó¶‚ó≥‚ñº‚óº‚ó∑‚ó¶‚óÆ‚ó±‚ó†‚óª‚ó¶‚ó∑‚óΩ‚ñº‚ó±‚óΩ‚óø‚óÆ‚ó∂‚óΩ‚óß‚ó∞‚óæ‚ó∑‚ó±‚óæ‚óª‚ó±‚óπ‚ñº‚óº‚ó∑‚ó¶‚óÆ‚ó¥‚ó≥‚ó±‚ó∑‚ó∞‚óΩ‚óΩ‚óπ‚ñº‚óº‚ó∑‚ó¶‚óÆ‚ó¥‚ó±‚óµ‚ñø‚ó≥‚ó¢‚óª‚ñº‚ó∑‚ó™‚ó¢‚óΩ‚óº‚ó∑‚ó≥‚ñº‚ó±‚óΩ‚óø‚óÆ‚óµ‚óΩ‚óΩ‚óµ‚óæ‚ó∑‚ñø‚ó≥‚óº‚ó≥‚óæ‚ó´‚ó¶‚óª‚ó±‚ó°‚ñº‚ó±‚óΩ‚óø‚óÆ‚óµ‚óΩ‚óΩ‚óµ‚óæ‚ó∑‚ó≥‚ó∂‚ó°‚ó∑‚ó†‚ó§‚óª‚ó±‚ó∑‚ó°‚ñº‚ó±‚óΩ‚óø‚óÆ‚óµ‚óΩ‚óΩ‚óµ‚óæ‚ó∑‚ó°‚ó´‚óº‚ó∂‚óª‚ó±‚ó≥‚ó¶‚óª‚óΩ‚óº‚ñº‚ó±‚óΩ‚óø‚óÆ‚óµ‚óΩ‚óΩ‚óµ‚óæ‚ó∑‚óß‚ó°‚ó∑‚ó†‚ó±‚óΩ‚óº‚ó¶‚ó∑‚óº‚ó¶‚ñº‚ó±‚óΩ‚óø‚óÆ‚óµ‚ó°‚ó¶‚ó≥‚ó¶‚óª‚ó±‚ñº‚ó±‚óΩ‚óø‚óÆ‚óø‚óµ‚óª‚ó∂‚ñº‚ó±‚óΩ‚óø‚óÆ‚ó¶‚óª‚óπ‚ó¶‚óΩ‚óπ‚ñº‚ó±‚óΩ‚óø‚óÆ‚ó¶‚ó†‚ó≥‚ó±‚óπ‚óª‚óº‚óµ‚ñº‚óõ‚óº‚ó°‚ó¶‚ó≥‚óµ‚ó†‚ó≥‚óø‚ñø‚ó°‚ó¶‚ñº‚ó±‚óΩ‚óø‚óÆ‚ó•‚ó®‚ó†‚óπ‚ó¶‚ñº‚ó±‚óΩ‚óø", 896507174);
        FilterPhoneInitial = Module1.SERT("ⴜⴔⴘⴔⴗ", 913321263);
        IsSaveOnlyHasPhone = false;
        IntervalListMin = 1;
        IntervalListMax = 5;
        IntervalNextPageMin = 1;
        IntervalNextPageMax = 5;
        IntervalDetailMin = 1;
        IntervalDetailMax = 5;
        FilterUrls = Module1.SERT("◰◳◿▼◼◠▿◶◳◦◳▼◼◷◦◮◱◠◻◦◷◽▼◱◽◿◮◶◽◧◰◾◷◱◾◻◱◹▼◼◷◦◮◴◳◱◷◰◽◽◹▼◼◷◦◮◴◱◵▿◳◢◻▼◷◪◢◽◼◷◳▼◱◽◿◮◵◽◽◵◾◷▿◳◼◳◾◫◦◻◱◡▼◱◽◿◮◵◽◽◵◾◷◳◶◡◷◠◤◻◱◷◡▼◱◽◿◮◵◽◽◵◾◷◡◫◼◶◻◱◳◦◻◽◼▼◱◽◿◮◵◽◽◵◾◷◧◡◷◠◱◽◼◦◷◼◦▼◱◽◿◮◵◡◦◳◦◻◱▼◱◽◿◮◿◵◻◶▼◱◽◿◮◦◻◹◦◽◹▼◱◽◿◮◦◠◳◱◹◻◼◵▼◛◼◡◦◳◵◠◳◿▿◡◦▼◱◽◿◮◥◨◠◹◦▼◱◽◿", 1974740370);
    }
}
