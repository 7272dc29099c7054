/*
 * Runs the program's Main on a thread of its own for each test, each on its own port, then drives
 * it over HTTP and by posting window messages, reading its state straight from the app object's
 * memory at fixed offsets. Start resets theApp, feeds stdin and waits until the app and its frame
 * are up. Every later read of Frame depends on that wait. Dispose quits Main if it still runs and
 * joins it, so the next test starts with no program thread alive. The dialog helpers post to the
 * frame, wait for the modal window on Main's thread, and then press one of its buttons.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Xunit;
using static BioSmartLibSDK;

// One test at a time: the program has one message queue and one barcode.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The program as Main joins it, run on a thread of the test.
public unsafe class AppTests : IDisposable
{
    static int l_port = 18480;
    /// <summary>
    /// Each instance takes the next port from the shared counter, so the first test listens on
    /// 18481 and no two tests share one.
    /// </summary>
    readonly int port = Interlocked.Increment(ref l_port);
    readonly HttpClient http = new HttpClient();
    /// <summary>
    /// Stays int.MinValue until Main returns, so a test can tell "not finished" from any real exit
    /// code.
    /// </summary>
    int exitCode = int.MinValue;
    Thread main;

    void Start(string stdin = "")
    {
        Console.SetIn(new StringReader(stdin));
        // Cleared so the wait below sees this run's app object, not the one a previous test left
        // behind.
        theApp = null;
        main = new Thread(() => exitCode = Main(new[] { port.ToString() }));
        main.Start();
        // Tests post to the handle read at Frame + 32, so Start returns only once that value is
        // non-zero.
        Until(() => theApp != null && Frame != 0 && *(int*)(Frame + 32) != 0);
    }

    int Frame => *(int*)((nint)theApp + 28);

    static void Until(Func<bool> condition)
    {
        // Polls up to 500 times, 10 ms apart, which is about five seconds.
        for (int i = 0; i < 500 && !condition(); i++)
            Thread.Sleep(10);
        // Checks once more, so a condition still false after the polling fails the test here.
        Assert.True(condition());
    }

    (HttpStatusCode, string) Get(string query)
    {
        // A refused connection surfaces as AggregateException through .Result. The first 50
        // failures are retried 100 ms apart, and the 51st escapes because the filter no longer
        // matches.
        for (int i = 0; ; i++)
        {
            try
            {
                HttpResponseMessage r = http.GetAsync("http://127.0.0.1:" + port + "/" + query).Result;
                // The body's bytes one char each.
                return (r.StatusCode, Encoding.Latin1.GetString(r.Content.ReadAsByteArrayAsync().Result));
            }
            catch (AggregateException) when (i < 50)
            {
                Thread.Sleep(100);
            }
        }
    }

    public void Dispose()
    {
        if (main.IsAlive)
            PostQuitMessage(0);
        main.Join();
    }

    [Fact]
    public void BarcodeFromReaderReachesReply()
    {
        Start("A1\nШтрих-код №7 café\n");
        Until(() => afl != null && new string(bbp((std.ea*)afl)) == "Штрих-код №7 café");
        (HttpStatusCode l_status, string l_body) = Get("?clientId=a");
        Assert.Equal(HttpStatusCode.OK, l_status);
        // Latin1 turns each char back into its byte, so this checks the reply body is exactly the
        // UTF-8 bytes of the barcode line.
        Assert.Equal(Encoding.UTF8.GetBytes("Штрих-код №7 café"), Encoding.Latin1.GetBytes(l_body));
    }

    [Fact]
    public void OtherClientWaitsOutTheFirst()
    {
        Start();
        Assert.Equal(HttpStatusCode.OK, Get("?clientId=a").Item1);
        Assert.Equal((HttpStatusCode.Conflict, "busy"), Get("?clientId=b"));
        Assert.Equal(HttpStatusCode.OK, Get("").Item1);
        // After six seconds without a request from client a, client b is served and a is refused
        // with Conflict.
        Thread.Sleep(6000);
        Assert.Equal(HttpStatusCode.OK, Get("?clientId=b").Item1);
        Assert.Equal(HttpStatusCode.Conflict, Get("?clientId=a").Item1);
    }

    [Fact]
    public void FocusGoesToTheView()
    {
        Start();
        PostMessage((HWND__*)*(int*)(Frame + 32), WM_SETFOCUS, 0, 0);
        Until(() => GetFocus() == *(int*)(Frame + 304 + 32));
    }

    [Fact]
    public void QuitRunsExitInstance()
    {
        Start();
        // A served request first proves the server was listening, so the failure at the end shows
        // it was closed by quitting.
        Get("");
        PostQuitMessage(3);
        main.Join();
        Assert.Equal(3, exitCode);
        Assert.Throws<AggregateException>(() => http.GetAsync("http://127.0.0.1:" + port + "/").Result);
    }

    // The dialogs, as a user meets them: the user is this thread, the dialog runs modal on Main's.

    HWND__* OpenedDialog(uint message, uint wParam, int lParam)
    {
        // Posting returns at once while the dialog opens modally on Main's thread, so this waits
        // for it to become the active window.
        PostMessage((HWND__*)*(int*)(Frame + 32), message, wParam, lParam);
        Until(() => GetActiveWindow() != null);
        return GetActiveWindow();
    }

    static void Press(HWND__* dlg, int id)
    {
        // In Win32, id 1 is IDOK and id 2 is IDCANCEL. The wait ends once the dialog has closed.
        SendMessageA(GetDlgItem(dlg, id), BM_CLICK, 0, 0);
        Until(() => GetActiveWindow() == null);
    }

    static string Latin1(sbyte* p) => Encoding.Latin1.GetString(System.Runtime.InteropServices.MemoryMarshal.CreateReadOnlySpanFromNullTerminated((byte*)p));

    static string Text(HWND__* item)
    {
        sbyte* l = (sbyte*)@new(64);
        // A 64-byte buffer takes at most 63 chars plus the terminator.
        SendMessageA(item, WM_GETTEXT, 64, (int)l);
        return Latin1(l);
    }

    HWND__* OpenSettings() => OpenedDialog(WM_TRAYICON, 0, (int)WM_LBUTTONDBLCLK);

    [Fact]
    public void SettingsKeepsWhatOkConfirms()
    {
        Start();
        HWND__* dlg = OpenSettings();
        Assert.Equal(1, SendMessageA(GetDlgItem(dlg, 1001), CB_GETCURSEL, 0, 0));
        SendMessageA(GetDlgItem(dlg, 1001), CB_SETCURSEL, 0, 0);
        SendMessageA(GetDlgItem(dlg, 1000), WM_SETTEXT, 0, (int)StringLiteral("COM3 é"));
        SendMessageA(GetDlgItem(dlg, 1002), BM_SETCHECK, 1, 0);
        Press(dlg, 1);
        nint app = (nint)theApp;
        Until(() => *(int*)(app + 200) == 866);
        Assert.Equal("COM3 é", Latin1((sbyte*)*(int*)(app + 204)));
        Assert.Equal(1, *(int*)(app + 212));

        dlg = OpenSettings();
        Assert.Equal(0, SendMessageA(GetDlgItem(dlg, 1001), CB_GETCURSEL, 0, 0));
        Assert.Equal("COM3 é", Text(GetDlgItem(dlg, 1000)));
        Assert.Equal(1, SendMessageA(GetDlgItem(dlg, 1002), BM_GETCHECK, 0, 0));
        SendMessageA(GetDlgItem(dlg, 1001), CB_SETCURSEL, 1, 0);
        SendMessageA(GetDlgItem(dlg, 1000), WM_SETTEXT, 0, (int)StringLiteral("COM9"));
        // Cancel must leave the values that the earlier OK saved.
        Press(dlg, 2);
        Assert.Equal(866, *(int*)(app + 200));
        Assert.Equal("COM3 é", Latin1((sbyte*)*(int*)(app + 204)));
    }

    [Fact]
    public void SavedCodeOtherThan866ComesBackAs1251()
    {
        Start();
        *(int*)((nint)theApp + 200) = 1252;
        // Pressing OK without changing anything turns the planted 1252 into 1251.
        Press(OpenSettings(), 1);
        Until(() => *(int*)((nint)theApp + 200) == 1251);
    }

    [Fact]
    public void AboutOpensAndCloses()
    {
        Start();
        HWND__* dlg = OpenedDialog(WM_COMMAND, ID_APP_ABOUT, 0);
        Assert.True(GetDlgItem(dlg, 1) != null);
        Press(dlg, 1);
        // The server still answers after the modal dialog has closed.
        Assert.Equal(HttpStatusCode.OK, Get("").Item1);
    }
}
