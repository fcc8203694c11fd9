/*
 * Builds a dependency-injection container with ASP.NET Core data protection registered, then
 * resolves a wrapper that creates and caches one protector for a fixed purpose string. The
 * collection, the service provider, the wrapper and the protector are each created or built on
 * first use and then reused.
 */
using Microsoft.AspNetCore.DataProtection;
using Microsoft.Extensions.DependencyInjection;

namespace ZenlaTia;

public class DataProtectionService
{
    private ServiceProvider? _services;
    private DataProtectorWrapper? _wrapper;
    private readonly ServiceCollection _serviceCollection = new();

    public DataProtectionService()
    {
        // Registration happens here, before Services is first read, because the provider is built
        // only once and would not see services added after that.
        ServiceCollectionBuilder.AddDataProtection();
    }
    public ServiceProvider Services => _services ?? (_services = ServiceCollectionBuilder.BuildServiceProvider());
    public ServiceCollection ServiceCollectionBuilder => _serviceCollection;
    /// <summary>
    /// ActivatorUtilities supplies the IDataProtectionProvider constructor argument from Services,
    /// so reading this property also builds the provider.
    /// </summary>
    public DataProtectorWrapper DataProtectorWrapper => _wrapper ?? (_wrapper = ActivatorUtilities.CreateInstance<DataProtectorWrapper>(Services))!;
}

public class DataProtectorWrapper
{
    private readonly IDataProtectionProvider _provider;
    private IDataProtector? _dataProtector;
    /// <summary>
    /// Protectors made with different purpose strings cannot unprotect each other's output.
    /// </summary>
    private string _purpose = "PurposeString";
    public DataProtectorWrapper(IDataProtectionProvider provider)
    {
        _provider = provider;
    }

    public string Purpose
    {
        get => _purpose;
        set => _purpose = value;
    }

    /// <summary>
    /// The protector is created from Purpose on first use, so setting Purpose after that does not
    /// change the cached protector.
    /// </summary>
    private IDataProtector GetProtector() => _dataProtector ?? (_dataProtector = _provider.CreateProtector(Purpose));
    public IDataProtector DataProtector => GetProtector();
    public string Protect(string input) => GetProtector().Protect(input);
    public string UnProtect(string input) => GetProtector().Unprotect(input);
}
