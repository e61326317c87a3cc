/*
 * Describes a package by its identifier, its version policy and the identifiers of the packages it
 * depends on; the common package declares a minor-version policy and no dependencies.
 */
using System.Diagnostics.CodeAnalysis;

namespace Core.Blueprint.Common.Contracts;

public sealed record BlueprintPackageDescriptor(
    string PackageId,
    PackageVersionPolicy VersionPolicy,
    IReadOnlyList<string> DependencyPackageIds);

public enum PackageVersionPolicy
{
    Patch,
    Minor,
    Major
}

public interface IBlueprintPackageContract
{
    BlueprintPackageDescriptor Descriptor { get; }
}

public sealed class CommonPackageContract : IBlueprintPackageContract
{
    public BlueprintPackageDescriptor Descriptor { get; } = new(
        "Core.Blueprint.Common",
        PackageVersionPolicy.Minor,
        Array.Empty<string>());
}
