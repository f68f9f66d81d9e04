// Replaces the protobuf-csharp-port runtime (written for this project): the registry type that the generated
// Sniper.RegisterAllExtensions(ExtensionRegistry) names. The game's messages declare no extensions.
namespace Google.ProtocolBuffers
{
    public sealed class ExtensionRegistry
    {
    }
}
