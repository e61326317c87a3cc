/*
 * Exposes the current UTC time behind an interface, so other clocks can stand in.
 */
using System.Diagnostics.CodeAnalysis;

namespace Core.Blueprint.Common.Runtime;

public interface IBlueprintSystemClock
{
    DateTimeOffset UtcNow { get; }
}

public sealed class BlueprintSystemClock : IBlueprintSystemClock
{
    public DateTimeOffset UtcNow => DateTimeOffset.UtcNow;
}
