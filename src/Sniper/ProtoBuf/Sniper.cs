/*
 * Static holder for the Sniper protobuf types: Descriptor is null, and RegisterAllExtensions adds
 * nothing to the registry.
 */
namespace Sniper.ProtoBuf {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static class Sniper {
    #region Static variables
    internal static readonly object Descriptor = null;
    #endregion
    #region Extensions
    public static void RegisterAllExtensions(global::Google.ProtocolBuffers.ExtensionRegistry registry) {
    }
    #endregion
  }
}
