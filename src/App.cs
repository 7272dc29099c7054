// The application's parts that the module class calls but did not hold: the start, the main frame's
// window procedure and thread bodies, the HTTP handler, the tray icon, the dialogs' constructors and
// templates, and the classes' message maps and runtime classes.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class BioSmartLibSDK
{
    internal const ushort IDD_ABOUTBOX = 100, IDD_SETTINGS = 129;
    internal const uint ID_SETTINGS = 32771, ID_APP_ABOUT = 0xE140, WM_TRAYICON = WM_USER + 1, WM_LBUTTONDBLCLK = 0x203;

    /// <summary>
    /// The dialog templates: each control's id, window class and text; a combo's text lists its items,
    /// split by '|'.
    /// </summary>
    internal static readonly Dictionary<ushort, (int id, string cls, string text)[]> DialogTemplates = new Dictionary<ushort, (int id, string cls, string text)[]>
    {
        [IDD_ABOUTBOX] = new[] { (1, "BUTTON", "OK") },
        [IDD_SETTINGS] = new[] { (1000, "EDIT", ""), (1001, "COMBOBOX", "866|1251"), (1002, "BUTTON", ""), (1004, "EDIT", ""), (1, "BUTTON", "OK"), (2, "BUTTON", "Cancel") },
    };

    // The app object: CWinApp (+28 the main window), then +200 encoding code, +204 text 1000,
    // +208 text 1004, +212 check 1002, +216 second index.
    internal static unsafe CDorraRioApp* theApp;

    private static readonly int[] l_records = new int[8];

    /// <summary>
    /// A class's one static record, made on first use.
    /// </summary>
    private static unsafe void* l_record(int index, uint size)
    {
        lock (l_records)
        {
            if (l_records[index] == 0)
                l_records[index] = (int)@new(size);
            return (void*)l_records[index];
        }
    }

    internal static unsafe AFX_MSGMAP* cfr() { return (AFX_MSGMAP*)l_record(0, 8); }
    internal static unsafe AFX_MSGMAP* cij() { return (AFX_MSGMAP*)l_record(1, 8); }
    internal static unsafe AFX_MSGMAP* cje() { return (AFX_MSGMAP*)l_record(2, 8); }
    internal static unsafe AFX_MSGMAP* cjt() { return (AFX_MSGMAP*)l_record(3, 8); }
    internal static unsafe AFX_MSGMAP* cki() { return (AFX_MSGMAP*)l_record(4, 8); }
    internal static unsafe CRuntimeClass* cza() { return (CRuntimeClass*)l_record(5, 24); }
    internal static unsafe CRuntimeClass* cyo() { return (CRuntimeClass*)l_record(6, 24); }
    internal static unsafe CRuntimeClass* czo() { return (CRuntimeClass*)l_record(7, 24); }

    internal static unsafe HttpServer* HttpServerInit(HttpServer* a)
    {
        mg_mgr_init((mg_mgr*)((nint)a + 48));
        *((byte*)a + 120) = 0;
        cfl(a, 0);
        *(int*)((nint)a + 228) = 15;
        *(long*)((nint)a + 232) = 0;
        return a;
    }

    internal static unsafe void bxc(HttpServer* a)
    {
        axm((std.ct*)((nint)a + 208));
    }

    /// <summary>
    /// The request handler: the client named by the query variable clientId is admitted or refused,
    /// and an admitted one gets the last barcode as text.
    /// </summary>
    internal static unsafe void bxe(int a, mg_connection* nc, mg_http_message* hm)
    {
        sbyte* l_buf = stackalloc sbyte[128];
        mg_http_get_var((mg_str*)((nint)hm + 16), StringLiteral("clientId"), l_buf, 128);
        std.ct* l_id = StringInit((std.ct*)@new(24), l_buf, bcq(l_buf));
        sbyte* l_headers = StringLiteral("Content-Type: text/plain\r\n");
        if (!HttpServerAcceptClient((HttpServer*)a, l_id))
            mg_http_reply(nc, 409, l_headers, StringLiteral("busy"), null);
        else
            mg_http_reply(nc, 200, l_headers, StringLiteral("%s"), afl != null ? bbp((std.ea*)afl) : null);
        StringDeletingDestructor(l_id, 1);
    }

    internal static unsafe void bxj(int a, std.ct* clientId, std.ct* barcode)
    {
        if (HttpServerAcceptClient((HttpServer*)a, clientId))
            SetBarcode(barcode);
    }

    internal static unsafe void bkd(BioSmartPicture* a)
    {
        free((void*)*(int*)((nint)a + 4));
    }

    internal static unsafe TrayIcon* TrayIconInit(TrayIcon* a, int hWndOwner)
    {
        *(int*)a = hWndOwner;
        Shell_NotifyIcon(0, hWndOwner);
        return a;
    }

    internal static unsafe void cpj(TrayIcon* a)
    {
        Shell_NotifyIcon(2, *(int*)a);
    }

    /// <summary>
    /// The tray icon's notification: a left double-click asks the owner for the Settings dialog.
    /// </summary>
    internal static unsafe void cpk(int a, uint wParam, int lParam)
    {
        if (lParam == WM_LBUTTONDBLCLK)
            PostMessage((HWND__*)*(int*)a, WM_COMMAND, ID_SETTINGS, 0);
    }

    /// <summary>
    /// The server thread: listens on the captured URL, then serves until the stop byte is set.
    /// </summary>
    internal static unsafe void cfy(i.__l19.kg* a)
    {
        HttpServer* l_server = (HttpServer*)*(int*)(*(int*)a + 436);
        sbyte* l_url = (sbyte*)*(int*)((nint)a + 4);
        if (mg_http_listen((mg_mgr*)((nint)l_server + 48), l_url, &HttpEventHandler, l_server) == null)
        {
            Console.Error.WriteLine("cannot listen on " + new string(l_url));
            return;
        }
        HttpServerRun(l_server);
    }

    /// <summary>
    /// The barcode thread: each barcode read becomes a string handed to the frame.
    /// </summary>
    internal static unsafe void cga(i.__l2.kh* a)
    {
        sbyte* l_buf = stackalloc sbyte[4096];
        int l_length;
        while ((l_length = BarcodeReaderRead(l_buf, 4096)) >= 0)
        {
            std.ct* l = StringInit((std.ct*)@new(24), l_buf, (uint)l_length);
            cgg((CMainFrame*)*(int*)a, l);
            StringDeletingDestructor(l, 1);
        }
    }

    private static unsafe nint* l_vtable(ref nint slot, nint doDataExchange, nint onOK)
    {
        if (slot == 0)
        {
            nint* l = (nint*)@new(16);
            l[0] = doDataExchange;
            l[1] = onOK;
            slot = (nint)l;
        }
        return (nint*)slot;
    }

    private static nint l_settingsVtable, l_aboutVtable;

    internal static unsafe CSettingsDlg* CSettingsDlgInit(CSettingsDlg* a, CWnd* pParent)
    {
        CDialogExInit((CDialogEx*)a, IDD_SETTINGS, pParent);
        *(int*)a = (int)l_vtable(ref l_settingsVtable, (nint)(delegate*<CSettingsDlg*, CDataExchange*, void>)&cjc, (nint)(delegate*<CSettingsDlg*, void>)&cjh);
        return a;
    }

    internal static unsafe CAboutDlg* CAboutDlgInit(CAboutDlg* a, CWnd* pParent)
    {
        CDialogExInit((CDialogEx*)a, IDD_ABOUTBOX, pParent);
        *(int*)a = (int)l_vtable(ref l_aboutVtable, (nint)(delegate*<CAboutDlg*, CDataExchange*, void>)&ckg, (nint)(delegate*<CDialog*, void>)&czm);
        return a;
    }

    /// <summary>
    /// The Settings command: the dialog shows the app's settings, and on OK the app keeps what it
    /// holds. The dialog borrows the app's texts; on OK, DDX_Text has replaced them.
    /// </summary>
    private static unsafe void l_onSettings(CMainFrame* a)
    {
        nint l_app = (nint)theApp;
        CSettingsDlg* l = CSettingsDlgInit((CSettingsDlg*)@new(484), (CWnd*)a);
        cjf(l, *(int*)(l_app + 200));
        *(int*)((nint)l + 464) = *(int*)(l_app + 204);
        *(int*)((nint)l + 480) = *(int*)(l_app + 208);
        *(int*)((nint)l + 476) = *(int*)(l_app + 212);
        *(int*)((nint)l + 472) = *(int*)(l_app + 216);
        if (DoModal((CDialog*)l) == 1)
        {
            *(int*)(l_app + 200) = cjg(l);
            *(int*)(l_app + 204) = *(int*)((nint)l + 464);
            *(int*)(l_app + 208) = *(int*)((nint)l + 480);
            *(int*)(l_app + 212) = *(int*)((nint)l + 476);
            *(int*)(l_app + 216) = *(int*)((nint)l + 472);
        }
        cja((CDialogEx*)l);
        delete(l, 484);
    }

    private static unsafe void l_onAbout(CMainFrame* a)
    {
        CAboutDlg* l = CAboutDlgInit((CAboutDlg*)@new(208), (CWnd*)a);
        DoModal((CDialog*)l);
        ckf(l);
        delete(l, 208);
    }

    /// <summary>
    /// The main frame's window procedure.
    /// </summary>
    private static unsafe int l_frameProc(CWnd* a, uint Msg, uint wParam, int lParam)
    {
        if (Msg == WM_SETFOCUS)
            cgd((CMainFrame*)a, null);
        else if (Msg == WM_TRAYICON)
            return cgf((CMainFrame*)a, wParam, lParam);
        else if (Msg == WM_COMMAND && wParam == ID_SETTINGS)
            l_onSettings((CMainFrame*)a);
        else if (Msg == WM_COMMAND && wParam == ID_APP_ABOUT)
            l_onAbout((CMainFrame*)a);
        return 0;
    }

    /// <summary>
    /// The start: the app, the main frame with its view, tray icon, scanner and HTTP server, the
    /// server and barcode threads, then the message loop until WM_QUIT (SIGINT or SIGTERM posts it).
    /// The first argument is the port, 8080 when none is given.
    /// </summary>
    internal static unsafe int Main(string[] args)
    {
        theApp = (CDorraRioApp*)@new(220);
        SetUnhandledExceptionFilter(&OnUnhandledException);
        // The frame's members start zeroed, as its constructor leaves them.
        CMainFrame* l_frame = (CMainFrame*)@new(452);
        *(int*)((nint)theApp + 28) = (int)l_frame;
        tagCREATESTRUCTA l_cs = default;
        if (cgc(l_frame, &l_cs) == 0)
            return -1;
        int l_hwnd = CreateWindowEx(l_cs.dwExStyle, l_cs.lpszClass, StringLiteral("BioSmart"), l_cs.style, 0, 0, (CWnd*)l_frame, &l_frameProc);
        CreateWindowEx(0, StringLiteral("AfxWnd"), null, 0x50000000, l_hwnd, 0xE900, (CWnd*)((nint)l_frame + 304), null);
        *(int*)((nint)l_frame + 432) = (int)TrayIconInit((TrayIcon*)@new(4), l_hwnd);
        cgj(l_frame);
        HttpServer* l_server = HttpServerInit((HttpServer*)@new(296));
        *(int*)((nint)l_frame + 436) = (int)l_server;
        sbyte* l_url = StringLiteral("http://127.0.0.1:" + (args.Length > 0 ? args[0] : "8080"));
        cgl((std.thread*)((nint)l_frame + 440), cfz((i.__l19.kg*)@new(8), l_frame, &l_url));
        std.thread* l_reader = (std.thread*)@new(8);
        cgm(l_reader, cgb((i.__l2.kh*)@new(4), l_frame));
        _Thrd_detach(l_reader);
        ShowWindow(l_hwnd, 5);
        cjr((CWnd*)l_frame);
        Action<PosixSignalContext> l_quit = c => { c.Cancel = true; PostQuitMessage(0); };
        using (PosixSignalRegistration.Create(PosixSignal.SIGINT, l_quit))
        using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, l_quit))
        {
            tagMSG l_msg;
            while (GetMessage(&l_msg) != 0)
            {
                if (cgk(l_frame, &l_msg) == 0)
                    DispatchMessage(&l_msg);
            }
        }
        *((byte*)l_server + 120) = 1;
        _Thrd_join((std.thread*)((nint)l_frame + 440));
        cfv(l_server, 1);
        cfw((TrayIcon*)*(int*)((nint)l_frame + 432), 1);
        return ckc(theApp);
    }
}
