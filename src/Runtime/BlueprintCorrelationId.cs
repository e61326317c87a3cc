using System.Diagnostics.CodeAnalysis;

namespace Core.Blueprint.Common.Runtime;

public readonly record struct BlueprintCorrelationId(string Value)
{
    public static BlueprintCorrelationId Create(string? incomingValue, IBlueprintSystemClock clock)
    {
        if (!string.IsNullOrWhiteSpace(incomingValue))
        {
            // A non-blank incoming value is kept but trimmed, so " abc " and "abc" give the same
            // identifier.
            return new BlueprintCorrelationId(incomingValue.Trim());
        }
        // The random suffix keeps two requests in the same millisecond from sharing a generated
        // identifier.
        return new BlueprintCorrelationId($"corr-{clock.UtcNow:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}");
    }
}
