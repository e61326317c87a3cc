/*
 * Builds a service provider from the blueprint runtime registrations and prints three things.
 * First, a correlation id taken from the first command-line argument, or generated from the
 * registered clock when there is none. Second, the common package's descriptor. Third, the status,
 * description and data entries of each registered health check.
 */
using Core.Blueprint.Common.Contracts;
using Core.Blueprint.Common.DependencyInjection;
using Core.Blueprint.Common.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Diagnostics.HealthChecks;

using ServiceProvider provider = new ServiceCollection().AddBlueprintRuntimeCore().BuildServiceProvider();
IBlueprintSystemClock clock = provider.GetRequiredService<IBlueprintSystemClock>();
// A missing argument is passed as null, which the tests show makes Create generate a "corr-" id
// from the clock instead.
Console.WriteLine($"correlation id: {BlueprintCorrelationId.Create(args.Length > 0 ? args[0] : null, clock).Value}");

BlueprintPackageDescriptor descriptor = new CommonPackageContract().Descriptor;
Console.WriteLine($"package: {descriptor.PackageId} ({descriptor.VersionPolicy}), dependencies: [{string.Join(", ", descriptor.DependencyPackageIds)}]");

foreach (IHealthCheck check in provider.GetServices<IHealthCheck>())
{
    // The registration is built by hand because each check is called directly, not through a
    // health check service.
    HealthCheckContext context = new() { Registration = new("blueprint-runtime", check, null, null) };
    HealthCheckResult result = await check.CheckHealthAsync(context);
    Console.WriteLine($"health: {result.Status}, {result.Description}");
    foreach ((string key, object value) in result.Data)
    {
        Console.WriteLine($"  {key} = {value}");
    }
}
