using System.Runtime.InteropServices;

/// <summary>
/// A device as the Device functions of Module take it. Its mode is the int at byte offset 4, which
/// DeviceSetMode writes and DeviceIsModeBitSet reads.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct CDeviceClass
{
}
