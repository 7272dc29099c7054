// The C++ standard library pieces (MSVC, 32-bit layouts) that the module calls: std::string and
// std::wstring, the deque of IStream*, and std::thread's start for the program's four callables.
using System;

internal partial class BioSmartLibSDK
{
    /// <summary>
    /// Read by the HTTP request handler, which passes its text to the reply only when this pointer
    /// is not null.
    /// </summary>
    internal static unsafe std.ct* afl;

    /// <summary>
    /// Text in place while the capacity at +20 is 15 or less, else the heap pointer at +0.
    /// </summary>
    internal static unsafe sbyte* bbp(std.ea* a)
    {
        // The layout used by every narrow string here: 16 bytes at +0 hold either the text or a
        // heap pointer, +16 holds the length and +20 the capacity. For example, capacity 31 means
        // the pointer at +0 is read.
        if (*(uint*)((nint)a + 20) > 15)
            return (sbyte*)*(int*)a;
        return (sbyte*)a;
    }

    /// <summary>
    /// Counts the bytes before the first zero byte, so "abc" gives 3. The text must be
    /// zero-terminated.
    /// </summary>
    internal static unsafe uint bcq(sbyte* a)
    {
        sbyte* l = a;
        while (*l != 0)
            l++;
        return (uint)(l - a);
    }

    internal static unsafe void bft(std.ea* a, uint _Off)
    {
        // An offset equal to the length, the end, passes. Only an offset past it throws.
        if (*(uint*)((nint)a + 16) < _Off)
            throw new ArgumentOutOfRangeException(nameof(_Off), "invalid string position");
    }

    internal static unsafe uint bic(std.ea* a, uint _Off, uint _Size)
    {
        // Gives how many characters remain from _Off to the end, capped at _Size. Length 10, _Off
        // 4 and _Size 20 give 6. _Off must not exceed the length, or the unsigned subtraction
        // wraps.
        uint l = *(uint*)((nint)a + 16) - _Off;
        return _Size < l ? _Size : l;
    }

    /// <summary>
    /// Unsigned bytes first, then the shorter string is less.
    /// </summary>
    internal static unsafe int bzy(sbyte* _Left, uint _Left_size, sbyte* _Right, uint _Right_size)
    {
        // Only the common prefix is compared byte by byte. The bytes are cast to byte first, so
        // 0x80 and above sort after ASCII rather than as negative values.
        uint l_n = Math.Min(_Left_size, _Right_size);
        for (uint l = 0; l < l_n; l++)
            if (_Left[l] != _Right[l])
                return (byte)_Left[l] < (byte)_Right[l] ? -1 : 1;
        // "ab" against "abc": both bytes match, so the sizes decide and the result is -1.
        return _Left_size < _Right_size ? -1 : (_Left_size > _Right_size ? 1 : 0);
    }

    internal static unsafe uint bzz(sbyte* _Haystack, uint _Hay_size, uint _Start_at, sbyte _Ch)
    {
        // A start at or past the end finds nothing. FindChar searches only the bytes from
        // _Start_at on, and its hit is turned back into an offset from the haystack's start.
        if (_Start_at < _Hay_size)
        {
            sbyte* l = FindChar(_Haystack + _Start_at, _Hay_size - _Start_at, &_Ch);
            if (l != null)
                return (uint)(l - _Haystack);
        }
        // 0xFFFFFFFF is the not-found value for both find functions.
        return 0xFFFFFFFFu;
    }

