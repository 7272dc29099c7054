/*
 * Calls the SDK's queue and string routines directly on raw blocks from @new. Str builds a string
 * from a C# string's Latin1 bytes, and Text reads it back using the length stored at offset 16.
 */
using System;
using Xunit;

public unsafe class StdTests
{
    static std.ct* Str(string s)
    {
        fixed (byte* l = System.Text.Encoding.Latin1.GetBytes(s))
            return BioSmartLibSDK.StringInit((std.ct*)BioSmartLibSDK.@new(24), (sbyte*)l, (uint)s.Length);
    }

    static string Text(std.ct* a) => new string(BioSmartLibSDK.bbp((std.ea*)a), 0, *(int*)((nint)a + 16));

    [Fact]
    public void StreamQueueKeepsOrder()
    {
        std.iz* q = BioSmartLibSDK.StreamQueueConstruct((std.iz*)BioSmartLibSDK.@new(20));
        long l_in = 0, l_out = 0;
        // 40 in, 10 out, 30 in: blocks of 4, the map grows twice, the second time wrapped.
        foreach (int n in new[] { 40, -10, 30, -60 })
            for (int k = 0; k < Math.Abs(n); k++)
                if (n > 0)
                {
                    // The counter goes into both the high and low bits. For example, item 1
                    // becomes 1 << 33 | 1 = 8589934593, so a value cut short or mixed up with
                    // another item would not match when popped.
                    IStream* v = (IStream*)(++l_in << 33 | l_in);
                    BioSmartLibSDK.StreamQueuePush(q, &v);
                }
                else
                {
                    Assert.False(BioSmartLibSDK.StreamQueueEmpty(q));
                    // The k-th pop must return the k-th push. All 70 pushes are popped again in
                    // order.
                    Assert.Equal(++l_out << 33 | l_out, (long)*BioSmartLibSDK.StreamQueueFront(q));
                    BioSmartLibSDK.StreamQueuePop(q);
                }
        Assert.True(BioSmartLibSDK.StreamQueueEmpty(q));
        BioSmartLibSDK.StreamQueueDestroy(q);
    }

    [Fact]
    public void StringCopiesFindsAndChecks()
    {
        std.ct* s = Str("BARCODE-0123456789");
        BioSmartLibSDK.SetBarcode(s);
        *BioSmartLibSDK.StringCharAt(s, 0) = (sbyte)'X';
        BioSmartLibSDK.bkm(s, Str("other"));
        // The barcode keeps its text after s is changed in place and overwritten by bkm.
        Assert.Equal("BARCODE-0123456789", Text(BioSmartLibSDK.afl));

        std.ct* t = Str("abcabc");
        // Searching "abcabc" for 'b' from index 2 skips the 'b' at 1 and finds the one at 4.
        Assert.Equal(4u, BioSmartLibSDK.StringFind(t, (sbyte)'b', 2));
        Assert.Equal(0xFFFFFFFFu, BioSmartLibSDK.StringFind(t, (sbyte)'z', 0));
        Assert.Equal(3u, BioSmartLibSDK.StringFind(t, Str("abc"), 1));
        // Only "abc" remains from index 3, which holds no "cab", so the result is 0xFFFFFFFF.
        Assert.Equal(0xFFFFFFFFu, BioSmartLibSDK.StringFind(t, Str("cab"), 3));
        // The range from 3 of length 3 is "abc", which orders before the longer "abcabc", so the
        // result is -1.
        Assert.Equal(-1, BioSmartLibSDK.StringCompareRange(t, 3, 3, BioSmartLibSDK.bbp((std.ea*)t)));
        // Position 7 lies past the six-char length.
        Assert.Throws<ArgumentOutOfRangeException>(() => BioSmartLibSDK.StringCompareRange(t, 7, 1, BioSmartLibSDK.bbp((std.ea*)t)));
    }
}
