using System;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class BioSmartLibSDK
{
    /// <summary>
    /// TiXmlString::npos.
    /// </summary>
    internal const uint akt = 0xFFFFFFFF;

    /// <summary>
    /// TiXmlBase::condenseWhiteSpace.
    /// </summary>
    internal static bool amv = true;

    // The one empty Rep (size 0, capacity 0, text "") that every new string points at; made on first
    // use, as the low heap may not be set up yet when this class's statics are initialised.
    private static int l_emptyRep;

    [DllImport("libc", EntryPoint = "fputs")]
    private static extern unsafe int l_fputs(sbyte* s, _iobuf* stream);

    internal static unsafe uint atp(TiXmlString* a)
    {
        return *(uint*)*(int*)a;
    }

    internal static unsafe uint ckp(TiXmlString* a)
    {
        return *(uint*)(*(int*)a + 4);
    }

    internal static unsafe void ckr(TiXmlString* a, uint sz)
    {
        *(uint*)*(int*)a = sz;
        *(sbyte*)(*(int*)a + 8 + (int)sz) = 0;
    }

    internal static unsafe sbyte* cks(TiXmlString* a)
    {
        return (sbyte*)((nint)ckx(a) + (int)atp(a));
    }

    /// <summary>
    /// Moves the text to a new Rep of capacity cap when cap exceeds the current capacity.
    /// </summary>
    internal static unsafe void ckt(TiXmlString* a, uint cap)
    {
        if (cap > ckp(a))
        {
            int l_tmp;
            TiXmlStringAllocate((TiXmlString*)&l_tmp, atp(a), cap);
            memmove(ckx((TiXmlString*)&l_tmp), ckx(a), atp(a));
            ckq(a, (TiXmlString*)&l_tmp);
            TiXmlStringDestroy((TiXmlString*)&l_tmp);
        }
    }

    /// <summary>
    /// A new Rep of exactly len is made when the text does not fit or the old Rep is more than three
    /// times too big; otherwise the text is copied in place.
    /// </summary>
    internal static unsafe TiXmlString* cku(TiXmlString* a, sbyte* str, uint len)
    {
        uint l_cap = ckp(a);
        if (len > l_cap || l_cap > 3 * (len + 8))
        {
            int l_tmp;
            TiXmlStringAllocate((TiXmlString*)&l_tmp, len, len);
            memmove(ckx((TiXmlString*)&l_tmp), str, len);
            ckq(a, (TiXmlString*)&l_tmp);
            TiXmlStringDestroy((TiXmlString*)&l_tmp);
        }
        else
        {
            memmove(ckx(a), str, len);
            ckr(a, len);
        }
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cky(int a)
    {
        return *(int*)*(int*)a == 0;
    }

    /// <summary>
    /// TiXmlString(): points at the empty Rep.
    /// </summary>
    internal static unsafe TiXmlString* TiXmlStringConstruct(TiXmlString* a)
    {
        if (l_emptyRep == 0)
        {
            int l = (int)malloc(12U);
            if (Interlocked.CompareExchange(ref l_emptyRep, l, 0) != 0)
                free((void*)l);
        }
        *(int*)a = l_emptyRep;
        return a;
    }

    /// <summary>
    /// TiXmlString::init: a Rep of capacity cap holding sz bytes (text left to the caller), allocated
    /// as new int[] in whole ints; capacity 0 gives the empty Rep.
    /// </summary>
    internal static unsafe void TiXmlStringAllocate(TiXmlString* a, uint sz, uint cap)
    {
        if (cap == 0)
        {
            TiXmlStringConstruct(a);
            return;
        }
        int* l = (int*)cwt((12 + cap + 3) / 4 * 4);
        *(int*)a = (int)l;
        *(uint*)((nint)l + 4) = cap;
        ckr(a, sz);
    }

    /// <summary>
    /// ~TiXmlString: frees the Rep unless it is the empty one.
    /// </summary>
    internal static unsafe void TiXmlStringDestroy(TiXmlString* a)
    {
        if (*(int*)a != l_emptyRep)
            cxe((void*)*(int*)a);
    }

    /// <summary>
    /// TiXmlNode(type): vptr 0 (vtables are not modelled), location -1/-1, no user data, no parent,
    /// children or siblings, empty value.
    /// </summary>
    internal static unsafe TiXmlNode* TiXmlNodeConstruct(TiXmlNode* a, int type)
    {
        *(int*)a = 0;
        clb((TiXmlCursor*)((nint)a + 4));
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = type;
        *(int*)((nint)a + 24) = 0;
        *(int*)((nint)a + 28) = 0;
        TiXmlStringConstruct((TiXmlString*)((nint)a + 32));
        *(int*)((nint)a + 36) = 0;
        *(int*)((nint)a + 40) = 0;
        return a;
    }

    internal static unsafe TiXmlAttribute* clm(TiXmlAttribute* a)
    {
        *(int*)a = 0;
        clb((TiXmlCursor*)((nint)a + 4));
        *(int*)((nint)a + 12) = 0;
        *(int*)((nint)a + 16) = 0;
        TiXmlStringConstruct((TiXmlString*)((nint)a + 20));
        TiXmlStringConstruct((TiXmlString*)((nint)a + 24));
        *(int*)((nint)a + 28) = 0;
        *(int*)((nint)a + 32) = 0;
        return a;
    }

    internal static unsafe void clt(TiXmlAttribute* a)
    {
        TiXmlStringDestroy((TiXmlString*)((nint)a + 24));
        TiXmlStringDestroy((TiXmlString*)((nint)a + 20));
    }

    internal static unsafe TiXmlComment* clw(TiXmlComment* a)
    {
        TiXmlNodeConstruct((TiXmlNode*)a, 2);
        return a;
    }

    internal static unsafe TiXmlDeclaration* cmb(TiXmlDeclaration* a)
    {
        TiXmlNodeConstruct((TiXmlNode*)a, 5);
        TiXmlStringConstruct((TiXmlString*)((nint)a + 44));
        TiXmlStringConstruct((TiXmlString*)((nint)a + 48));
        TiXmlStringConstruct((TiXmlString*)((nint)a + 52));
        return a;
    }

    internal static unsafe TiXmlUnknown* cmg(TiXmlUnknown* a)
    {
        TiXmlNodeConstruct((TiXmlNode*)a, 3);
        return a;
    }

    /// <summary>
    /// The attribute set at +44 is its sentinel attribute, whose prev and next point at itself while
    /// the set is empty.
    /// </summary>
    internal static unsafe TiXmlElement* cmq(TiXmlElement* a, sbyte* _value)
    {
        TiXmlNodeConstruct((TiXmlNode*)a, 1);
        clm((TiXmlAttribute*)((nint)a + 44));
        *(int*)((nint)a + 72) = (int)((nint)a + 44);
        *(int*)((nint)a + 76) = (int)((nint)a + 44);
        clh((TiXmlNode*)a, _value);
        return a;
    }

    /// <summary>
    /// No error (location 0/0 as ClearError leaves it), tab size 4, no BOM.
    /// </summary>
    internal static unsafe TiXmlDocument* cnb(TiXmlDocument* a)
    {
        TiXmlNodeConstruct((TiXmlNode*)a, 0);
        *(byte*)((nint)a + 44) = 0;
        *(int*)((nint)a + 48) = 0;
        TiXmlStringConstruct((TiXmlString*)((nint)a + 52));
        *(int*)((nint)a + 56) = 4;
        *(int*)((nint)a + 60) = 0;
        *(int*)((nint)a + 64) = 0;
        *(byte*)((nint)a + 68) = 0;
        return a;
    }

    /// <summary>
    /// TiXmlText(initValue): not CDATA.
    /// </summary>
    internal static unsafe TiXmlText* TiXmlTextConstruct(TiXmlText* a, sbyte* initValue)
    {
        TiXmlNodeConstruct((TiXmlNode*)a, 4);
        clh((TiXmlNode*)a, initValue);
        coi(a, false);
        return a;
    }

    internal static unsafe TiXmlNode* TiXmlTextClone(TiXmlText* a)
    {
        TiXmlText* l_ret = (TiXmlText*)@new(48U);
        // An empty text ("" as a fixed span would give a null pointer); the value is copied, not kept.
        sbyte l_empty = 0;
        TiXmlTextConstruct(l_ret, &l_empty);
        cnn(a, l_ret);
        return (TiXmlNode*)l_ret;
    }

    /// <summary>
    /// TiXmlNode::Clone, chosen by the type field as vtables are not modelled.
    /// </summary>
    internal static unsafe TiXmlNode* TiXmlNodeClone(TiXmlNode* a)
    {
        switch (clk(a))
        {
            case 0: return cne((TiXmlDocument*)a);
            case 1: return cmz((TiXmlElement*)a);
            case 2: return cnl((TiXmlComment*)a);
            case 3: return cnw((TiXmlUnknown*)a);
            case 4: return TiXmlTextClone((TiXmlText*)a);
            case 5: return cns((TiXmlDeclaration*)a);
        }
        return null;
    }

    /// <summary>
    /// TiXmlNode::LinkEndChild: node itself (not a copy) becomes the last child.
    /// </summary>
    internal static unsafe TiXmlNode* TiXmlNodeLinkEndChild(TiXmlNode* a, TiXmlNode* node)
    {
        int l_last = *(int*)((nint)a + 28);
        *(int*)((nint)node + 16) = (int)a;
        *(int*)((nint)node + 36) = l_last;
        *(int*)((nint)node + 40) = 0;
        if (l_last != 0)
            *(int*)(l_last + 40) = (int)node;
        else
            *(int*)((nint)a + 24) = (int)node;
        *(int*)((nint)a + 28) = (int)node;
        return node;
    }

    /// <summary>
    /// Copies value, user data and location; links and children are not copied.
    /// </summary>
    internal static unsafe void cmn(TiXmlNode* a, TiXmlNode* target)
    {
        clh(target, clg(a));
        *(int*)((nint)target + 12) = *(int*)((nint)a + 12);
        *(int*)((nint)target + 4) = *(int*)((nint)a + 4);
        *(int*)((nint)target + 8) = *(int*)((nint)a + 8);
    }

    internal static unsafe void cmx(TiXmlElement* a, TiXmlElement* target)
    {
        cmn((TiXmlNode*)a, (TiXmlNode*)target);
        for (TiXmlAttribute* l = clu((TiXmlAttributeSet*)((nint)a + 44)); l != null; l = cnh(l))
            cmv(target, cln(l), clo(l));
        for (TiXmlNode* l_node = cli((TiXmlNode*)a); l_node != null; l_node = clj(l_node))
            TiXmlNodeLinkEndChild((TiXmlNode*)target, TiXmlNodeClone(l_node));
    }

    internal static unsafe void cnd(TiXmlDocument* a, TiXmlDocument* target)
    {
        cmn((TiXmlNode*)a, (TiXmlNode*)target);
        *(byte*)((nint)target + 44) = *(byte*)((nint)a + 44);
        *(int*)((nint)target + 48) = *(int*)((nint)a + 48);
        ckw((TiXmlString*)((nint)target + 52), (TiXmlString*)((nint)a + 52));
        *(int*)((nint)target + 56) = *(int*)((nint)a + 56);
        *(int*)((nint)target + 60) = *(int*)((nint)a + 60);
        *(int*)((nint)target + 64) = *(int*)((nint)a + 64);
        *(byte*)((nint)target + 68) = *(byte*)((nint)a + 68);
        for (TiXmlNode* l_node = cli((TiXmlNode*)a); l_node != null; l_node = clj(l_node))
            TiXmlNodeLinkEndChild((TiXmlNode*)target, TiXmlNodeClone(l_node));
    }

    /// <summary>
    /// Links addMe at the end of the ring, just before the sentinel.
    /// </summary>
    internal static unsafe void cnz(TiXmlAttributeSet* a, TiXmlAttribute* addMe)
    {
        int l_last = *(int*)((nint)a + 28);
        *(int*)((nint)addMe + 32) = (int)a;
        *(int*)((nint)addMe + 28) = l_last;
        *(int*)(l_last + 32) = (int)addMe;
        *(int*)((nint)a + 28) = (int)addMe;
    }

    internal static unsafe TiXmlElement* dby(TiXmlNode* a)
    {
        if (*(int*)((nint)a + 20) == 1)
            return (TiXmlElement*)a;
        return null;
    }

    internal static unsafe TiXmlDocument* dcb(TiXmlNode* a)
    {
        for (TiXmlNode* l = a; l != null; l = (TiXmlNode*)*(int*)((nint)l + 16))
        {
            if (*(int*)((nint)l + 20) == 0)
                return (TiXmlDocument*)l;
        }
        return null;
    }

    /// <summary>
    /// TiXmlBase::EncodeString: appends str to outString with &amp;amp; &amp;lt; &amp;gt; &amp;quot;
    /// &amp;apos; for the markup characters and &amp;#xNN; for bytes below 32.
    /// </summary>
    internal static unsafe void TiXmlEncodeString(TiXmlString* str, TiXmlString* outString)
    {
        byte* l_buf = stackalloc byte[6];
        for (uint i = 0; i < atp(str); i++)
        {
            byte c = *(byte*)ckz(str, i);
            ReadOnlySpan<byte> l_entity = c switch
            {
                (byte)'&' => "&amp;"u8,
                (byte)'<' => "&lt;"u8,
                (byte)'>' => "&gt;"u8,
                (byte)'"' => "&quot;"u8,
                (byte)'\'' => "&apos;"u8,
                _ => default
            };
            if (l_entity.Length != 0)
            {
                fixed (byte* l = l_entity)
                    ckv(outString, (sbyte*)l, (uint)l_entity.Length);
            }
            else if (c < 32)
            {
                l_buf[0] = (byte)'&';
                l_buf[1] = (byte)'#';
                l_buf[2] = (byte)'x';
                l_buf[3] = "0123456789ABCDEF"u8[c >> 4];
                l_buf[4] = "0123456789ABCDEF"u8[c & 15];
                l_buf[5] = (byte)';';
                ckv(outString, (sbyte*)l_buf, 6);
            }
            else
                ckv(outString, ckz(str, i), 1);
        }
    }

    /// <summary>
    /// Writes name="value", or name='value' when the value holds a double quote, to cfile when it is
    /// not null and appends it to the TiXmlString at address str when that is not 0.
    /// </summary>
    internal static unsafe void clr(TiXmlAttribute* a, _iobuf* cfile, int depth, int str)
    {
        int l_out;
        byte* l_sep = stackalloc byte[2];
        l_sep[0] = (byte)'=';
        l_sep[1] = cla((TiXmlString*)((nint)a + 24), (sbyte)'"') == akt ? (byte)'"' : (byte)'\'';
        TiXmlStringConstruct((TiXmlString*)&l_out);
        TiXmlEncodeString((TiXmlString*)((nint)a + 20), (TiXmlString*)&l_out);
        ckv((TiXmlString*)&l_out, (sbyte*)l_sep, 2);
        TiXmlEncodeString((TiXmlString*)((nint)a + 24), (TiXmlString*)&l_out);
        ckv((TiXmlString*)&l_out, (sbyte*)l_sep + 1, 1);
        if (cfile != null)
            l_fputs(ckx((TiXmlString*)&l_out), cfile);
        if (str != 0)
            cko((TiXmlString*)str, (TiXmlString*)&l_out);
        TiXmlStringDestroy((TiXmlString*)&l_out);
    }
}