    internal static unsafe uint buo(sbyte* _Haystack, uint _Hay_size, uint _Start_at, sbyte* _Needle, uint _Needle_size)
    {
        // The needle must fit between _Start_at and the end, so haystack 10 and needle 3 allow
        // starts 0 through 7. The first test also keeps the subtraction in the second from
        // wrapping.
        if (_Needle_size > _Hay_size || _Start_at > _Hay_size - _Needle_size)
            return 0xFFFFFFFFu;
        // An empty needle matches at the start offset itself.
        if (_Needle_size == 0)
            return _Start_at;
        // One past the last place where the needle still fits.
        sbyte* l_end = _Haystack + (_Hay_size - _Needle_size) + 1;
        for (sbyte* l = _Haystack + _Start_at; ; l++)
        {
            // FindChar looks only for the needle's first byte, and only at positions where the
            // whole needle still fits. With haystack 10 and needle 3, l_end is index 8, so the
            // candidates are 0 to 7.
            l = FindChar(l, (uint)(l_end - l), _Needle);
            if (l == null)
                return 0xFFFFFFFFu;
            // A full compare confirms the candidate. On a mismatch the loop's l++ resumes the
            // search one byte past it.
            if (bzy(l, _Needle_size, _Needle, _Needle_size) == 0)
                return (uint)(l - _Haystack);
        }
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool btp(sbyte* _Left, uint _Left_size, sbyte* _Right, uint _Right_size)
    {
        // Unequal lengths give false at once, without reading any bytes.
        return _Left_size == _Right_size && bzy(_Left, _Left_size, _Right, _Right_size) == 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool brs(std.ct* a)
    {
        // True when the length at +16 is 0.
        return *(int*)((nint)a + 16) == 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool bti(std.ct* a, std.ct* _Right)
    {
        // Not-equal: true when the lengths or any byte differ.
        return !btp(bbp((std.ea*)a), *(uint*)((nint)a + 16), bbp((std.ea*)_Right), *(uint*)((nint)_Right + 16));
    }

    /// <summary>
    /// A longer text gets a new heap buffer of count | 15 or one and a half times the old
    /// capacity, whichever is more; the old heap buffer is freed.
    /// </summary>
    internal static unsafe std.ct* bkm(std.ct* a, std.ct* _Right)
    {
        // Assigning a string to itself changes nothing and returns at once.
        if (a == _Right)
            return a;
        uint l_count = *(uint*)((nint)_Right + 16);
        uint l_res = *(uint*)((nint)a + 20);
        // A text that fits the current capacity is copied into the buffer already held, whether
        // that buffer is in place or on the heap.
        if (l_count > l_res)
        {
            // Count 20 with capacity 15 gives 20|15 = 31 against 15+7 = 22, so 31 is chosen. Count
            // 40 with capacity 31 gives 47 against 46, so 47 is chosen.
            uint l_new = Math.Max(l_count | 15, l_res + l_res / 2);
            // One byte beyond the capacity holds the terminating zero.
            void* l_ptr = @new(l_new + 1);
            // Only a heap buffer, one with capacity over 15, is freed. In-place text needs no
            // freeing, and the new pointer is written over it.
            if (l_res > 15)
                delete((void*)*(int*)a, l_res + 1);
            *(int*)a = (int)l_ptr;
            *(uint*)((nint)a + 20) = l_new;
        }
        sbyte* l = bbp((std.ea*)a);
        // Exactly count bytes are copied and a zero added after them, so the length and the
        // terminator stay in step.
        memmove(l, bbp((std.ea*)_Right), l_count);
        l[l_count] = 0;
        *(uint*)((nint)a + 16) = l_count;
        return a;
    }

    internal static unsafe std.ct* axn(std.ct* a, std.ct* _Right)
    {
        // Copy construction builds a fresh string from the other's text and length, so the two
        // share no buffer.
        return StringInit(a, bbp((std.ea*)_Right), *(uint*)((nint)_Right + 16));
    }

    /// <summary>
    /// Constructs from _Count bytes of text, in place when they fit in 15.
    /// </summary>
    internal static unsafe std.ct* StringInit(std.ct* a, sbyte* _Ptr, uint _Count)
    {
        // Up to 15 bytes use the in-place buffer with capacity 15. Longer text rounds up with |
        // 15, so 16 or 20 both give 31.
        uint l_res = _Count > 15 ? _Count | 15 : 15;
        if (l_res > 15)
            *(int*)a = (int)@new(l_res + 1);
        *(uint*)((nint)a + 20) = l_res;
        sbyte* l = bbp((std.ea*)a);
        // _Ptr need not be zero-terminated: exactly _Count bytes are copied and the zero is
        // written after them.
        memmove(l, _Ptr, _Count);
        l[_Count] = 0;
        *(uint*)((nint)a + 16) = _Count;
        return a;
    }

    internal static unsafe void axm(std.ct* a)
    {
        // Returns the string to the empty in-place state: a heap buffer is freed, then the length
        // becomes 0 and the capacity 15. A second call therefore frees nothing.
        if (*(uint*)((nint)a + 20) > 15)
            delete((void*)*(int*)a, *(uint*)((nint)a + 20) + 1);
        *(sbyte*)a = 0;
        *(int*)((nint)a + 16) = 0;
        *(int*)((nint)a + 20) = 15;
    }

    /// <summary>
    /// Text in place while the capacity at +20 is 7 or less.
    /// </summary>
    internal static unsafe char* bbk(std.dz* a)
    {
        // Each char is two bytes, so the 16-byte buffer holds 7 characters plus the terminator.
        if (*(uint*)((nint)a + 20) > 7)
            return (char*)*(int*)a;
        return (char*)a;
    }

    /// <summary>
    /// The old buffer is freed only after the appended text is copied, so a part of the string
    /// itself can be appended.
    /// </summary>
    internal static unsafe std.cv* axd(std.cv* a, char* _Ptr, uint _Count)
    {
        uint l_size = *(uint*)((nint)a + 16);
        uint l_res = *(uint*)((nint)a + 20);
        char* l_old = bbk((std.dz*)a);
        char* l = l_old;
        // The room left is capacity minus length. With capacity 7 and length 5, appending 4
        // exceeds the 2 left, so a new buffer is made.
        if (_Count > l_res - l_size)
        {
            // (5+4)|7 = 15 against 7+3 = 10 gives 15 characters, allocated as (15+1)*2 = 32 bytes.
            l_res = Math.Max((l_size + _Count) | 7, l_res + l_res / 2);
            l = (char*)@new((l_res + 1) * 2);
            memmove(l, l_old, l_size * 2);
        }
        memmove(l + l_size, _Ptr, _Count * 2);
        l[l_size + _Count] = '\0';
        // When no new buffer was needed, the append happened in place and the capacity stays as it
        // was.
        if (l != l_old)
        {
            // The capacity is reread from +20 because l_res already holds the new value. The old
            // heap buffer is freed by its old size in bytes.
            if (*(uint*)((nint)a + 20) > 7)
                delete(l_old, (*(uint*)((nint)a + 20) + 1) * 2);
            *(int*)a = (int)l;
            *(uint*)((nint)a + 20) = l_res;
        }
        *(uint*)((nint)a + 16) = l_size + _Count;
        return a;
    }

    /// <summary>
    /// Bytes for _Count slots; a slot holds a whole pointer of this process (8 bytes).
    /// </summary>
    internal static unsafe uint biv(uint _Count)
    {
        // Rejects counts whose byte size would overflow 32 bits. asf throws rather than returning.
        if (_Count > 0xFFFFFFFFu / (uint)sizeof(IStream*))
            asf();
        return _Count * (uint)sizeof(IStream*);
    }

    internal static unsafe void* bhn(uint _Bytes)
    {
        // A zero-byte request allocates nothing and returns null.
        if (_Bytes == 0)
            return null;
        return @new(_Bytes);
    }

    internal static unsafe void beu(void* _Ptr, uint _Bytes)
    {
        delete(_Ptr, _Bytes);
    }

    internal static void asf()
    {
        // Always throws, so the callers never continue past it.
        throw new OutOfMemoryException("bad array new length");
    }

    /// <summary>
    /// Map entries are block addresses kept as 4-byte ints; a block holds 4 slots.
    /// </summary>
    internal static unsafe IStream** cbj(std.ji* a, uint _Off)
    {
        int* l_map = (int*)*(int*)((nint)a + 4);
        // The map pointer is read from +4. DequeBlockIndex picks the block, and _Off % 4 picks the
        // slot within that block.
        return (IStream**)l_map[DequeBlockIndex(a, _Off)] + _Off % 4;
    }

    /// <summary>
    /// When the map grows it doubles (8 at first): blocks from the front offset's block on keep
    /// their index and the wrapped ones before it move up by the old size, so that
    /// (off / 4) &amp; (mapsize - 1) still finds every element.
    /// </summary>
    internal static unsafe void cay(std.je* a, IStream** _Val)
    {
        uint l_off = *DequeOffsetRef(a);
        uint l_size = *DequeSizeRef(a);
        uint l_mapSize = *DequeMapSizeRef(a);
        // Growth happens only when the end offset starts a fresh block and the map has no spare
        // entry. Map 8, size 28 and offset 4: the end, 32, is a block start and (28+4)/4 = 8, so
        // the map doubles to 16.
        if ((l_off + l_size) % 4 == 0 && l_mapSize <= (l_size + 4) / 4)
        {
            uint l_new = l_mapSize == 0 ? 8 : l_mapSize * 2;
            uint l_boff = l_off / 4;
            std.jp l_al = default(std.jp);
            MapAllocatorInit(&l_al, DequeGetAllocator(a));
            int* l_map = (int*)AllocateMap(&l_al, l_new);
            int* l_old = (int*)*(int*)((nint)a + 4);
            // For example, with old size 8 and the front in block 5, entries 5-7 stay at 5-7 and
            // the wrapped entries 0-4 follow at 8-12.
            IStream*** l_ptr = CopyMapRange((IStream***)(l_old + l_boff), (IStream***)(l_old + l_mapSize), (IStream***)(l_map + l_boff));
            l_ptr = CopyMapRange((IStream***)l_old, (IStream***)(l_old + l_boff), l_ptr);
            // The remaining 16-8-5 = 3 entries (13-15) are zeroed, and the next call zeroes 0-4,
            // so unused entries read as having no block.
            MapRangeFromCount(l_ptr, l_new - l_mapSize - l_boff);
            MapRangeFromCount((IStream***)l_map, l_boff);
            // On the first push there is no old map to free.
            if (l_old != null)
                DeallocateMap(&l_al, (IStream***)l_old, l_mapSize);
            *(int*)((nint)a + 4) = (int)l_map;
            *DequeMapSizeRef(a) = l_new;
        }
        // The front offset wraps to the map's element count, map size times 4. This growth keeps
        // that count a power of two from 8, so the mask works.
        l_off &= *DequeMapSizeRef(a) * 4 - 1;
        *DequeOffsetRef(a) = l_off;
        int* l_blocks = (int*)*(int*)((nint)a + 4);
        int l_block = DequeGetBlock(a, l_off + l_size);
        // A block is allocated the first time an offset inside it is used. Blocks already in the
        // map are reused.
        if (l_blocks[l_block] == 0)
            l_blocks[l_block] = (int)AllocateStreams(DequeGetAllocator(a), 4);
        ConstructStreamSlot(DequeGetAllocator(a), cbj(DequeGetData(a), l_off + l_size), _Val);
        *DequeSizeRef(a) += 1;
    }

    internal static unsafe void cbr(std.je* a)
    {
        int* l_map = (int*)*(int*)((nint)a + 4);
        uint l_mapSize = *DequeMapSizeRef(a);
        // Counts down through the map, freeing each allocated block. Zero entries never received a
        // block.
        for (uint l = l_mapSize; l != 0;)
            if (l_map[--l] != 0)
                DeallocateStreams(DequeGetAllocator(a), (IStream**)l_map[l], 4);
        std.jp l_al = default(std.jp);
        MapAllocatorInit(&l_al, DequeGetAllocator(a));
        // The map itself goes last. Its pointer and size are zeroed so that a later push starts a
        // fresh map of 8.
        DeallocateMap(&l_al, (IStream***)l_map, l_mapSize);
        *(int*)((nint)a + 4) = 0;
        *DequeMapSizeRef(a) = 0;
    }

    /// <summary>
    /// Empty, with its container proxy (+0) pointing back at it.
    /// </summary>
    internal static unsafe std.je* bza(std.je* a)
    {
        DequeStorageInit((std.jh*)a, default(std._Zero_then_variadic_args_t));
        std.jf l_al = default(std.jf);
        ProxyAllocatorInit(&l_al, DequeGetAllocator(a));
        std._Container_proxy* l_proxy = AllocateProxy(&l_al, 1);
        std._Container_base12* l_cont = (std._Container_base12*)a;
        // The new proxy is given the container's address and is then stored at +0.
        ConstructProxy(l_proxy, &l_cont);
        *(int*)a = (int)l_proxy;
        return a;
    }

    internal static unsafe void byz(std.je* a)
    {
        // The element storage is released first, then the container proxy.
        DequeTidy(a);
        cvo((std.dw*)a);
    }

    internal static unsafe void bze(std.iy* a)
    {
        // Releases the storage only; the proxy is left in place.
        DequeTidy((std.je*)a);
    }

    internal static unsafe void cvo(std.dw* a)
    {
        std.jf l_al = default(std.jf);
        // Deletes the proxy at +0 and clears the pointer, so this object cannot delete it twice.
        DeleteProxy(&l_al, (std._Container_proxy*)*(int*)a);
        *(int*)a = 0;
    }

    internal static unsafe IStream*** cew(IStream*** _First, IStream*** _Last)
    {
        // Zeros every map entry in [_First, _Last) and returns _Last.
        new Span<byte>(_First, (int)((nint)_Last - (nint)_First)).Clear();
        return _Last;
    }

    internal static unsafe IStream*** cfc(IStream*** _First, IStream*** _Last, IStream*** _Dest)
    {
        nint l = (nint)_Last - (nint)_First;
        // Copies the entries byte by byte and returns the end of the copy, so a second copy can
        // start there.
        memmove(_Dest, _First, (nuint)l);
        return (IStream***)((nint)_Dest + l);
    }

    internal static unsafe int* bdz(int* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// std::thread's start: a heap copy of the callable, held by a unique_ptr until the new thread
    /// has it; that thread owns, runs and frees it. +0 gets the handle and +4 the id.
    /// </summary>
    internal static unsafe void cgq(std.thread* a, i.__l2.kh* _Fx)
    {
        // A heap copy of the callable that the new thread will run.
        std.kk* l_copy = chg((std.kk*)@new(4), _Fx);
        std.km l_holder = default(std.km);
        chu(&l_holder, default(std._Zero_then_variadic_args_t), &l_copy);
        *(int*)a = _beginthreadex(&l_runKh, cgw((std.kj*)&l_holder), (uint*)((nint)a + 4));
        // Once the thread is started, the holder is emptied by exchanging in null, so destroying
        // it below leaves the copy to the new thread.
        void* l_null = null;
        chl((std.kk**)&l_holder, &l_null);
        cgx((std.kj*)&l_holder);
    }

    private static unsafe uint l_runKh(void* _RawVals)
    {
        std.km l_holder = default(std.km);
        // Rewraps the raw pointer passed by _beginthreadex in a holder that owns the copy.
        chu(&l_holder, default(std._Zero_then_variadic_args_t), (std.kk**)&_RawVals);
        chk(chi(cgw((std.kj*)&l_holder)));
        // Destroying the holder after the call frees the callable's copy.
        cgx((std.kj*)&l_holder);
        return 0;
    }

    internal static unsafe void cgo(std.thread* a, i.__l19.kg* _Fx)
    {
        // The same start as cgq, for the 8-byte callable that chv copies.
        std.kl* l_copy = chb((std.kl*)@new(8), _Fx);
        std.ko l_holder = default(std.ko);
        chs(&l_holder, default(std._Zero_then_variadic_args_t), &l_copy);
        *(int*)a = _beginthreadex(&l_runKg, cgz((std.ki*)&l_holder), (uint*)((nint)a + 4));
        void* l_null = null;
        chm((std.kl**)&l_holder, &l_null);
        cha((std.ki*)&l_holder);
    }

    private static unsafe uint l_runKg(void* _RawVals)
    {
        std.ko l_holder = default(std.ko);
        chs(&l_holder, default(std._Zero_then_variadic_args_t), (std.kl**)&_RawVals);
        chf(chd(cgz((std.ki*)&l_holder)));
        cha((std.ki*)&l_holder);
        return 0;
    }

    internal static unsafe void bzq(std.thread* a, g.__l11.ja* _Fx)
    {
        // The same pattern again with a 52-byte copy, an int followed by two 24-byte strings at +4
        // and +28.
        std.jn* l_copy = Lambda11FunctionInit((std.jn*)@new(52), _Fx);
        std.jk l_holder = default(std.jk);
        Lambda11DeleterInit((std.js*)&l_holder, default(std._Zero_then_variadic_args_t), &l_copy);
        *(int*)a = _beginthreadex(&l_runJa, Lambda11HolderGet(&l_holder), (uint*)((nint)a + 4));
        void* l_null = null;
        ExchangeLambda11Ptr((std.jn**)&l_holder, &l_null);
        Lambda11HolderDestroy(&l_holder);
    }

    private static unsafe uint l_runJa(void* _RawVals)
    {
        std.jk l_holder = default(std.jk);
        Lambda11DeleterInit((std.js*)&l_holder, default(std._Zero_then_variadic_args_t), (std.jn**)&_RawVals);
        InvokeLambda11(Lambda11FunctionGet(Lambda11HolderGet(&l_holder)));
        Lambda11HolderDestroy(&l_holder);
        return 0;
    }

    internal static unsafe void bzs(std.thread* a, g.__l2.jb* _Fx)
    {
        // Same as bzq for the other 52-byte callable.
        std.jm* l_copy = Lambda2FunctionInit((std.jm*)@new(52), _Fx);
        std.jl l_holder = default(std.jl);
        Lambda2DeleterInit((std.jq*)&l_holder, default(std._Zero_then_variadic_args_t), &l_copy);
        *(int*)a = _beginthreadex(&l_runJb, Lambda2HolderGet(&l_holder), (uint*)((nint)a + 4));
        void* l_null = null;
        ExchangeLambda2Ptr((std.jm**)&l_holder, &l_null);
        Lambda2HolderDestroy(&l_holder);
    }

    private static unsafe uint l_runJb(void* _RawVals)
    {
        std.jl l_holder = default(std.jl);
        Lambda2DeleterInit((std.jq*)&l_holder, default(std._Zero_then_variadic_args_t), (std.jm**)&_RawVals);
        InvokeLambda2(Lambda2FunctionGet(Lambda2HolderGet(&l_holder)));
        Lambda2HolderDestroy(&l_holder);
        return 0;
    }

    internal static unsafe std.kr* chx(std.kr* a, i.__l2.kh* _Arg)
    {
        *(int*)a = *(int*)_Arg;
        return a;
    }

    internal static unsafe std.kq* chv(std.kq* a, i.__l19.kg* _Arg)
    {
        *(int*)a = *(int*)_Arg;
        *(int*)((nint)a + 4) = *(int*)((nint)_Arg + 4);
        return a;
    }

    internal static unsafe std.kb* cfb(std.kb* a, std.jc* _Arg)
    {
        *(int*)a = *(int*)_Arg;
        return a;
    }

    internal static unsafe g.__l11.ja* bxo(g.__l11.ja* a, g.__l11.ja* _Arg)
    {
        *(int*)a = *(int*)_Arg;
        // Each string is copy-constructed, so the copy owns its own text independently of _Arg.
        axn((std.ct*)((nint)a + 4), (std.ct*)((nint)_Arg + 4));
        axn((std.ct*)((nint)a + 28), (std.ct*)((nint)_Arg + 28));
        return a;
    }

    internal static unsafe g.__l2.jb* bxq(g.__l2.jb* a, g.__l2.jb* _Arg)
    {
        *(int*)a = *(int*)_Arg;
        axn((std.ct*)((nint)a + 4), (std.ct*)((nint)_Arg + 4));
        axn((std.ct*)((nint)a + 28), (std.ct*)((nint)_Arg + 28));
        return a;
    }

    internal static unsafe void bxr(g.__l11.ja* a)
    {
        // The strings are destroyed in reverse order of construction; the int field at +0 needs no
        // cleanup.
        axm((std.ct*)((nint)a + 28));
        axm((std.ct*)((nint)a + 4));
    }

    internal static unsafe void bxs(g.__l2.jb* a)
    {
        axm((std.ct*)((nint)a + 28));
        axm((std.ct*)((nint)a + 4));
    }
}
