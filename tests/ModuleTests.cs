/*
 * Tests Module's native-style routines by handing them pointers to default structs or
 * NUL-terminated bytes: atox's hex parsing, the device's mode bit, and the two values read from an
 * instance's raw offsets.
 */
using System.Text;
using Xunit;

public class ModuleTests
{
    /// <summary>
    /// Parses the text with atox, handed over as a NUL-terminated byte string as native callers did.
    /// </summary>
    private static unsafe int ParseHex(string text) {
        fixed (byte* bytes = Encoding.ASCII.GetBytes(text + "\0")) {
            return Module.atox((sbyte*)bytes);
        }
    }

    [Fact]
    public unsafe void DeviceIsModeBitSetTestsBitZeroOfTheModeSet() {
        CDeviceClass device = default;
        Module.DeviceSetMode(&device, 3);
        Assert.True(Module.DeviceIsModeBitSet(&device));
        Module.DeviceSetMode(&device, 2);
        Assert.False(Module.DeviceIsModeBitSet(&device));
    }

    [Fact]
    public unsafe void GetValuesReadTheIntsAtOffsets296And300() {
        CVotreClasse instance = default;
        *(int*)((nint)(&instance) + 296) = 0x12345;
        *(int*)((nint)(&instance) + 300) = 0x12345;
        Assert.Equal(0x12345, Module.GetPrimaryValue(&instance));
        // The secondary value keeps only the low 16 bits, sign-extended: 0x12345 gives 0x2345, and
        // 0x18000 gives 0x8000, read as -32768.
        Assert.Equal(0x2345, Module.GetSecondaryValue(&instance));
        *(int*)((nint)(&instance) + 300) = 0x18000;
        Assert.Equal(-32768, Module.GetSecondaryValue(&instance));
    }

    [Fact]
    public void AtoxParsesHexadecimalTextAndGivesZeroForAnyOtherCharacter() {
        Assert.Equal(26, ParseHex("1A"));
        Assert.Equal(26, ParseHex("1a"));
        // The space is expected to be skipped, still giving 0x1A.
        Assert.Equal(26, ParseHex("1 A"));
        Assert.Equal(0, ParseHex(""));
        // Here the x of a 0x prefix, like a minus sign, makes the result zero.
        Assert.Equal(0, ParseHex("0x1A"));
        Assert.Equal(0, ParseHex("-1"));
    }
}
