/*
 * Builds elements on raw blocks with the SDK's TinyXml routines, then checks attribute lookup,
 * child lookup by name, deep cloning and attribute printing. S maps a null pointer to null, so a
 * missing attribute can be asserted with Assert.Null.
 */
using Xunit;
using static BioSmartLibSDK;

public unsafe class TinyXmlTests
{
    static string S(sbyte* p) => p == null ? null : new string(p);

    [Fact]
    public void ElementAttributesChildrenAndClone()
    {
        // C# u8 literals keep a trailing zero byte past their span, so their addresses can be
        // passed as C strings.
        fixed (byte* root = "root"u8, x = "x"u8, y = "y"u8, id = "id"u8, kind = "kind"u8, v7 = "7"u8, vab = "a<b"u8, none = "none"u8)
        {
            TiXmlElement* a = cmq((TiXmlElement*)@new(80), (sbyte*)root);
            cmv(a, (sbyte*)id, (sbyte*)v7);
            cmv(a, (sbyte*)kind, (sbyte*)vab);
            TiXmlNode* cx = (TiXmlNode*)cmq((TiXmlElement*)@new(80), (sbyte*)x);
            TiXmlNode* cy = (TiXmlNode*)cmq((TiXmlElement*)@new(80), (sbyte*)y);
            TiXmlNodeLinkEndChild((TiXmlNode*)a, cx);
            TiXmlNodeLinkEndChild((TiXmlNode*)a, cy);

            Assert.Equal("7", S(cmu(a, (sbyte*)id)));
            Assert.Equal("a<b", S(cmu(a, (sbyte*)kind)));
            Assert.Null(S(cmu(a, (sbyte*)none)));
            Assert.True(cli((TiXmlNode*)a, (sbyte*)y) == cy);
            Assert.True(cli((TiXmlNode*)a, (sbyte*)none) == null);

            TiXmlElement* c = (TiXmlElement*)cmz(a);
            Assert.Equal("root", S(clg((TiXmlNode*)c)));
            Assert.Equal("7", S(cmu(c, (sbyte*)id)));
            Assert.Equal("a<b", S(cmu(c, (sbyte*)kind)));
            TiXmlNode* c1 = cli((TiXmlNode*)c);
            // The clone's first child is a new node and not cx. Its next sibling is the cloned
            // "y", and after that there is none.
            Assert.True(c1 != cx && clj(c1) == cli((TiXmlNode*)c, (sbyte*)y) && clj(clj(c1)) == null);
            Assert.Equal("x", S(clg(c1)));
            Assert.True(*(int*)((nint)c1 + 16) == (int)c && dby(c1) == (TiXmlElement*)c1);
        }
    }

    [Fact]
    public void AttributePrintsWithEntities()
    {
        fixed (byte* e = "e"u8, k = "k"u8, v = "say \"<hi>\"\n"u8)
        {
            TiXmlElement* a = cmq((TiXmlElement*)@new(80), (sbyte*)e);
            cmv(a, (sbyte*)k, (sbyte*)v);
            TiXmlString* s = TiXmlStringConstruct((TiXmlString*)@new(4));
            // The attribute set sits at offset 44 of the element, and its text is written into s.
            clr(clu((TiXmlAttributeSet*)((nint)a + 44)), null, 0, (int)s);
            // Double quotes become &quot;, angle brackets &lt; and &gt;, and the newline &#x0A;.
            // The value is wrapped in single quotes.
            Assert.Equal("k='say &quot;&lt;hi&gt;&quot;&#x0A;'", S(ckx(s)));
        }
    }
}
