// Stand-in for the C and C++ runtime: operator new/delete, malloc/free and new[]/delete[] served from
// one block of address space below 2 GB (the program keeps pointers in 4-byte fields), libc's string,
// character and time functions, the STL's find helpers, and threads started, joined and detached on
// .NET threads.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class BioSmartLibSDK
{
    [DllImport("libc", EntryPoint = "mmap")]
    private static extern unsafe void* l_mmap(void* addr, nuint length, int prot, int flags, int fd, nint offset);

    // 256 MB of address space, reserved on first use (whatever static field of the module class asks
    // first); pages are given memory by the system when first touched.
    private const uint l_heapSize = 0x10000000;

    private static class l_Heap
    {
        internal static readonly nint Base = l_reserve();
        internal static uint Top = 16;
        internal static readonly Dictionary<uint, Stack<uint>> FreeBlocks = new Dictionary<uint, Stack<uint>>();
        internal static readonly Dictionary<string, nint> Literals = new Dictionary<string, nint>();
    }

    private static unsafe nint l_reserve()
    {
        // PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_NORESERVE|MAP_FIXED_NOREPLACE: the same
        // values on x86-64 and arm64.
        for (long hint = 0x10000000; hint < 0x70000000; hint += 0x10000000)
        {
            void* p = l_mmap((void*)hint, l_heapSize, 3, 0x02 | 0x20 | 0x4000 | 0x100000, -1, 0);
            if ((nint)p != -1 && (long)p + l_heapSize <= 0x80000000L)
                return (nint)p;
        }
        throw new OutOfMemoryException("no address space below 2 GB");
    }

    /// <summary>
    /// Blocks are rounded to 8 bytes with an 8-byte header holding the size; freed blocks are kept
    /// by size and given out again.
    /// </summary>
    internal static unsafe void* malloc(uint size)
    {
        uint l_size = (size + 15) & ~7u;
        uint l_off;
        lock (l_Heap.FreeBlocks)
        {
            if (l_Heap.FreeBlocks.TryGetValue(l_size, out Stack<uint> l_list) && l_list.Count != 0)
                l_off = l_list.Pop();
            else
            {
                if (l_Heap.Top + l_size > l_heapSize)
                    return null;
                l_off = l_Heap.Top;
                l_Heap.Top += l_size;
            }
        }
        byte* l = (byte*)(l_Heap.Base + l_off);
        new Span<byte>(l, (int)l_size).Clear();
        *(uint*)l = l_size;
        return l + 8;
    }

    internal static unsafe void free(void* p)
    {
        if (p == null)
            return;
        byte* l = (byte*)p - 8;
        uint l_size = *(uint*)l;
        lock (l_Heap.FreeBlocks)
        {
            if (!l_Heap.FreeBlocks.TryGetValue(l_size, out Stack<uint> l_list))
                l_Heap.FreeBlocks[l_size] = l_list = new Stack<uint>();
            l_list.Push((uint)((nint)l - l_Heap.Base));
        }
    }

    /// <summary>
    /// A string literal of the native program: its text, NUL-terminated, at one fixed address in the
    /// low heap.
    /// </summary>
    internal static unsafe sbyte* StringLiteral(string s)
    {
        lock (l_Heap.Literals)
        {
            if (!l_Heap.Literals.TryGetValue(s, out nint l))
            {
                byte[] l_bytes = System.Text.Encoding.Latin1.GetBytes(s);
                l = (nint)malloc((uint)l_bytes.Length + 1);
                Marshal.Copy(l_bytes, 0, l, l_bytes.Length);
                l_Heap.Literals[s] = l;
            }
            return (sbyte*)l;
        }
    }

    internal static unsafe void* @new(uint size)
    {
        void* l = malloc(size);
        if (l == null)
            throw new OutOfMemoryException();
        return l;
    }

    internal static unsafe void* @new(uint size, void* where)
    {
        return where;
    }

    internal static unsafe void delete(void* p, uint size)
    {
        free(p);
    }

    internal static unsafe void delete(void* p)
    {
        free(p);
    }

    internal static unsafe void* cwt(uint size)
    {
        return @new(size);
    }

    internal static unsafe void cxe(void* p)
    {
        free(p);
    }

    [DllImport("libc")]
    internal static extern unsafe void* memmove(void* dest, void* src, nuint count);

    [DllImport("libc", EntryPoint = "strchr")]
    internal static extern unsafe sbyte* dbs(sbyte* str, int ch);

    [DllImport("libc")]
    internal static extern int isspace(int c);

    [DllImport("libc")]
    internal static extern int isalpha(int c);

    [DllImport("libc")]
    internal static extern int isalnum(int c);

    [DllImport("libc")]
    internal static extern int tolower(int c);

    [DllImport("libc", EntryPoint = "time")]
    internal static extern unsafe long _time64(long* t);

    [DllImport("libc", EntryPoint = "difftime")]
    internal static extern double _difftime64(long t1, long t0);

    [DllImport("libc", EntryPoint = "abort")]
    internal static extern void terminate();

    /// <summary>
    /// First byte equal to val in [first, last), or last when there is none.
    /// </summary>
    internal static unsafe void* __std_find_trivial_1(void* first, void* last, byte val)
    {
        byte* l = (byte*)first;
        while (l != (byte*)last && *l != val)
            l++;
        return l;
    }

    /// <summary>
    /// Last byte equal to val in [first, last), or last when there is none.
    /// </summary>
    internal static unsafe void* __std_find_last_trivial_1(void* first, void* last, byte val)
    {
        byte* l = (byte*)last;
        while (l != (byte*)first)
        {
            l--;
            if (*l == val)
                return l;
        }
        return last;
    }

    private static readonly Dictionary<int, Thread> l_threads = new Dictionary<int, Thread>();
    private static int l_lastThread;

    /// <summary>
    /// Runs start(arg) on a new thread; the handle is returned and the thread id stored at *id.
    /// </summary>
    internal static unsafe int _beginthreadex(delegate*<void*, uint> start, void* arg, uint* id)
    {
        Thread l = new Thread(() => start(arg)) { IsBackground = true };
        int l_handle;
        lock (l_threads)
        {
            l_handle = ++l_lastThread;
            l_threads[l_handle] = l;
        }
        *id = (uint)l.ManagedThreadId;
        l.Start();
        return l_handle;
    }

    /// <summary>
    /// Waits for the thread of the handle at +0 and clears the thread object, as std::thread::join.
    /// </summary>
    internal static unsafe void _Thrd_join(std.thread* a)
    {
        Thread l;
        lock (l_threads)
        {
            l = l_threads[*(int*)a];
            l_threads.Remove(*(int*)a);
        }
        l.Join();
        *(long*)a = 0;
    }

    internal static unsafe void _Thrd_detach(std.thread* a)
    {
        lock (l_threads)
            l_threads.Remove(*(int*)a);
        *(long*)a = 0;
    }

    /// <summary>
    /// The mutex is constructed unlocked; nothing in the program locks it.
    /// </summary>
    internal static unsafe void bwl(std._Mutex_base* a, int flags)
    {
        new Span<byte>(a, 48).Clear();
    }
}
