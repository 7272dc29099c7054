// Stand-in for Win32, MFC, ATL, COM and GDI+: the types the program uses and the members it calls,
// with a table of windows and one message queue in place of the Windows window manager.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct CWnd { }
[StructLayout(LayoutKind.Sequential, Size = 128)] internal struct CComboBox { }
[StructLayout(LayoutKind.Sequential, Size = 304)] internal struct CFrameWnd { }
[StructLayout(LayoutKind.Sequential, Size = 208)] internal struct CDialog { }
[StructLayout(LayoutKind.Sequential, Size = 208)] internal struct CDialogEx { }
[StructLayout(LayoutKind.Sequential, Size = 200)] internal struct CWinApp { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CDataExchange { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CRect { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CDC { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CRuntimeClass { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct AFX_MSGMAP { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct HWND__ { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct HDC__ { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct HBITMAP__ { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct _GUID { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _RTL_CRITICAL_SECTION { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _EXCEPTION_POINTERS { }
[StructLayout(LayoutKind.Sequential, Size = 1)] internal struct IStream { }
[StructLayout(LayoutKind.Sequential, Size = 32)] internal struct _iobuf { }
internal enum tagCLSCTX { CLSCTX_INPROC_SERVER = 1, CLSCTX_INPROC_HANDLER = 2, CLSCTX_LOCAL_SERVER = 4 }

internal struct tagMSG
{
    public int hwnd;
    public uint message;
    public uint wParam;
    public int lParam;
    public uint time;
    public int ptx, pty;
}

internal unsafe struct tagCREATESTRUCTA
{
    public void* lpCreateParams;
    public void* hInstance;
    public void* hMenu;
    public int hwndParent;
    public int cy, cx, y, x;
    public int style;
    public sbyte* lpszName;
    public sbyte* lpszClass;
    public uint dwExStyle;
}

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CComBSTR { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gu { }
    [StructLayout(LayoutKind.Sequential, Size = 48)]
    internal struct CImage
    {
        [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct CInitGDIPlus { }
        internal enum DIBOrientation { DIBOR_DEFAULT, DIBOR_TOPDOWN, DIBOR_BOTTOMUP }
    }
}

namespace ATL._ATL_SAFE_ALLOCA_IMPL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    internal struct gz
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CAtlSafeAllocBufferNode { }
    }
}

namespace Gdiplus
{
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct Image { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct Bitmap { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct GpImage { }
    [StructLayout(LayoutKind.Sequential, Size = 76)] internal struct ImageCodecInfo { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct EncoderParameters { }
    internal enum Status { Ok, GenericError, InvalidParameter, OutOfMemory }
}
