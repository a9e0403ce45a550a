// Stand-in for the Windows SDK types in the signatures of Module's native declarations (registry,
// windows, messages and sockets). The Windows API can't be had here and nothing here calls those
// declarations, so each type is an empty struct: no member of them is used.

internal struct HKEY__
{
}

internal struct HWND__
{
}

internal struct HMENU__
{
}

internal struct HINSTANCE__
{
}

internal struct HICON__
{
}

internal struct tagWNDCLASSA
{
}

internal struct tagMSG
{
}

internal struct WSAData
{
}

internal struct sockaddr
{
}
