/*
 * Declares Win32 and C runtime entry points (INI and registry reads, window classes and message
 * loops, Winsock sockets), then plain helpers that work through raw pointers. The device routines
 * share one piece of state: an int at byte offset 4 of a CDeviceClass. DeviceSetMode writes that
 * int and DeviceIsModeBitSet tests its lowest bit, while the other device routines return 0
 * without reading the device. atox parses hexadecimal text with strlen, and three accessors read
 * ints at fixed byte offsets of a CVotreClasse.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal class Module
{
    /// <summary>
    /// Win32 INI read: looks up a key (p1) in a section (p0) of the file p5, falls back to the
    /// default p2, and copies at most p4 chars into p3; it returns the number of chars copied.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint GetPrivateProfileStringA(sbyte* p0, sbyte* p1, sbyte* p2, sbyte* p3, uint p4, sbyte* p5);

    /// <summary>
    /// Writes the current directory into p1, a buffer of p0 chars. The return is the length
    /// written, or the size needed if the buffer is too small.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint GetCurrentDirectoryA(uint p0, sbyte* p1);

    /// <summary>
    /// Registry value read on a key already opened by RegOpenKeyExA; p5 is in/out, passing the
    /// buffer size in and getting the byte count back.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int RegQueryValueExA(HKEY__* p0, sbyte* p1, uint* p2, uint* p3, byte* p4, uint* p5);

    /// <summary>
    /// Opens subkey p1 under p0 with access mask p3 and stores the new handle through p4; it
    /// returns 0 on success.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int RegOpenKeyExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, HKEY__** p4);

    /// <summary>
    /// Length of a NUL-terminated string, excluding the terminator; atox uses it to find the last
    /// character.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    [DllImport("msvcrt", CallingConvention = CallingConvention.Cdecl)]
    public static extern unsafe uint strlen(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DefWindowProcA(HWND__* p0, uint p1, uint p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ExitProcess(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SendMessageA(HWND__* p0, uint p1, uint p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint RegisterWindowMessageA(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int atoi(sbyte* p0);

    /// <summary>
    /// Twelve parameters in Win32 order: extended style, class name, title, style, x, y, width,
    /// height, parent, menu, instance, creation data.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe HWND__ *CreateWindowExA(uint p0, sbyte* p1, sbyte* p2, uint p3, int p4, int p5, int p6, int p7, HWND__ *p8, HMENU__ *p9, HINSTANCE__ *p10, void* p11);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe ushort RegisterClassA(tagWNDCLASSA* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void *GetStockObject(int p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe HICON__ *LoadCursorA(HINSTANCE__ *p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe HICON__ *LoadIconA(HINSTANCE__ *p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int WaitMessage();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DispatchMessageA(tagMSG* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int TranslateMessage(tagMSG* p0);

    /// <summary>
    /// Blocks until a message arrives; it returns 0 on WM_QUIT and -1 on error, so a loop must not
    /// test only for nonzero.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int GetMessageA(tagMSG *p0, HWND__ *p1, uint p2, uint p3);

    /// <summary>
    /// Non-blocking form of GetMessageA; p4 selects whether the message is removed from the queue.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int PeekMessageA(tagMSG *p0, HWND__ *p1, uint p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe HWND__ *FindWindowA(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Returns a SOCKET handle as uint; use of it needs a prior successful WSAStartup.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint socket(int p0, int p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern ushort htons(ushort p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int WSACleanup();

    /// <summary>
    /// Must succeed before socket, connect, send or recv; WSACleanup undoes it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int WSAStartup(ushort p0, WSAData *p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int recv(uint p0, sbyte* p1, int p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int send(uint p0, sbyte* p1, int p2, int p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe int connect(uint p0, sockaddr *p1, int p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int closesocket(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* strchr(sbyte* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint _WinMainCRTStartup();

    /// <summary>
    /// Returns 0 without reading or writing the device.
    /// </summary>
    public static unsafe int DeviceOpen(CDeviceClass* device) {
        return 0;
    }

    /// <summary>
    /// Stores the mode as an int at byte offset 4 of the device, the field DeviceIsModeBitSet reads
    /// back.
    /// </summary>
    public static unsafe int DeviceSetMode(CDeviceClass* device, int OMode) {
        *(int*)((nint)device + 4) = OMode;
        return 0;
    }

    public static unsafe int DeviceClose(CDeviceClass* device) {
        return 0;
    }

    public static unsafe int DeviceGetInput(CDeviceClass* device, int InNumber) {
        return 0;
    }

    public static unsafe int DeviceGetInputState(CDeviceClass* device, int InNumber) {
        return 0;
    }

    public static unsafe int DeviceSetOutput(CDeviceClass* device, int OutNumber, int value) {
        return 0;
    }

    public static unsafe int DeviceSetOutputState(CDeviceClass* device, int OutNumber, int value) {
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static unsafe bool DeviceIsModeBitSet(CDeviceClass* device) {
        // Only bit 0 counts: after DeviceSetMode(d, 3) this is true, after DeviceSetMode(d, 2) it
        // is false.
        return (*(int*)((nint)device + 4) & 1) == 1;
    }

    public static unsafe int DeviceGetStatus(CDeviceClass* device) {
        return 0;
    }

    public static unsafe short DeviceGetShortStatus(CDeviceClass* device) {
        return 0;
    }

    /// <summary>
    /// Parses hex text by walking from the last character back to the first, giving each digit a
    /// weight 16 times that of the digit to its right. For example, "2A" gives A=10*1, then 2*16,
    /// so 42.
    /// </summary>
    public static unsafe int atox(sbyte* S) {
        int result = 0;
        int weight = 1;
        uint length = strlen(S);
        sbyte* beforeStart = S - 1;
        // For an empty string cursor equals beforeStart, so the loop never runs and 0 is returned.
        sbyte* cursor = S + length - 1;

        while (cursor != beforeStart) {
            sbyte ch = *cursor;
            // Spaces are skipped without raising the weight, so "1 F" parses like "1F" to 31.
            if (ch != ' ') {
                int digit;
                if (ch >= '0' && ch <= '9') {
                    digit = ch - '0';
                }
                else if (ch >= 'a' && ch <= 'f') {
                    digit = ch - 'a' + 10;
                }
                else if (ch >= 'A' && ch <= 'F') {
                    digit = ch - 'A' + 10;
                }
                else {
                    // Any non-hex, non-space character makes the whole result 0, for example "1G".
                    return 0;
                }

                result += digit * weight;
                // Unchecked int arithmetic wraps: "FFFFFFFF" gives -1. After eight digits the
                // weight reaches 2^32, which wraps to 0, so a ninth digit from the right adds
                // nothing.
                weight *= 16;
            }

            cursor--;
        }

        return result;
    }

    /// <summary>
    /// Has no body, so calling it releases nothing.
    /// </summary>
    public static void FiniApp() {
    }

    public static unsafe int GetPrimaryValue(CVotreClasse* instance) {
        // Reads the int stored at byte offset 296 of the instance.
        return *(int*)((nint)instance + 296);
    }

    public static unsafe short GetSecondaryValue(CVotreClasse* instance) {
        // Reads the int at byte offset 300 and keeps only its low 16 bits, so 0x12345 becomes
        // 0x2345.
        return (short)(*(int*)((nint)instance + 300));
    }

    public static unsafe int GetTertiaryValue(CVotreClasse* instance) {
        // Returns 0 without reading the instance.
        return 0;
    }
}
