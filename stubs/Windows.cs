// Stand-in for Win32, MFC, ATL, COM and GDI+: the types the program uses and the members it calls,
// with a table of windows and one message queue in place of the Windows window manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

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

internal partial class BioSmartLibSDK
{
    // The stand-in's window manager. A HWND is a small index into this table; the window keeps the
    // address of its MFC object and the procedure that its messages are dispatched to.
    private unsafe class l_Window
    {
        internal int obj, parent, id, sel = -1, check;
        internal bool visible;
        internal string text = "";
        internal readonly List<string> items = new List<string>();
        internal delegate*<CWnd*, uint, uint, int, int> proc;
    }

    private static readonly Dictionary<int, l_Window> l_windows = new Dictionary<int, l_Window>();
    private static readonly Queue<tagMSG> l_queue = new Queue<tagMSG>();
    private static readonly HashSet<int> l_trayIcons = new HashSet<int>();
    private static int l_lastWindow, l_focus, l_activeDialog, l_quitCode;

    internal const uint WM_SETFOCUS = 7, WM_SETTEXT = 12, WM_GETTEXT = 13, WM_GETTEXTLENGTH = 14, WM_QUIT = 18,
        WM_COMMAND = 273, WM_USER = 1024, BM_GETCHECK = 240, BM_SETCHECK = 241, BM_CLICK = 245,
        CB_ADDSTRING = 323, CB_GETCURSEL = 327, CB_SETCURSEL = 334;

    /// <summary>
    /// Creates a window; when an MFC object is given, its handle is stored at +32 of that object.
    /// </summary>
    internal static unsafe int CreateWindowEx(uint dwExStyle, sbyte* lpszClass, sbyte* lpszName, int style, int parent, int id, CWnd* obj, delegate*<CWnd*, uint, uint, int, int> proc)
    {
        int l;
        lock (l_windows)
        {
            l = ++l_lastWindow;
            l_windows[l] = new l_Window { obj = (int)obj, parent = parent, id = id, proc = proc, text = lpszName == null ? "" : new string(lpszName) };
        }
        if (obj != null)
            *(int*)((nint)obj + 32) = l;
        return l;
    }

    /// <summary>
    /// Removes the window and its children.
    /// </summary>
    internal static void DestroyWindow(int hWnd)
    {
        lock (l_windows)
        {
            foreach (KeyValuePair<int, l_Window> l in new List<KeyValuePair<int, l_Window>>(l_windows))
                if (l.Key == hWnd || l.Value.parent == hWnd)
                    l_windows.Remove(l.Key);
        }
    }

    private static l_Window l_window(int hWnd)
    {
        lock (l_windows)
            return l_windows.TryGetValue(hWnd, out l_Window l) ? l : null;
    }

    internal static int ShowWindow(int hWnd, int nCmdShow)
    {
        l_Window l = l_window(hWnd);
        if (l == null)
            return 0;
        bool l_was = l.visible;
        l.visible = nCmdShow != 0;
        return l_was ? 1 : 0;
    }

    internal static unsafe int UpdateWindow(HWND__* hWnd)
    {
        return l_window((int)hWnd) != null ? 1 : 0;
    }

    internal static int SetFocus(int hWnd)
    {
        return Interlocked.Exchange(ref l_focus, hWnd);
    }

    internal static int GetFocus()
    {
        return l_focus;
    }

    /// <summary>
    /// CWnd::SetFocus.
    /// </summary>
    internal static unsafe void czi(CWnd* a)
    {
        SetFocus(*(int*)((nint)a + 32));
    }

    internal static unsafe HWND__* GetActiveWindow()
    {
        return (HWND__*)l_activeDialog;
    }

    internal static unsafe HWND__* GetDlgItem(HWND__* hDlg, int nIDDlgItem)
    {
        lock (l_windows)
        {
            foreach (KeyValuePair<int, l_Window> l in l_windows)
                if (l.Value.parent == (int)hDlg && l.Value.id == nIDDlgItem)
                    return (HWND__*)l.Key;
        }
        return null;
    }

    internal static unsafe HDC__* GetDC(int hWnd)
    {
        return (HDC__*)hWnd;
    }

    /// <summary>
    /// CDC::FromHandle: a temporary CDC holding the handle.
    /// </summary>
    internal static unsafe CDC* cyw(HDC__* hDC)
    {
        CDC* l = (CDC*)@new(4);
        *(int*)l = (int)hDC;
        return l;
    }

