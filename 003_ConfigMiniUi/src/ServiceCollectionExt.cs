/*
 * Registers page and view-model types that a helper finds in this assembly. Each one is added as
 * transient, so every resolve builds a new instance.
 */
using System.Reflection;

using Microsoft.Extensions.DependencyInjection;

namespace ConfigMiniUi;

public static class ServiceCollectionExt
{
    public static IServiceCollection AddViewModelsAndPages(
        this IServiceCollection services)
    {
        foreach (var pageOrViewModel in Helpers.ViewModelPageMapHelper.GetPagesAndViewModels(Assembly.GetExecutingAssembly()))
        {
            services.AddTransient(pageOrViewModel);
        }

        return services;
    }

    /// <summary>
    /// Differs from AddViewModelsAndPages only in which helper list it registers.
    /// </summary>
    public static IServiceCollection AddPages(
        this IServiceCollection services)
    {
        foreach (var page in Helpers.ViewModelPageMapHelper.GetViewsPages(Assembly.GetExecutingAssembly()))
        {
            services.AddTransient(page);
        }

        return services;
    }
}
