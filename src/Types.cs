// The program's own native types, the C++ standard library's (MSVC, 32-bit) and TinyXML's: sizes only,
// their fields are reached at fixed offsets.
using System.Runtime.InteropServices;

/// <summary>
/// HttpServerInit sets up the mg_mgr at +48, clears the stop byte at +120 and sets +228 to 15. The
/// server thread serves until Main sets that stop byte to 1, and only then does Main join the
/// thread.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 296)] internal struct HttpServer { }
/// <summary>
/// The owner window's handle is at +0. Shell_NotifyIcon is called with 0 when the icon is made and
/// with 2 when it is removed.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct TrayIcon { }
[StructLayout(LayoutKind.Sequential, Size = 364)] internal struct CTwain { }
/// <summary>
/// bkd frees the block whose pointer is at +4, using free.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct BioSmartPicture { }
[StructLayout(LayoutKind.Sequential, Size = 28)] internal struct BioSmartException { }
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct SslCertUpdater { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct DbRecord { }
/// <summary>
/// Main's frame is a zeroed block. It holds the view window at +304, the TrayIcon pointer at +432,
/// the HttpServer pointer at +436 and the server's std::thread at +440.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 452)] internal struct CMainFrame { }
/// <summary>
/// +0 points at a shared two-slot table holding DoDataExchange and OnOK. l_onSettings copies the
/// app's +204, +208, +212 and +216 into +464, +480, +476 and +472, and copies them back only when
/// DoModal returns 1.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 484)] internal struct CSettingsDlg { }
/// <summary>
/// Like CSettingsDlg, +0 points at its own two-slot table. It is created and deleted with this
/// size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 208)] internal struct CAboutDlg { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct CScannerCommands { }
// CWinApp, then the settings: +200 encoding code, +204 text 1000, +208 text 1004, +212 check, +216 second index.
[StructLayout(LayoutKind.Sequential, Size = 220)] internal struct CDorraRioApp { }

[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct TiXmlBase { }
/// <summary>
/// The fields are the vptr, the cursor at +4, user data at +12, parent at +16, and type at +20 (0
/// document to 5 declaration; the TiXmlNodeClone switch goes by it). Then come the first and last
/// child at +24 and +28, the value at +32, and the previous and next sibling at +36 and +40.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 44)] internal struct TiXmlNode { }
/// <summary>
/// The attribute set's sentinel is at +44, so its prev and next fields land at +72 and +76.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 80)] internal struct TiXmlElement { }
[StructLayout(LayoutKind.Sequential, Size = 44)] internal struct TiXmlComment { }
[StructLayout(LayoutKind.Sequential, Size = 44)] internal struct TiXmlUnknown { }
/// <summary>
/// This is a node plus 4 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)] internal struct TiXmlText { }
/// <summary>
/// After the node come three strings, at +44, +48 and +52.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct TiXmlDeclaration { }
/// <summary>
/// After the node: +44 is a byte and +48 an int, +52 is a string, +56 is the tab size (4 at start),
/// then ints at +60 and +64, and a byte at +68.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 72)] internal struct TiXmlDocument { }
/// <summary>
/// The name string is at +20 and the value string at +24. Within the set's ring, +28 is the
/// previous attribute and +32 the next.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct TiXmlAttribute { }
/// <summary>
/// This is the sentinel attribute itself, so cnz reads +28 as the last attribute in the ring.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)] internal struct TiXmlAttributeSet { }
/// <summary>
/// This holds only the Rep's address. Every new string shares the one empty Rep until text is
/// given.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct TiXmlString
{
    /// <summary>
    /// The Rep holds the size at +0, the capacity at +4 and the text at +8, with a NUL after size
    /// bytes. For example, cap 5 allocates (12+5+3)/4*4 = 20 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct Rep { }
}
/// <summary>
/// The cursor is two ints, which cmn copies one by one from +4 and +8.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct TiXmlCursor { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct TiXmlParsingData { }
internal enum TiXmlEncoding { TIXML_ENCODING_UNKNOWN, TIXML_ENCODING_UTF8, TIXML_ENCODING_LEGACY }

namespace std
{
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ct { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct ea { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct cv { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct dz { }
    /// <summary>
    /// The handle int is at +0. Both join and detach zero all 8 bytes afterwards.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct thread { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct je { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct iz { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct ji { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct jh { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Container_base12 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct _Container_proxy { }
    [StructLayout(LayoutKind.Sequential, Size = 132)] internal struct iy { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct dq { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] internal struct dw { }
    [StructLayout(LayoutKind.Sequential, Size = 48)] internal struct mutex { }
    /// <summary>
    /// bwl sets all 48 bytes to zero.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 48)] internal struct _Mutex_base { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct jo { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jy { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ka { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kb { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kc { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kd { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct jc { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kk { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct kl { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct kq { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kr { }
    [StructLayout(LayoutKind.Sequential, Size = 52)] internal struct jm { }
    [StructLayout(LayoutKind.Sequential, Size = 52)] internal struct jn { }
    [StructLayout(LayoutKind.Sequential, Size = 52)] internal struct jw { }
    [StructLayout(LayoutKind.Sequential, Size = 52)] internal struct jx { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct jj { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct jk { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct jl { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ki { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct kj { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct km { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ko { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct cr { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Exact_args_t { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct _Zero_then_variadic_args_t { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct jf { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct jg { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct jp { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct jq { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct jr { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct js { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct jt { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct ju { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct jv { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct kn { }
    [StructLayout(LayoutKind.Sequential, Size = 1)] internal struct kp { }
}

namespace g.__l11 { [StructLayout(LayoutKind.Sequential, Size = 52)] internal struct ja { } }
namespace g.__l2 { [StructLayout(LayoutKind.Sequential, Size = 52)] internal struct jb { } }
namespace i.__l19 { [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct kg { } }
namespace i.__l2 { [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct kh { } }
namespace msclr.interop.details { [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct jd { } }
