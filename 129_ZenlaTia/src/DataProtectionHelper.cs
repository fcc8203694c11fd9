/*
 * Protects and unprotects strings through one shared data protector, which Initialize sets.
 * Without Initialize, each Protect or Unprotect call builds a new DataProtectionService, and the
 * protector it gives is not stored in _dataProtector.
 */
using Microsoft.AspNetCore.DataProtection;

namespace ZenlaTia;

public static class DataProtectionHelper
{
    private static IDataProtector? _dataProtector;

    private static IDataProtector GetDataProtector()
    {
        return _dataProtector ?? new DataProtectionService().DataProtectorWrapper.DataProtector;
    }

    public static void Initialize(IDataProtector dataProtector)
    {
        _dataProtector = dataProtector;
    }

    public static string Protect(string input)
    {
        var dataProtector = GetDataProtector();
        return dataProtector.Protect(input);
    }

    public static string Unprotect(string input)
    {
        var dataProtector = GetDataProtector();
        return dataProtector.Unprotect(input);
    }
}
