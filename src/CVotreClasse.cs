using System.Runtime.InteropServices;

/// <summary>
/// An instance whose values Module reads as ints at byte offsets 296 (primary) and 300
/// (secondary).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 304)]
internal struct CVotreClasse
{
}
