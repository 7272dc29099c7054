/*
 * Gives raw-pointer access to objects laid out at fixed byte offsets, with pointers stored as
 * 32-bit integers. It covers a framed window application, its settings dialog, and a tree of
 * XML-like nodes and attributes. Getters and setters read or write single fields, constructors
 * fill fields in place and return the same pointer for chaining, and destructors run cleanup
 * before an optional sized free. Clone routines share one order: allocate, construct inside a
 * try/finally that frees the block if construction throws, return null if allocation gave null,
 * then copy the remaining state. Attribute lookups walk a circular list whose set object is its
 * own end marker.
 */
using System.Runtime.InteropServices;

internal partial class BioSmartLibSDK
{
    /// <summary>
    /// Passes the int pointer through bdz, builds the first part of a through cfe, then builds the
    /// part at offset 4 from the forwarded reference; a is returned so calls can be chained.
    /// </summary>
    internal static unsafe std.ka* cfa(std.ka* a, std._Exact_args_t __unnamed000, std.jc* _This_arg, int* b)
    {
        int* c = bdz(b);
        cfe((std.kc*)a, default(std._Exact_args_t), c);
        cfb((std.kb*)((nint)a + 4), ForwardBoolRef(_This_arg));
        return a;
    }

    internal static unsafe IStream**** cfd(IStream**** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.jg* dbw(std.jh* a)
    {
        return (std.jg*)a;
    }

    /// <summary>
    /// FunctionBaseInit runs before cfh, so the base part is set up before the stored int is
    /// written over the first four bytes.
    /// </summary>
    internal static unsafe std.kc* cfe(std.kc* a, std._Exact_args_t __unnamed000, int* _This_arg)
    {
        FunctionBaseInit((std.cr*)a, default(std._Exact_args_t));
        cfh((std.kd*)a, bdz(_This_arg));
        return a;
    }

    internal static unsafe IStream**** cff(IStream**** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the int that bdz yields into the first four bytes of a, so later changes to the
    /// source do not affect a.
    /// </summary>
    internal static unsafe std.kd* cfh(std.kd* a, int* _Arg)
    {
        int* b = bdz(_Arg);
        *(int*)a = *b;
        return a;
    }

    /// <summary>
    /// Stores the four edges as consecutive ints in the order l, t, r, b at offsets 0, 4, 8 and 12.
    /// No width or height is computed or checked.
    /// </summary>
    internal static unsafe CRect* cfj(CRect* a, int l, int t, int r, int b)
    {
        *(int*)a = l;
        *(int*)((nint)a + 4) = t;
        *(int*)((nint)a + 8) = r;
        *(int*)((nint)a + 12) = b;
        return a;
    }

    internal static unsafe uint cfk(CFrameWnd* a)
    {
        return *(uint*)((nint)a + 212);
    }

    /// <summary>
    /// Writes the device value into the int at offset 204; cfk reads a different field, at offset
    /// 212.
    /// </summary>
    internal static unsafe void cfl(HttpServer* a, int a_fingeredDevice)
    {
        *(int*)((nint)a + 204) = a_fingeredDevice;
    }

    /// <summary>
    /// Has the same body as att: both return dby(a) for the node.
    /// </summary>
    internal static unsafe TiXmlElement * cfm(TiXmlNode * a)
    {
        return dby(a);
    }

    internal static unsafe TiXmlElement * att(TiXmlNode * a)
    {
        return dby(a);
    }

    /// <summary>
    /// Any nonzero byte at offset 52 counts as true, not only 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cfn(CScannerCommands *a)
    {
        return *(byte*)((nint)a + 52) != 0;
    }

    internal static unsafe CRuntimeClass* cfo()
    {
        return cza();
    }

    internal static unsafe AFX_MSGMAP* cfq(CMainFrame *a)
    {
        return cfr();
    }

    /// <summary>
    /// Cleanup through bxc always runs; bit 0 of A_0 then decides whether the 296-byte block is
    /// also freed. The pointer is returned in both cases, and after a free it no longer refers to
    /// live memory.
    /// </summary>
    internal static unsafe void* cfv(HttpServer* a, uint A_0)
    {
        bxc(a);
        if ((A_0 & 1) != 0)
            delete(a, 296);
        return a;
    }

    /// <summary>
    /// Same pattern as cfv, with cpj doing the cleanup and a 4-byte free when bit 0 is set.
    /// </summary>
    internal static unsafe void* cfw(TrayIcon* a, uint A_0)
    {
        cpj(a);
        if ((A_0 & 1) != 0)
            delete(a, 4);
        return a;
    }

    /// <summary>
    /// Fills an 8-byte record: the window pointer, truncated to 32 bits, at offset 0, and the int
    /// read through b at offset 4. cgb fills only the first of these fields.
    /// </summary>
    internal static unsafe i.__l19.kg* cfz(i.__l19.kg* a, CMainFrame* _This, sbyte** b)
    {
        *(int*)a = (int)_This;
        *(int*)((nint)a + 4) = *(int*)b;
        return a;
    }

    internal static unsafe i.__l2.kh* cgb(i.__l2.kh* a, CMainFrame* _This)
    {
        *(int*)a = (int)_This;
        return a;
    }

    /// <summary>
    /// If the base check czf returns 0, creation is refused and cs is left untouched. Otherwise
    /// style is replaced outright rather than combined. The mask 0xFFFFFDFF clears only bit 0x200
    /// of the extended style, and a window class registered with all-default arguments is used.
    /// </summary>
    internal static unsafe int cgc(CMainFrame *a, tagCREATESTRUCTA *cs)
    {
        if (czf((CFrameWnd*)a, cs) == 0)
            return 0;
        cs->style = 12877824;
        cs->dwExStyle = cs->dwExStyle & 0xFFFFFDFFu;
        cs->lpszClass = AfxRegisterWndClass(0, null, 0, 0);
        return 1;
    }

    /// <summary>
    /// pOldWnd is ignored; only the embedded window at offset 304 is passed on.
    /// </summary>
    internal static unsafe void cgd(CMainFrame* a, CWnd* pOldWnd)
    {
        czi((CWnd*)((nint)a + 304));
    }

    /// <summary>
    /// The int at offset 432 is handed to cpk together with both message parameters; 0 is returned
    /// whatever cpk does.
    /// </summary>
    internal static unsafe int cgf(CMainFrame *a, uint wParam, int lParam)
    {
        cpk(*(int*)((nint)a + 432), wParam, lParam);

        return 0;
    }

    /// <summary>
    /// a is not used; the barcode goes straight to SetBarcode.
    /// </summary>
    internal static unsafe void cgg(CMainFrame *a, std.ct* barcode)
    {
        SetBarcode(barcode);
    }

    /// <summary>
    /// Creates the object lazily in the int at offset 448, which stays 0 until the first successful
    /// construction. If cps throws, h stays false, the finally frees the 364-byte block and the
    /// field keeps 0. A null allocation also leaves 0, so the next call tries again.
    /// </summary>
    internal static unsafe CTwain* cgj(CMainFrame *a)
    {
        if (*(int*)((nint)a + 448) == 0)
        {
            CTwain* b = (CTwain*)@new(364);
            bool h = false;
            CTwain* c;
            try
            {
                if (b != null)
                    c = cps(b, a);
                else
                    c = null;
                h = true;
            }
            finally
            {
                if (!h)
                    delete(b, 364U);
            }
            *(int*)((nint)a + 448) = (int)c;
        }
        return (CTwain*)*(int*)((nint)a + 448);
    }

    /// <summary>
    /// Before cgj has created the object, field 448 is 0 and messages skip cqh. Either way the base
    /// cze still sees the message, and its result is returned.
    /// </summary>
    internal static unsafe int cgk(CMainFrame *a, tagMSG *pMsg)
    {
        uint b = (uint)(*(int*)((nint)a + 448));
        if (b != 0)
            cqh(b, *pMsg);
        return cze((CFrameWnd*)a, pMsg);
    }

    /// <summary>
    /// The function object passes through the identity cgn before cgo starts with it; cgm follows
    /// the same path with cgp and cgq.
    /// </summary>
    internal static unsafe std.thread* cgl(std.thread* a, i.__l19.kg* _Fx)
    {
        cgo(a, cgn(_Fx));
        return a;
    }

    internal static unsafe std.thread* cgm(std.thread* a, i.__l2.kh* _Fx)
    {
        cgq(a, cgp(_Fx));
        return a;
    }

    internal static unsafe i.__l19.kg* cgn(i.__l19.kg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe i.__l2.kh* cgp(i.__l2.kh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.kk* cgw(std.kj* a)
    {
        return (std.kk*)*(int*)a;
    }

    /// <summary>
    /// Frees through cho, with a 4-byte delete, only when the stored pointer is nonzero. The field
    /// itself is left as it was.
    /// </summary>
    internal static unsafe void cgx(std.kj* a)
    {
        if (*(int*)a != 0)
            cho(chn((std.km*)a), (std.kk*)*(int*)a);
    }

    internal static unsafe std.kl* cgz(std.ki* a)
    {
        return (std.kl*)*(int*)a;
    }

    /// <summary>
    /// Same as cgx for the other record kind, freed through chq with an 8-byte delete.
    /// </summary>
    internal static unsafe void cha(std.ki* a)
    {
        if (*(int*)a != 0)
            chq(chp((std.ko*)a), (std.kl*)*(int*)a);
    }

    /// <summary>
    /// Runs the identity cgn and then chr, which initialises the base before storing the capture.
    /// </summary>
    internal static unsafe std.kl* chb(std.kl* a, i.__l19.kg* _This_arg)
    {
        i.__l19.kg* b = cgn(_This_arg);
        chr(a, default(std._Exact_args_t), b);
        return a;
    }

    internal static unsafe i.__l19.kg* chd(std.kl* _Tuple)
    {
        return (i.__l19.kg*)_Tuple;
    }

    internal static unsafe i.__l19.kg* che(i.__l19.kg* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void chf(i.__l19.kg* _Obj)
    {
        cfy(_Obj);
    }

    internal static unsafe std.kk* chg(std.kk* a, i.__l2.kh* _This_arg)
    {
        i.__l2.kh* b = cgp(_This_arg);
        cht(a, default(std._Exact_args_t), b);
        return a;
    }

    internal static unsafe i.__l2.kh* chi(std.kk* _Tuple)
    {
        return (i.__l2.kh*)_Tuple;
    }

    internal static unsafe i.__l2.kh* chj(i.__l2.kh* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void chk(i.__l2.kh* _Obj)
    {
        cga(_Obj);
    }

    /// <summary>
    /// Exchanges one 32-bit value: if _Val holds P and _New_val holds Q, _Val becomes Q and P is
    /// returned, while _New_val keeps Q. chm does the same for the other type.
    /// </summary>
    internal static unsafe std.kk* chl(std.kk** _Val, void** _New_val)
    {
        int previous = *(int*)_Val;
        *(int*)_Val = *(int*)_New_val;
        return (std.kk*)previous;
    }

    internal static unsafe std.kl* chm(std.kl** _Val, void** _New_val)
    {
        int previous = *(int*)_Val;
        *(int*)_Val = *(int*)_New_val;
        return (std.kl*)previous;
    }

    internal static unsafe std.kn* chn(std.km* a)
    {
        return (std.kn*)a;
    }

    /// <summary>
    /// The allocator object a is not used; only the fixed 4-byte delete runs. chq uses 8 bytes
    /// instead.
    /// </summary>
    internal static unsafe void cho(std.kn* a, std.kk* _Ptr)
    {
        delete(_Ptr, 4);
    }

    internal static unsafe std.kp* chp(std.ko* a)
    {
        return (std.kp*)a;
    }

    internal static unsafe void chq(std.kp* a, std.kl* _Ptr)
    {
        delete(_Ptr, 8);
    }

    internal static unsafe std.kl* chr(std.kl* a, std._Exact_args_t __unnamed000, i.__l19.kg* _This_arg)
    {
        FunctionBaseInit((std.cr*)a, default(std._Exact_args_t));
        chv((std.kq*)a, cgn(_This_arg));
        return a;
    }

    /// <summary>
    /// Copies the single stored pointer from the donor into a; the donor itself is not cleared.
    /// </summary>
    internal static unsafe std.ko* chs(std.ko* a, std._Zero_then_variadic_args_t __unnamed000, std.kl** b)
    {
        std.kl** l_donor = chw(b);
        *(int*)a = *(int*)l_donor;
        return a;
    }

    internal static unsafe std.kk* cht(std.kk* a, std._Exact_args_t __unnamed000, i.__l2.kh* _This_arg)
    {
        FunctionBaseInit((std.cr*)a, default(std._Exact_args_t));
        chx((std.kr*)a, cgp(_This_arg));
        return a;
    }

    internal static unsafe std.km* chu(std.km* a, std._Zero_then_variadic_args_t __unnamed000, std.kk** b)
    {
        std.kk** l_donor = chy(b);
        *(int*)a = *(int*)l_donor;
        return a;
    }

    internal static unsafe std.kl** chw(std.kl** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.kk** chy(std.kk** _Arg)
    {
        return _Arg;
    }

    internal static tagCLSCTX chz(tagCLSCTX a, tagCLSCTX b)
    {
        return a | b;
    }

    /// <summary>
    /// A null source gives a zero handle with no allocation. Otherwise SysAllocString makes the
    /// copy, and if bja reports the result, biz is called with the fixed error code shown.
    /// </summary>
    internal static unsafe ATL.CComBSTR * cia(ATL.CComBSTR *a, char *pSrc)
    {
        if (pSrc == null)
        {
            *(int*)a = 0;
        }
        else
        {
            *(int*)a = (int)SysAllocString(pSrc);
            if (bja(a))
                biz(-2147024882);
        }
        return a;
    }

    /// <summary>
    /// The string handle is the object's only field at offset 0, so the object's address can serve
    /// as the address of the handle.
    /// </summary>
    internal static unsafe char ** cib(ATL.CComBSTR *a)
    {
        return (char **)a;
    }

    internal static unsafe void cic(ATL.CComBSTR *a)
    {
        SysFreeString(*(char**)a);
    }

    internal static unsafe CRuntimeClass* cid()
    {
        return cyo();
    }

    internal static unsafe AFX_MSGMAP* cii(CScannerCommands *a)
    {
        return cij();
    }

    /// <summary>
    /// Takes the length from the int at offset 16 of _Right and the characters from bbk, then
    /// appends through the pointer-and-length overload.
    /// </summary>
    internal static unsafe std.cv* axd(std.cv* a, std.cv* _Right)
    {
        uint length = (uint)(*(int*)((nint)_Right + 16));
        char* l_ptr = bbk((std.dz*)_Right);
        return axd(a, l_ptr, length);
    }

    internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageA(hWnd, Msg, wParam, lParam);
    }

    /// <summary>
    /// Narrows the template id to 16 bits before calling the overload, so 65537 would arrive as 1.
    /// </summary>
    internal static unsafe int cir(CDialog* a, uint nIDTemplate, CWnd *pParentWnd)
    {
        return cir(a, (ushort)nIDTemplate, pParentWnd);
    }

    /// <summary>
    /// The control's window handle is read from offset 32, the same offset cjr uses.
    /// </summary>
    internal static unsafe int ciu(CComboBox *a)
    {
        // CB_GETCURSEL returns -1 (CB_ERR) when the list has no selection.
        return SendMessage((HWND__*)*(int*)((nint)a + 32), CB_GETCURSEL, 0, 0);
    }

    internal static unsafe int civ(CComboBox* a, int nSelect)
    {
        // An index outside the list clears the selection instead of failing loudly.
        return SendMessage((HWND__*)*(int*)((nint)a + 32), CB_SETCURSEL, (uint)nSelect, 0);
    }

    internal static unsafe CRuntimeClass* ciw()
    {
        return czo();
    }

    /// <summary>
    /// The base exchange runs first. The two text fields at 464 and 480 map to controls 1000 and
    /// 1004, and the check state at 476 maps to control 1002. Only the combo at 208 is bound
    /// through DDX_Control here; the one at 336 is used as it is.
    /// </summary>
    internal static unsafe void cjc(CSettingsDlg *a, CDataExchange *pDX)
    {
        blf((CWnd*)a, pDX);
        DDX_Text(pDX, 1000, (ATL.gu*)((nint)a + 464));
        DDX_Text(pDX, 1004, (ATL.gu*)((nint)a + 480));
        CSettingsDlg* l;
        l = (CSettingsDlg*)((nint)a + 208);
        DDX_Control(pDX, 1001, (CWnd*)l);
        // The stored indexes are pushed into the combos on every exchange, in both directions,
        // after DDX_Control has attached the first.
        civ((CComboBox*)l, *(int*)((nint)a + 468));
        civ((CComboBox*)((nint)a + 336), *(int*)((nint)a + 472));
        DDX_Check(pDX, 1002, (int*)((nint)a + 476));
    }

    internal static unsafe AFX_MSGMAP* cjd(CSettingsDlg *a)
    {
        return cje();
    }

    /// <summary>
    /// Only 866 stores index 0; every other value stores 1. Through cjg, 866 round-trips to 866,
    /// while 1251 or 437 both come back as 1251.
    /// </summary>
    internal static unsafe void cjf(CSettingsDlg* a, int encoding)
    {
        *(int*)((nint)a + 468) = encoding != 866 ? 1 : 0;
    }

    internal static unsafe int cjg(CSettingsDlg *a)
    {
        return *(int*)((nint)a + 468) != 0 ? 1251 : 866;
    }

    /// <summary>
    /// Reads both current selections before czm closes the dialog. A combo with no selection yields
    /// -1, which cjg treats as nonzero and maps to 1251.
    /// </summary>
    internal static unsafe void cjh(CSettingsDlg *a)
    {
        *(int*)((nint)a + 468) = ciu((CComboBox*)((nint)a + 208));
        *(int*)((nint)a + 472) = ciu((CComboBox*)((nint)a + 336));
        czm((CDialog*)a);
    }

    /// <summary>
    /// cji through cjn each test one bit of the int at offset 172, using 1, 2, 4, 8, 16 and 32 in
    /// turn. They return the masked value rather than 1, so cjn gives 32 when its bit is set.
    /// </summary>
    internal static unsafe int cji(CWinApp *a)
    {
        return *(int*)((nint)a + 172) & 1;
    }

    internal static unsafe int cjj(CWinApp *a)
    {
        return *(int*)((nint)a + 172) & 2;
    }

    internal static unsafe int cjk(CWinApp *a)
    {
        return *(int*)((nint)a + 172) & 4;
    }

    internal static unsafe int cjl(CWinApp *a)
    {
        return *(int*)((nint)a + 172) & 8;
    }

    internal static unsafe int cjm(CWinApp *a)
    {
        return *(int*)((nint)a + 172) & 16;
    }

    internal static unsafe int cjn(CWinApp *a)
    {
        return *(int*)((nint)a + 172) & 32;
    }

    /// <summary>
    /// cjo, cjp and cjq ignore a and return the fixed values 0, null and 5000.
    /// </summary>
    internal static unsafe uint cjo(CWinApp *a)
    {
        return 0;
    }

    internal static unsafe void* cjp(CWinApp *a)
    {
        return null;
    }

    internal static unsafe uint cjq(CWinApp *a)
    {
        return 5000;
    }

    internal static unsafe void cjr(CWnd *a)
    {
        UpdateWindow((HWND__*)*(int*)((nint)a + 32));
    }

    internal static unsafe AFX_MSGMAP* cjs(CDorraRioApp *a)
    {
        return cjt();
    }

    internal static unsafe void cjw(CDorraRioApp *a)
    {
        czx((CWinApp*)a);
    }

    /// <summary>
    /// The exception details are not examined; a quit with exit code -1 is posted and 1 is
    /// returned.
    /// </summary>
    internal static unsafe int OnUnhandledException(_EXCEPTION_POINTERS* info)
    {
        PostQuitMessage(-1);
        return 1;
    }

    /// <summary>
    /// OLE termination runs before the base exit routine, and the base result is passed back.
    /// </summary>
    internal static unsafe int ckc(CDorraRioApp *a)
    {
        AfxOleTerm(0);
        return czw((CWinApp*)a);
    }

    internal static unsafe void ckf(CAboutDlg *a)
    {
        cja((CDialogEx*)a);
    }

    internal static unsafe void ckg(CAboutDlg *a, CDataExchange *pDX)
    {
        blf((CWnd*)a, pDX);
    }

    internal static unsafe AFX_MSGMAP* ckh(CAboutDlg* a)
    {
        return cki();
    }

    /// <summary>
    /// Searches the characters from bbp for _Ch starting at _Off, bounded by the length stored at
    /// offset 16.
    /// </summary>
    internal static unsafe uint ckk(std.ct* a, sbyte _Ch, uint _Off)
    {
        uint length = (uint)(*(int*)((nint)a + 16));
        return bzz(bbp((std.ea*)a), length, _Off, _Ch);
    }

    internal static unsafe sbyte* ckm(sbyte *_First, sbyte *_Last, sbyte _Val)
    {
        return (sbyte*)__std_find_last_trivial_1(_First, _Last, (byte)_Val);
    }

    internal static unsafe TiXmlString* cko(TiXmlString* a, TiXmlString* suffix)
    {
        uint length = atp(suffix);
        sbyte* l_ptr = ckx(suffix);
        return ckv(a, l_ptr, length);
    }

    /// <summary>
    /// Swaps only the representation pointers at offset 0, so no characters are copied and the cost
    /// does not depend on length.
    /// </summary>
    internal static unsafe void ckq(TiXmlString* a, TiXmlString* other)
    {
        TiXmlString.Rep* b = (TiXmlString.Rep*)*(int*)a;
        *(int*)a = *(int*)other;
        *(int*)other = (int)b;
    }

    /// <summary>
    /// The new length b is the current length plus len. When b exceeds capacity, the requested
    /// capacity is the old capacity plus b: with capacity 16, length 10 and len 10, b is 20 and 36
    /// is reserved. memmove then copies len bytes and ckr records b.
    /// </summary>
    internal static unsafe TiXmlString* ckv(TiXmlString* a, sbyte* str, uint len)
    {
        uint b = atp(a) + len;
        if (b > ckp(a))
            ckt(a, ckp(a) + b);
        memmove(cks(a), str, len);
        ckr(a, b);
        return a;
    }

    /// <summary>
    /// Counts bytes up to the terminating zero; an empty string skips the loop and gives length 0.
    /// The result is then assigned through cku.
    /// </summary>
    internal static unsafe TiXmlString* ckw(TiXmlString* a, sbyte* copy)
    {
        sbyte* l = copy;
        if (*copy != 0)
        {
            do
            {
                l++;
            } while (*l != 0);
        }
        int length = (int)((nint)l - (nint)copy);
        return cku(a, copy, (uint)length);
    }

    internal static unsafe TiXmlString* ckw(TiXmlString* a, TiXmlString* copy)
    {
        uint length = atp(copy);
        sbyte* l_ptr = ckx(copy);
        return cku(a, l_ptr, length);
    }

    /// <summary>
    /// Measures the zero-terminated suffix the same way as ckw, then appends it through ckv.
    /// </summary>
    internal static unsafe TiXmlString* cko(TiXmlString* a, sbyte* suffix)
    {
        sbyte* l = suffix;
        if (*suffix != 0)
        {
            do
            {
                l++;
            } while (*l != 0);
        }
        int length = (int)((nint)l - (nint)suffix);
        return ckv(a, suffix, (uint)length);
    }

    /// <summary>
    /// Characters start 8 bytes past the representation pointer held at offset 0.
    /// </summary>
    internal static unsafe sbyte* ckx(TiXmlString* a)
    {
        return (sbyte*)(*(int*)a + 8);
    }

    /// <summary>
    /// The index is added without comparing it to the length; index 3 addresses representation +
    /// 11.
    /// </summary>
    internal static unsafe sbyte* ckz(TiXmlString* a, uint index)
    {
        return (sbyte*)((int)index + *(int*)a + 8);
    }

    internal static unsafe uint cla(TiXmlString* a, sbyte lookup)
    {
        return cla(a, lookup, 0);
    }

    /// <summary>
    /// An offset at or past the length returns akt at once. Otherwise the scan stops at the first
    /// match or at a zero byte. Searching "a=b" for '=' from 0 returns 1, and a zero byte before
    /// the match ends the search with akt.
    /// </summary>
    internal static unsafe uint cla(TiXmlString* a, sbyte tofind, uint offset)
    {
        if (offset >= atp(a))
            return akt;
        sbyte *l = (sbyte*)((nint)ckx(a) + (int)offset);
        sbyte l_ch = *l;
        while (l_ch != 0)
        {
            if (l_ch == tofind)
                return (uint)((nint)l - (nint)ckx(a));
            l++;
            l_ch = *l;
        }
        return akt;
    }

    internal static unsafe TiXmlCursor* clb(TiXmlCursor* a)
    {
        clc(a);
        return a;
    }

    /// <summary>
    /// Both cursor fields are set to -1, the one at offset 4 first and then the one at offset 0.
    /// </summary>
    internal static unsafe void clc(TiXmlCursor* a)
    {
        *(int*)((nint)a + 4) = -1;
        *(int*)a = -1;
    }

    /// <summary>
    /// The node's value string lives at offset 32; clh assigns it from a zero-terminated string.
    /// </summary>
    internal static unsafe sbyte* clg(TiXmlNode* a)
    {
        return ckx((TiXmlString*)((nint)a + 32));
    }

    internal static unsafe void clh(TiXmlNode* a, sbyte* _value)
    {
        ckw((TiXmlString*)((nint)a + 32), _value);
    }

    /// <summary>
    /// Returns the int at offset 24, the same place where the name search in the overload begins.
    /// </summary>
    internal static unsafe TiXmlNode* cli(TiXmlNode* a)
    {
        return (TiXmlNode*)*(int*)((nint)a + 24);
    }

    /// <summary>
    /// clj and dca have identical bodies and both return the int at offset 40, the link the name
    /// searches follow.
    /// </summary>
    internal static unsafe TiXmlNode* clj(TiXmlNode* a)
    {
        return (TiXmlNode*)*(int*)((nint)a + 40);
    }

    internal static unsafe TiXmlNode* dca(TiXmlNode* a)
    {
        return (TiXmlNode*)*(int*)((nint)a + 40);
    }

    internal static unsafe int clk(TiXmlNode* a)
    {
        return *(int*)((nint)a + 20);
    }

    internal static unsafe TiXmlDocument* cll(TiXmlNode* a)
    {
        return dcb(a);
    }

    /// <summary>
    /// The attribute name is at offset 20, which cob compares, and the value is at offset 24, which
    /// cmu returns.
    /// </summary>
    internal static unsafe sbyte* cln(TiXmlAttribute* a)
    {
        return ckx((TiXmlString*)((nint)a + 20));
    }

    internal static unsafe sbyte* clo(TiXmlAttribute* a)
    {
        return ckx((TiXmlString*)((nint)a + 24));
    }

    internal static unsafe void clp(TiXmlAttribute* a, sbyte* _name)
    {
        ckw((TiXmlString*)((nint)a + 20), _name);
    }

    internal static unsafe void clq(TiXmlAttribute* a, sbyte* _value)
    {
        ckw((TiXmlString*)((nint)a + 24), _value);
    }

    internal static unsafe void clr(TiXmlAttribute* a, _iobuf* cfile, int depth)
    {
        clr(a, cfile, depth, 0);
    }

    /// <summary>
    /// Offset 32 holds the set's first link. When it points back at the set itself, the set is
    /// empty and null is returned. dcc has the same body.
    /// </summary>
    internal static unsafe TiXmlAttribute* clu(TiXmlAttributeSet* a)
    {
        TiXmlAttribute* l_next = (TiXmlAttribute*)*(int*)((nint)a + 32);
        return l_next != (TiXmlAttribute*)a ? l_next : null;
    }

    internal static unsafe TiXmlAttribute* dcc(TiXmlAttributeSet* a)
    {
        TiXmlAttribute* l_next = (TiXmlAttribute*)*(int*)((nint)a + 32);
        return l_next != (TiXmlAttribute*)a ? l_next : null;
    }

    /// <summary>
    /// This method and the five after it each return their argument unchanged; they come in pairs
    /// with identical bodies.
    /// </summary>
    internal static unsafe TiXmlElement* clv(TiXmlElement* a)
    {
        return a;
    }

    internal static unsafe TiXmlElement* dcd(TiXmlElement* a)
    {
        return a;
    }

    internal static unsafe TiXmlComment* cly(TiXmlComment* a)
    {
        return a;
    }

    internal static unsafe TiXmlComment* dce(TiXmlComment* a)
    {
        return a;
    }

    internal static unsafe TiXmlDeclaration* cme(TiXmlDeclaration* a)
    {
        return a;
    }

    internal static unsafe TiXmlDeclaration* dcf(TiXmlDeclaration* a)
    {
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cmh(TiXmlDocument *a)
    {
        return *(byte*)((nint)a + 44) != 0;
    }

    /// <summary>
    /// Starts at the node in field 24 and follows field 40, comparing bytes as strcmp does. Equal
    /// bytes after the loop mean both strings ended together, so "ab" matches only "ab" and not
    /// "abc". The first match wins, and case matters.
    /// </summary>
    internal static unsafe TiXmlNode* cli(TiXmlNode* a, sbyte* value)
    {
        TiXmlNode *l = (TiXmlNode*)*(int*)((nint)a + 24);
        while (l != null)
        {
            byte* l_p = (byte*)clg(l);
            byte* l_q = (byte*)value;
            while (*l_p == *l_q && *l_p != 0)
            {
                l_p++;
                l_q++;
            }
            if (*l_p == *l_q)
                return l;
            l = (TiXmlNode*)*(int*)((nint)l + 40);
        }
        return null;
    }

    /// <summary>
    /// Starts from field 40 of a itself, so a's own value is never compared.
    /// </summary>
    internal static unsafe TiXmlNode* clj(TiXmlNode* a, sbyte* A_0)
    {
        TiXmlNode *l = (TiXmlNode*)*(int*)((nint)a + 40);
        while (l != null)
        {
            byte* l_p_1 = (byte*)clg(l);
            byte* l_q_2 = (byte*)A_0;
            while (*l_p_1 == *l_q_2 && *l_p_1 != 0)
            {
                l_p_1++;
                l_q_2++;
            }
            if (*l_p_1 == *l_q_2)
                return l;
            l = (TiXmlNode*)*(int*)((nint)l + 40);
        }
        return null;
    }

    /// <summary>
    /// Returns null when no attribute has the name, which callers can tell apart from a present but
    /// empty value.
    /// </summary>
    internal static unsafe sbyte* cmu(TiXmlElement* a, sbyte* name)
    {
        TiXmlAttribute* l = cob((TiXmlAttributeSet*)((nint)a + 44), name);
        if (l != null)
            return clo(l);
        return null;
    }

    /// <summary>
    /// coc creates the attribute when it is missing, so setting a value also adds the name.
    /// </summary>
    internal static unsafe void cmv(TiXmlElement* a, sbyte* name, sbyte* _value)
    {
        TiXmlAttribute* l = coc((TiXmlAttributeSet*)((nint)a + 44), name);
        if (l != null)
            clq(l, _value);
    }

    /// <summary>
    /// Clone pattern: an 80-byte block is built with the same value. If construction throws, the
    /// block is freed and the exception continues. A null allocation returns null, and otherwise
    /// cmx copies the rest into the copy.
    /// </summary>
    internal static unsafe TiXmlNode* cmz(TiXmlElement* a)
    {
        TiXmlElement* l_tmp;
        TiXmlElement *l_ret = (TiXmlElement*)@new(80U);
        bool l = false;
        try
        {
            if (l_ret != null)
                l_tmp = cmq(l_ret, clg((TiXmlNode*)a));
            else
                l_tmp = null;
            l = true;
        }
        finally
        {
            if (!l)
                delete(l_ret);
        }
        if (l_tmp == null)
            return null;
        cmx(a, l_tmp);
        return (TiXmlNode*)l_tmp;
    }

    /// <summary>
    /// Same pattern as cmz with a 72-byte block constructed by cnb and filled by cnd.
    /// </summary>
    internal static unsafe TiXmlNode* cne(TiXmlDocument* a)
    {
        TiXmlDocument* l_tmp;
        TiXmlDocument *l_ret = (TiXmlDocument*)@new(72U);
        bool l = false;
        try
        {
            if (l_ret != null)
                l_tmp = cnb(l_ret);
            else
                l_tmp = null;
            l = true;
        }
        finally
        {
            if (!l)
                delete(l_ret);
        }
        if (l_tmp == null)
            return null;
        cnd(a, l_tmp);
        return (TiXmlNode*)l_tmp;
    }

    /// <summary>
    /// Returns the next attribute from offset 32. If that next entry's strings at 24 and 20 both
    /// satisfy cky, null is returned instead, ending iteration.
    /// </summary>
    internal static unsafe TiXmlAttribute* cnh(TiXmlAttribute* a)
    {
        if (cky(*(int*)((nint)a + 32) + 24) && cky(*(int*)((nint)a + 32) + 20))
            return null;
        return (TiXmlAttribute*)*(int*)((nint)a + 32);
    }

    internal static unsafe void cnj(TiXmlComment* a, TiXmlComment* target)
    {
        cmn((TiXmlNode*)a, (TiXmlNode*)target);
    }

    /// <summary>
    /// Same clone pattern with a 44-byte block; cnj copies only the common node state through cmn.
    /// </summary>
    internal static unsafe TiXmlNode* cnl(TiXmlComment* a)
    {
        TiXmlComment* l_tmp;
        TiXmlComment *l_ret = (TiXmlComment*)@new(44U);
        bool l = false;
        try
        {
            if (l_ret != null)
                l_tmp = clw(l_ret);
            else
                l_tmp = null;
            l = true;
        }
        finally
        {
            if (!l)
                delete(l_ret);
        }
        if (l_tmp == null)
            return null;
        cnj(a, l_tmp);
        return (TiXmlNode*)l_tmp;
    }

    /// <summary>
    /// After the common node copy, the one-byte flag at offset 44, the field coi writes, is copied
    /// as well.
    /// </summary>
    internal static unsafe void cnn(TiXmlText* a, TiXmlText* target)
    {
        cmn((TiXmlNode*)a, (TiXmlNode*)target);
        *(byte*)((nint)target + 44) = *(byte*)((nint)a + 44);
    }

    /// <summary>
    /// Copies the three strings at offsets 44, 48 and 52 by assignment, after the common node copy.
    /// </summary>
    internal static unsafe void cnq(TiXmlDeclaration* a, TiXmlDeclaration* target)
    {
        cmn((TiXmlNode*)a, (TiXmlNode*)target);
        ckw((TiXmlString*)((nint)target + 44), (TiXmlString*)((nint)a + 44));
        ckw((TiXmlString*)((nint)target + 48), (TiXmlString*)((nint)a + 48));
        ckw((TiXmlString*)((nint)target + 52), (TiXmlString*)((nint)a + 52));
    }

    /// <summary>
    /// Same clone pattern with a 56-byte block; cmb constructs it and cnq copies into it.
    /// </summary>
    internal static unsafe TiXmlNode* cns(TiXmlDeclaration* a)
    {
        TiXmlDeclaration* l_tmp;
        TiXmlDeclaration *l_ret = (TiXmlDeclaration*)@new(56U);
        bool l = false;
        try
        {
            if (l_ret != null)
                l_tmp = cmb(l_ret);
            else
                l_tmp = null;
            l = true;
        }
        finally
        {
            if (!l)
                delete(l_ret);
        }
        if (l_tmp == null)
            return null;
        cnq(a, l_tmp);
        return (TiXmlNode*)l_tmp;
    }

    internal static unsafe void cnu(TiXmlUnknown* a, TiXmlUnknown* target)
    {
        cmn((TiXmlNode*)a, (TiXmlNode*)target);
    }

    /// <summary>
    /// Same clone pattern with a 44-byte block; cnu copies only the common node state.
    /// </summary>
    internal static unsafe TiXmlNode* cnw(TiXmlUnknown* a)
    {
        TiXmlUnknown* l_tmp;
        TiXmlUnknown *l_ret = (TiXmlUnknown*)@new(44U);
        bool l = false;
        try
        {
            if (l_ret != null)
                l_tmp = cmg(l_ret);
            else
                l_tmp = null;
            l = true;
        }
        finally
        {
            if (!l)
                delete(l_ret);
        }
        if (l_tmp == null)
            return null;
        cnu(a, l_tmp);
        return (TiXmlNode*)l_tmp;
    }

    internal static unsafe void cny(TiXmlAttributeSet* a)
    {
        clt((TiXmlAttribute*)a);
    }

    /// <summary>
    /// Walks the circular list from offset 32 until it returns to the set, comparing each name at
    /// offset 20 byte by byte with an exact, case-sensitive match. Returns the first hit or null.
    /// </summary>
    internal static unsafe TiXmlAttribute* cob(TiXmlAttributeSet *a, sbyte *_name)
    {
        TiXmlAttribute* l = (TiXmlAttribute*)*(int*)((nint)a + 32);
        while ((nint)l != (nint)a)
        {
            byte* l_p = (byte*)ckx((TiXmlString*)((nint)l + 20));
            byte* l_q = (byte*)_name;
            while (*l_p == *l_q && *l_p != 0)
            {
                l_p++;
                l_q++;
            }
            if (*l_p == *l_q)
                return l;
            l = (TiXmlAttribute*)*(int*)((nint)l + 32);
        }
        return null;
    }

    /// <summary>
    /// Find-or-create: on a miss, a 36-byte attribute is built under the same free-if-throw guard.
    /// It is linked into the set through cnz before clp gives it the name.
    /// </summary>
    internal static unsafe TiXmlAttribute* coc(TiXmlAttributeSet* a, sbyte* _name)
    {
        TiXmlAttribute *l_rtn;
        TiXmlAttribute* l = cob(a, _name);
        if (l == null)
        {
            TiXmlAttribute* l_temp = (TiXmlAttribute*)@new(36U);
            bool l_1 = false;
            try
            {
                if (l_temp != null)
                    l_rtn = clm(l_temp);
                else
                    l_rtn = null;
                l_1 = true;
            }
            finally
            {
                if (!l_1)
                    delete(l_temp);
            }
            l = l_rtn;
            cnz(a, l_rtn);
            clp(l_rtn, _name);
        }
        return l;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cod()
    {
        return amv;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool coe(sbyte c)
    {
        return isspace((byte)c) != 0 || c == 10 || c == 13;
    }

    /// <summary>
    /// With the UTF-8 setting only values below 128 are lowercased, so 65 becomes 97 while 200
    /// stays 200. Any other setting lowercases every value.
    /// </summary>
    internal static int cog(int v, TiXmlEncoding encoding)
    {
        if (encoding == TiXmlEncoding.TIXML_ENCODING_UTF8)
        {
            if (v < 128)
                return tolower(v);
            return v;
        }
        return tolower(v);
    }

    /// <summary>
    /// Stores the document pointer in the int at offset 16.
    /// </summary>
    internal static unsafe void coh(TiXmlAttribute* a, TiXmlDocument* doc)
    {
        *(int*)((nint)a + 16) = (int)doc;
    }

    internal static unsafe void coi(TiXmlText* a, [MarshalAs(UnmanagedType.U1)] bool _cdata)
    {
        *(bool*)((nint)a + 44) = _cdata;
    }

    internal static unsafe sbyte *coj(TiXmlDeclaration *a)
    {
        return ckx((TiXmlString*)((nint)a + 48));
    }

    internal static unsafe int cok(TiXmlDocument *a)
    {
        return *(int*)((nint)a + 56);
    }

    /// <summary>
    /// Bytes below 127 go through isalpha; 127 and above always count as letters, and encoding is
    /// not read. coo does the same with isalnum.
    /// </summary>
    internal static int con(byte anyByte, TiXmlEncoding encoding)
    {
        if (anyByte < 127)
            return isalpha(anyByte);
        return 1;
    }

    internal static int coo(byte anyByte, TiXmlEncoding encoding)
    {
        if (anyByte < 127)
            return isalnum(anyByte);
        return 1;
    }

    /// <summary>
    /// The cursor sits at the start of the parsing data, so the same address serves both.
    /// </summary>
    internal static unsafe TiXmlCursor * cop(TiXmlParsingData *a)
    {
        return (TiXmlCursor*)a;
    }

    /// <summary>
    /// Resets the cursor to -1, -1, then stores the start pointer at 8 and the tab size at 12.
    /// Finally row and col overwrite the reset values at offsets 0 and 4.
    /// </summary>
    internal static unsafe TiXmlParsingData *coq(TiXmlParsingData *a, sbyte *start, int _tabsize, int row, int col)
    {
        clb((TiXmlCursor*)a);
        *(int*)((nint)a + 8) = (int)start;
        *(int*)((nint)a + 12) = _tabsize;
        *(int*)a = row;
        *(int*)((nint)a + 4) = col;
        return a;
    }
}
