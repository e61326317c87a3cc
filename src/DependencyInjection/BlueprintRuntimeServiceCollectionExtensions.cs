/*
 * Registers the runtime's default clock and its health check as singletons, and returns the same
 * collection so further registrations can chain.
 */
using Microsoft.Extensions.Diagnostics.HealthChecks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using System.Diagnostics.CodeAnalysis;
using Core.Blueprint.Common.Runtime;
using Core.Blueprint.Common.Runtime.Health;

namespace Core.Blueprint.Common.DependencyInjection;

public static class BlueprintRuntimeServiceCollectionExtensions
{
    public static IServiceCollection AddBlueprintRuntimeCore(this IServiceCollection services)
    {
        // TryAddSingleton keeps any clock registered earlier, so a substitute clock added before
        // this call wins.
        services.TryAddSingleton<IBlueprintSystemClock, BlueprintSystemClock>();
        // TryAddEnumerable skips only an identical pairing, so repeated calls add one copy while
        // other health checks remain.
        services.TryAddEnumerable(ServiceDescriptor.Singleton<IHealthCheck, BlueprintRuntimeHealthCheck>());
        return services;
    }
}
