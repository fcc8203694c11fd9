namespace Lorvitor.SystemUtilities.Images
{
    /// <summary>Shell stock icon ids (SHSTOCKICONID of shellapi.h) that SystemImages asks SHGetStockIconInfo for.</summary>
    public enum SHSTOCKICONID : uint
    {
        SIID_HELP = 23,
        SIID_WARNING = 78,
        SIID_INFO = 79,
        SIID_ERROR = 80
    }
}
