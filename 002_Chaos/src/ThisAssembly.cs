[System.CodeDom.Compiler.GeneratedCodeAttribute("Nerdbank.GitVersioning.Tasks", "3.6.133.12845")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
internal static class ThisAssembly
{
    internal const string AssemblyConfiguration = "Debug";
    internal const string AssemblyFileVersion = "0.0";
    internal const string AssemblyInformationalVersion = "0.0.0";
    internal const string AssemblyName = "Chaos.Client.Networking";
    internal const string AssemblyTitle = "Chaos.Client.Networking";
    internal const string AssemblyVersion = "0.0.0.0";
    internal const bool IsPrerelease = false;
    internal const bool IsPublicRelease = false;
    internal const string RootNamespace = "Chaos.Client.Networking";
}
