using System;
using System.Text;

/// <summary>
/// Does the part of the native program that called Module: opens a device, runs each argument
/// through atox, the mode bit and an instance's values, then closes the device and ends the app.
/// </summary>
internal static class Example
{
    private static unsafe void Main(string[] args) {
        CDeviceClass device = default;
        Module.DeviceOpen(&device);

        foreach (string text in args) {
            int value;
            fixed (byte* bytes = Encoding.ASCII.GetBytes(text + "\0")) {
                value = Module.atox((sbyte*)bytes);
            }

            Module.DeviceSetMode(&device, value);
            bool modeBit = Module.DeviceIsModeBitSet(&device);

            // The native program filled these fields; nothing in the project writes them.
            CVotreClasse instance = default;
            *(int*)((nint)(&instance) + 296) = value;
            *(int*)((nint)(&instance) + 300) = value;

            Console.WriteLine($"\"{text}\" -> {value}: mode bit {modeBit}, primary {Module.GetPrimaryValue(&instance)}, secondary {Module.GetSecondaryValue(&instance)}");
        }

        Module.DeviceClose(&device);
        Module.FiniApp();
    }
}