    internal static unsafe int PostMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        lock (l_queue)
        {
            l_queue.Enqueue(new tagMSG { hwnd = (int)hWnd, message = Msg, wParam = wParam, lParam = lParam });
            Monitor.PulseAll(l_queue);
        }
        return 1;
    }

    internal static unsafe void PostQuitMessage(int nExitCode)
    {
        PostMessage(null, WM_QUIT, (uint)nExitCode, 0);
    }

    /// <summary>
    /// Waits for the next message; 0 for WM_QUIT, whose code ExitInstance then returns.
    /// </summary>
    internal static unsafe int GetMessage(tagMSG* lpMsg)
    {
        lock (l_queue)
        {
            while (l_queue.Count == 0)
                Monitor.Wait(l_queue);
            *lpMsg = l_queue.Dequeue();
        }
        if (lpMsg->message != WM_QUIT)
            return 1;
        l_quitCode = (int)lpMsg->wParam;
        return 0;
    }

    internal static unsafe int DispatchMessage(tagMSG* lpMsg)
    {
        return SendMessageA((HWND__*)lpMsg->hwnd, lpMsg->message, lpMsg->wParam, lpMsg->lParam);
    }

    /// <summary>
    /// Controls answer their own messages; other windows get theirs from their procedure, and an
    /// unknown window answers 0.
    /// </summary>
    internal static unsafe int SendMessageA(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        l_Window l = l_window((int)hWnd);
        if (l == null)
            return 0;
        if (l.proc != null)
            return l.proc((CWnd*)l.obj, Msg, wParam, lParam);
        lock (l)
        {
            switch (Msg)
            {
                case WM_SETTEXT:
                    // One char a byte, so that WM_GETTEXT gives the same bytes back.
                    l.text = System.Text.Encoding.Latin1.GetString(MemoryMarshal.CreateReadOnlySpanFromNullTerminated((byte*)lParam));
                    return 1;
                case WM_GETTEXTLENGTH:
                    return l.text.Length;
                case WM_GETTEXT:
                    if (wParam == 0)
                        return 0;
                    int l_length = Math.Min(l.text.Length, (int)wParam - 1);
                    for (int l_i = 0; l_i < l_length; l_i++)
                        *(sbyte*)(lParam + l_i) = (sbyte)l.text[l_i];
                    *(sbyte*)(lParam + l_length) = 0;
                    return l_length;
                case CB_ADDSTRING:
                    l.items.Add(new string((sbyte*)lParam));
                    return l.items.Count - 1;
                case CB_GETCURSEL:
                    return l.sel;
                case CB_SETCURSEL:
                    l.sel = (int)wParam < l.items.Count ? (int)wParam : -1;
                    return l.sel;
                case BM_GETCHECK:
                    return l.check;
                case BM_SETCHECK:
                    l.check = (int)wParam;
                    return 0;
                case BM_CLICK:
                    // A pressed button tells its dialog through WM_COMMAND with its id.
                    PostMessage((HWND__*)l.parent, WM_COMMAND, (uint)l.id, (int)hWnd);
                    return 0;
            }
        }
        return 0;
    }

    internal static int Shell_NotifyIcon(uint dwMessage, int hWnd)
    {
        // NIM_ADD 0, NIM_DELETE 2.
        lock (l_trayIcons)
            return (dwMessage == 2 ? l_trayIcons.Remove(hWnd) : l_trayIcons.Add(hWnd)) ? 1 : 0;
    }

    internal static unsafe void SetUnhandledExceptionFilter(delegate*<_EXCEPTION_POINTERS*, int> lpTopLevelExceptionFilter)
    {
        AppDomain.CurrentDomain.UnhandledException += (s, e) => lpTopLevelExceptionFilter(null);
    }

    // MFC.

    /// <summary>
    /// CFrameWnd::PreCreateWindow: the default window class when none is given.
    /// </summary>
    internal static unsafe int czf(CFrameWnd* a, tagCREATESTRUCTA* cs)
    {
        if (cs->lpszClass == null)
            cs->lpszClass = StringLiteral("AfxFrameOrView");
        return 1;
    }

    /// <summary>
    /// CFrameWnd::PreTranslateMessage: no accelerators, nothing is translated.
    /// </summary>
    internal static unsafe int cze(CFrameWnd* a, tagMSG* pMsg)
    {
        return 0;
    }

    internal static unsafe sbyte* AfxRegisterWndClass(uint nClassStyle, void* hCursor, int hbrBackground, int hIcon)
    {
        return StringLiteral("Afx:" + nClassStyle.ToString("x"));
    }

    internal static void AfxOleTerm(int bJustRevoke)
    {
    }

    /// <summary>
    /// CWinApp::ExitInstance: the code that WM_QUIT carried.
    /// </summary>
    internal static unsafe int czw(CWinApp* a)
    {
        return l_quitCode;
    }

    /// <summary>
    /// CWinApp's destructor.
    /// </summary>
    internal static unsafe void czx(CWinApp* a)
    {
    }

    /// <summary>
    /// CWnd::DoDataExchange, which exchanges nothing.
    /// </summary>
    internal static unsafe void blf(CWnd* a, CDataExchange* pDX)
    {
    }

    // CDialog stand-in layout: +0 vptr (a table of DoDataExchange, OnOK), +32 HWND, +64 template id,
    // +68 parent CWnd*, +72 result, +76 ended flag.

    internal static unsafe CDialogEx* CDialogExInit(CDialogEx* a, uint nIDTemplate, CWnd* pParentWnd)
    {
        *(int*)((nint)a + 64) = (int)nIDTemplate;
        *(int*)((nint)a + 68) = (int)pParentWnd;
        return a;
    }

    /// <summary>
    /// CDialogEx's destructor: the window goes with the dialog object.
    /// </summary>
    internal static unsafe void cja(CDialogEx* a)
    {
        if (*(int*)((nint)a + 32) != 0)
            DestroyWindow(*(int*)((nint)a + 32));
        *(int*)((nint)a + 32) = 0;
    }

    /// <summary>
    /// CDialog::Create from a template: the dialog window and its controls, combo items included.
    /// </summary>
    internal static unsafe int cir(CDialog* a, ushort nIDTemplate, CWnd* pParentWnd)
    {
        if (!DialogTemplates.TryGetValue(nIDTemplate, out (int id, string cls, string text)[] l_controls))
            return 0;
        int l_parent = pParentWnd != null ? *(int*)((nint)pParentWnd + 32) : 0;
        int l_dlg = CreateWindowEx(0, null, null, 0, l_parent, nIDTemplate, (CWnd*)a, &l_dialogProc);
        foreach ((int id, string cls, string text) l in l_controls)
        {
            bool l_combo = l.cls == "COMBOBOX";
            int l_ctl = CreateWindowEx(0, StringLiteral(l.cls), l_combo ? null : StringLiteral(l.text), 0, l_dlg, l.id, null, null);
            if (l_combo)
                foreach (string l_item in l.text.Split('|'))
                    SendMessageA((HWND__*)l_ctl, CB_ADDSTRING, 0, (int)StringLiteral(l_item));
        }
        return 1;
    }

    /// <summary>
    /// MFC's dialog procedure: OK goes to the dialog's OnOK, Cancel ends it.
    /// </summary>
    private static unsafe int l_dialogProc(CWnd* a, uint Msg, uint wParam, int lParam)
    {
        if (Msg == WM_COMMAND && (wParam & 0xFFFF) == 1)
            ((delegate*<CDialog*, void>)((nint*)*(int*)a)[1])((CDialog*)a);
        else if (Msg == WM_COMMAND && (wParam & 0xFFFF) == 2)
            EndDialog((CDialog*)a, 2);
        return 0;
    }

    /// <summary>
    /// CWnd::UpdateData: the dialog's DoDataExchange, saving when bSaveAndValidate is nonzero.
    /// </summary>
    internal static unsafe int UpdateData(CDialog* a, int bSaveAndValidate)
    {
        CDataExchange* l_dx = (CDataExchange*)@new(8);
        *(int*)l_dx = bSaveAndValidate;
        *(int*)((nint)l_dx + 4) = (int)a;
        ((delegate*<CDialog*, CDataExchange*, void>)((nint*)*(int*)a)[0])(a, l_dx);
        delete(l_dx, 8);
        return 1;
    }

    internal static unsafe void EndDialog(CDialog* a, int nResult)
    {
        *(int*)((nint)a + 72) = nResult;
        *(int*)((nint)a + 76) = 1;
    }

    /// <summary>
    /// CDialog::OnOK.
    /// </summary>
    internal static unsafe void czm(CDialog* a)
    {
        if (UpdateData(a, 1) != 0)
            EndDialog(a, 1);
    }

    /// <summary>
    /// CDialog::DoModal: creates the dialog from its template, fills the controls, then dispatches
    /// messages until the dialog ends. WM_QUIT ends it too and is posted again for the outer loop.
    /// </summary>
    internal static unsafe int DoModal(CDialog* a)
    {
        if (cir(a, (uint)*(int*)((nint)a + 64), (CWnd*)*(int*)((nint)a + 68)) == 0)
            return -1;
        *(int*)((nint)a + 76) = 0;
        UpdateData(a, 0);
        int l_outer = Interlocked.Exchange(ref l_activeDialog, *(int*)((nint)a + 32));
        tagMSG l_msg;
        while (*(int*)((nint)a + 76) == 0)
        {
            if (GetMessage(&l_msg) == 0)
            {
                PostQuitMessage((int)l_msg.wParam);
                EndDialog(a, 2);
                break;
            }
            DispatchMessage(&l_msg);
        }
        l_activeDialog = l_outer;
        DestroyWindow(*(int*)((nint)a + 32));
        *(int*)((nint)a + 32) = 0;
        return *(int*)((nint)a + 72);
    }

    private static unsafe int l_dlgItem(CDataExchange* pDX, int nIDC)
    {
        return (int)GetDlgItem((HWND__*)*(int*)(*(int*)((nint)pDX + 4) + 32), nIDC);
    }

    /// <summary>
    /// DDX_Text for a CString, whose stand-in is a pointer to NUL-terminated text in the low heap
    /// (0 for empty).
    /// </summary>
    internal static unsafe void DDX_Text(CDataExchange* pDX, int nIDC, ATL.gu* value)
    {
        HWND__* l = (HWND__*)l_dlgItem(pDX, nIDC);
        if (*(int*)pDX == 0)
        {
            SendMessageA(l, WM_SETTEXT, 0, *(int*)value != 0 ? *(int*)value : (int)StringLiteral(""));
            return;
        }
        int l_length = SendMessageA(l, WM_GETTEXTLENGTH, 0, 0);
        sbyte* l_text = (sbyte*)malloc((uint)l_length + 1);
        SendMessageA(l, WM_GETTEXT, (uint)l_length + 1, (int)l_text);
        free((void*)*(int*)value);
        *(int*)value = (int)l_text;
    }

    /// <summary>
    /// DDX_Control: attaches the control's window to the CWnd object once.
    /// </summary>
    internal static unsafe void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl)
    {
        if (*(int*)((nint)rControl + 32) == 0)
            *(int*)((nint)rControl + 32) = l_dlgItem(pDX, nIDC);
    }

    internal static unsafe void DDX_Check(CDataExchange* pDX, int nIDC, int* value)
    {
        HWND__* l = (HWND__*)l_dlgItem(pDX, nIDC);
        if (*(int*)pDX != 0)
            *value = SendMessageA(l, BM_GETCHECK, 0, 0);
        else
            SendMessageA(l, BM_SETCHECK, (uint)*value, 0);
    }

    // ATL and COM.

    /// <summary>
    /// CComBSTR's operator!: true when no string is held.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bja(ATL.CComBSTR* a)
    {
        return *(int*)a == 0;
    }

    /// <summary>
    /// AtlThrow.
    /// </summary>
    internal static void biz(int hr)
    {
        throw new COMException("ATL", hr);
    }

    /// <summary>
    /// AtlAdd, checked: an overflow throws E_INVALIDARG.
    /// </summary>
    internal static uint cac(uint left, uint right)
    {
        if (left + right < left)
            biz(-2147024809);
        return left + right;
    }

    /// <summary>
    /// A BSTR: a 4-byte length in bytes, then the text and a terminator; the pointer is to the text.
    /// </summary>
    internal static unsafe char* SysAllocString(char* psz)
    {
        int l_length = 0;
        while (psz[l_length] != 0)
            l_length++;
        byte* l = (byte*)malloc((uint)(l_length * 2 + 6));
        if (l == null)
            return null;
        *(int*)l = l_length * 2;
        memmove(l + 4, psz, (nuint)(l_length * 2));
        return (char*)(l + 4);
    }

    internal static unsafe void SysFreeString(char* bstrString)
    {
        if (bstrString != null)
            free((byte*)bstrString - 4);
    }

    private static readonly Dictionary<nint, object> l_sections = new Dictionary<nint, object>();

    private static unsafe object l_section(_RTL_CRITICAL_SECTION* a)
    {
        lock (l_sections)
        {
            if (!l_sections.TryGetValue((nint)a, out object l))
                l_sections[(nint)a] = l = new object();
            return l;
        }
    }

    internal static unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        Monitor.Enter(l_section(lpCriticalSection));
    }

    internal static unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        Monitor.Exit(l_section(lpCriticalSection));
    }

    // CImage and GDI+. An image's stand-in (GpImage, and the HBITMAP of a CImage) is a low-heap
    // block: +0 width, +4 height, then 32-bit pixels, rows top down.

    private static unsafe ATL.CImage.CInitGDIPlus* l_initGDIPlus;

    /// <summary>
    /// CImage's one CInitGDIPlus.
    /// </summary>
    internal static unsafe ATL.CImage.CInitGDIPlus* bjm()
    {
        lock (l_sections)
        {
            if (l_initGDIPlus == null)
                l_initGDIPlus = (ATL.CImage.CInitGDIPlus*)@new(32);
            return l_initGDIPlus;
        }
    }

    /// <summary>
    /// CInitGDIPlus::Init: starts GDI+ once (token at +0).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool bvs(ATL.CImage.CInitGDIPlus* a)
    {
        *(int*)a = 1;
        return true;
    }

    /// <summary>
    /// CInitGDIPlus::ReleaseGDIPlus.
    /// </summary>
    internal static unsafe void bjq(ATL.CImage.CInitGDIPlus* a)
    {
        *(int*)a = 0;
    }

    /// <summary>
    /// CImage::UpdateBitmapInfo: size, depth and row pitch from the attached bitmap.
    /// </summary>
    internal static unsafe void bwd(ATL.CImage* a, ATL.CImage.DIBOrientation eOrientation)
    {
        int l = *(int*)((nint)a + 4);
        *(int*)((nint)a + 12) = *(int*)l;
        *(int*)((nint)a + 16) = *(int*)(l + 4);
        *(int*)((nint)a + 24) = 32;
        *(int*)((nint)a + 20) = ComputePitch(*(int*)l, 32);
        *(int*)((nint)a + 8) = l + 8;
    }

    internal static unsafe int DeleteObject(void* ho)
    {
        free(ho);
        return 1;
    }

    internal static unsafe void* GdipAlloc(uint size)
    {
        return malloc(size);
    }

    internal static unsafe void GdipFree(void* ptr)
    {
        free(ptr);
    }

    /// <summary>
    /// Image's destructor: the native image goes with it.
    /// </summary>
    internal static unsafe void bvh(Gdiplus.Image* a)
    {
        free((void*)*(int*)((nint)a + 4));
    }

    // The BMP encoder's class id, {557CF400-1A04-11D3-9A73-0000F81EF32E}.
    private static readonly byte[] l_bmpEncoder = new Guid("557CF400-1A04-11D3-9A73-0000F81EF32E").ToByteArray();

    internal static unsafe Gdiplus.Status GdipGetImageEncodersSize(uint* numEncoders, uint* size)
    {
        *numEncoders = 1;
        *size = (uint)sizeof(Gdiplus.ImageCodecInfo);
        return Gdiplus.Status.Ok;
    }

    /// <summary>
    /// One encoder, BMP; its class id is the first field.
    /// </summary>
    internal static unsafe Gdiplus.Status GdipGetImageEncoders(uint numEncoders, uint size, Gdiplus.ImageCodecInfo* encoders)
    {
        if (numEncoders < 1 || size < sizeof(Gdiplus.ImageCodecInfo))
            return Gdiplus.Status.InvalidParameter;
        Marshal.Copy(l_bmpEncoder, 0, (nint)encoders, 16);
        return Gdiplus.Status.Ok;
    }

    // An IStream's stand-in is a memory stream kept by its address.
    internal static readonly Dictionary<nint, MemoryStream> Streams = new Dictionary<nint, MemoryStream>();

    /// <summary>
    /// Writes the image as a 32-bit BMP to the stream.
    /// </summary>
    internal static unsafe Gdiplus.Status GdipSaveImageToStream(int image, IStream* stream, _GUID* clsidEncoder, Gdiplus.EncoderParameters* encoderParams)
    {
        fixed (byte* l_bmp = l_bmpEncoder)
            if (image == 0 || stream == null || !GuidEquals(clsidEncoder, (_GUID*)l_bmp))
                return Gdiplus.Status.InvalidParameter;
        int l_width = *(int*)image, l_height = *(int*)(image + 4), l_bytes = l_width * l_height * 4;
        MemoryStream l;
        lock (Streams)
            if (!Streams.TryGetValue((nint)stream, out l))
                Streams[(nint)stream] = l = new MemoryStream();
        BinaryWriter l_out = new BinaryWriter(l);
        l_out.Write((ushort)0x4D42);
        l_out.Write(54 + l_bytes);
        l_out.Write(0);
        l_out.Write(54);
        l_out.Write(40);
        l_out.Write(l_width);
        l_out.Write(-l_height);
        l_out.Write((ushort)1);
        l_out.Write((ushort)32);
        l_out.Write(0);
        l_out.Write(l_bytes);
        l_out.Write(new byte[16]);
        l_out.Write(new ReadOnlySpan<byte>((void*)(image + 8), l_bytes));
        l_out.Flush();
        return Gdiplus.Status.Ok;
    }
}
