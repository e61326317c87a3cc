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
        // Millisecond precision means two requests in the same millisecond get the same generated
        // identifier.
        return new BlueprintCorrelationId($"corr-{clock.UtcNow:yyyyMMddHHmmssfff}");
    }
}
