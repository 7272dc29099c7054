/*
 * Thin unsafe helpers over raw native memory: byte scans, GUID comparison, GDI+ and GDI image
 * handling, a reference-counted GDI+ start-up guard, a polling HTTP server loop with a five-second
 * client hand-over rule, and the parts of a double-ended queue of IStream pointers. Objects arrive
 * as raw pointers and their fields are read and written at fixed byte offsets, so any layout
 * change must be matched in every helper that uses the same offset. Queue helpers share one
 * layout: a base word at 0, a block map pointer at 4, the map size at 8, the first-element offset
 * at 12 and the element count at 16. Deque, function-wrapper and proxy helpers mostly forward or
 * cast pointers and hand the real work to the unshown methods they call.
 */
using System;
using System.Runtime.InteropServices;

internal partial class BioSmartLibSDK
{
    /// <summary>
    /// Scans at most _Count bytes from _First for the byte _Ch points to and returns a pointer to
    /// the first match. A count of zero returns null without reading memory. For "abc" with count 3
    /// and 'c', the loop steps past 'a' and 'b' and returns a pointer to index 2. If no match is
    /// found, the loop stops when num reaches 1 and returns null.
    /// </summary>
    internal unsafe static sbyte* FindChar(sbyte* _First, uint _Count, sbyte* _Ch)
    {
        sbyte* array = _First;
        uint num = _Count;
        sbyte ch = *_Ch;
        sbyte* result = null;
        if (_Count != 0u)
        {
            // num counts the bytes not yet checked, so reaching 1 on a mismatch means the last
            // byte has been tested.
            while (*array != ch)
            {
                if (num == 1u)
                {
                    return null;
                }
                num -= 1u;
                array++;
            }
            result = array;
        }
        return result;
    }

    internal unsafe static sbyte* strchr(sbyte* _String, int _Ch)
    {
        return BioSmartLibSDK.dbs(_String, _Ch);
    }

    /// <summary>
    /// Compares the two 16-byte GUIDs byte by byte and stops at the first difference. It returns 1
    /// only when all 16 bytes match and 0 otherwise.
    /// </summary>
    internal unsafe static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
    {
        uint num = 16u;
        byte* ptr2 = (byte*)rguid1;
        byte* ptr3 = (byte*)rguid2;
        while (*ptr2 == *ptr3)
        {
            if (num == 1u)
            {
                return 1;
            }
            num -= 1u;
            ptr2++;
            ptr3++;
        }
        return 0;
    }

    /// <summary>
    /// Turns the 1 or 0 from IsEqualGUID into a bool for managed callers.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool GuidEquals(_GUID* guidOne, _GUID* guidOther)
    {
        return BioSmartLibSDK.IsEqualGUID(guidOne, guidOther) != 0;
    }

    internal static int abs(int _X)
    {
        return Math.Abs(_X);
    }

    internal static double DiffTime(long _Time1, long _Time2)
    {
        return BioSmartLibSDK._difftime64(_Time1, _Time2);
    }

    internal unsafe static long GetTime(long* _Time)
    {
        return BioSmartLibSDK._time64(_Time);
    }

    internal unsafe static void* AllocateBytes(uint nBytes)
    {
        return BioSmartLibSDK.malloc(nBytes);
    }

    internal unsafe static void FreeBytes(void* p)
    {
        BioSmartLibSDK.free(p);
    }

    /// <summary>
    /// Reads the native window handle at byte offset 32 of the window object, asks GDI for its
    /// device context, and passes that context to cyw.
    /// </summary>
    internal unsafe static CDC* WindowGetDC(CWnd* self)
    {
        int num = *(int*)((byte*)self + 32);
        return BioSmartLibSDK.cyw(BioSmartLibSDK.GetDC(num));
    }

    internal unsafe static void GdiplusFree(void* in_pVoid)
    {
        BioSmartLibSDK.GdipFree(in_pVoid);
    }

    internal unsafe static void* GdiplusAlloc(uint in_size)
    {
        return BioSmartLibSDK.GdipAlloc(in_size);
    }

    /// <summary>
    /// Does the same as GdiplusFree, so either name releases memory that GdiplusAlloc returned.
    /// </summary>
    internal unsafe static void GdiplusFreeBlock(void* in_pVoid)
    {
        BioSmartLibSDK.GdipFree(in_pVoid);
    }

    /// <summary>
    /// Records only failures: a nonzero status is stored in the image's last-status field at offset
    /// 8 and returned. A status of 0 (Ok) returns 0 and leaves the stored status alone, so an
    /// earlier error stays visible after a later success.
    /// </summary>
    internal unsafe static Gdiplus.Status ImageSetStatus(Gdiplus.Image* self, Gdiplus.Status status)
    {
        Gdiplus.Status result;
        if (status != 0)
        {
            *(int*)((byte*)self + 8) = (int)status;
            result = status;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// The native GDI+ image handle is read from offset 4, where ImageSetNativeImage stores it. The
    /// result of the save goes through ImageSetStatus so that a failure is recorded on the image.
    /// </summary>
    internal unsafe static Gdiplus.Status ImageSave(Gdiplus.Image* self, IStream* stream, _GUID* clsidEncoder, Gdiplus.EncoderParameters* encoderParams)
    {
        return BioSmartLibSDK.ImageSetStatus(self, BioSmartLibSDK.GdipSaveImageToStream(*(int*)((byte*)self + 4), stream, clsidEncoder, encoderParams));
    }

    internal unsafe static void ImageSetNativeImage(Gdiplus.Image* self, Gdiplus.GpImage* nativeImage)
    {
        *(int*)((byte*)self + 4) = (int)nativeImage;
    }

    internal unsafe static Gdiplus.Status GetImageEncodersSize(uint* numEncoders, uint* size)
    {
        return BioSmartLibSDK.GdipGetImageEncodersSize(numEncoders, size);
    }

    internal unsafe static Gdiplus.Status GetImageEncoders(uint numEncoders, uint size, Gdiplus.ImageCodecInfo* encoders)
    {
        return BioSmartLibSDK.GdipGetImageEncoders(numEncoders, size, encoders);
    }

    /// <summary>
    /// Releases the bitmap through its image base. bvh receives the same pointer, cast to an image.
    /// </summary>
    internal unsafe static void BitmapDestroy(Gdiplus.Bitmap* self)
    {
        BioSmartLibSDK.bvh((Gdiplus.Image*)self);
    }

    /// <summary>
    /// Passes the object returned by bjm to bjq, the same call InitGdiplusDecreaseImageCount makes
    /// when its count drops to zero.
    /// </summary>
    internal unsafe static void GdiplusReleaseShared()
    {
        BioSmartLibSDK.bjq(BioSmartLibSDK.bjm());
    }

    /// <summary>
    /// Bytes per bitmap row rounded up to a whole 32-bit word. For width 10 at 24 bits per pixel:
    /// 10*24 = 240 bits, (240+31)/32 = 8 words, 8*4 = 32 bytes instead of the 30 bytes of pixel
    /// data.
    /// </summary>
    internal static int ComputePitch(int nWidth, int nBPP)
    {
        return (nWidth * nBPP + 31) / 32 * 4;
    }

    /// <summary>
    /// The critical section at offset 4 guards the image count at offset 28. Every change to that
    /// count must happen between Enter and Leave so that concurrent image creation and destruction
    /// do not lose updates.
    /// </summary>
    internal unsafe static void InitGdiplusIncreaseImageCount(ATL.CImage.CInitGDIPlus* self)
    {
        _RTL_CRITICAL_SECTION* section = (_RTL_CRITICAL_SECTION*)((byte*)self + 4);
        BioSmartLibSDK.EnterCriticalSection(section);
        *(int*)((byte*)self + 28) += 1;
        BioSmartLibSDK.LeaveCriticalSection(section);
    }

    /// <summary>
    /// Lowers the image count under the same lock. When it reaches zero, bjq runs on this object
    /// while the lock is still held, so no other thread can raise the count during that call.
    /// </summary>
    internal unsafe static void InitGdiplusDecreaseImageCount(ATL.CImage.CInitGDIPlus* self)
    {
        _RTL_CRITICAL_SECTION* section = (_RTL_CRITICAL_SECTION*)((byte*)self + 4);
        BioSmartLibSDK.EnterCriticalSection(section);
        *(int*)((byte*)self + 28) -= 1;
        if (*(int*)((byte*)self + 28) == 0)
        {
            BioSmartLibSDK.bjq(self);
        }
        BioSmartLibSDK.LeaveCriticalSection(section);
    }

    /// <summary>
    /// Stores the bitmap handle at offset 4 first, because bwd runs with the new handle already in
    /// place and is given the orientation.
    /// </summary>
    internal unsafe static void ImageAttach(ATL.CImage* self, HBITMAP__* hBitmap, ATL.CImage.DIBOrientation eOrientation)
    {
        *(int*)((byte*)self + 4) = (int)hBitmap;
        BioSmartLibSDK.bwd(self, eOrientation);
    }

    /// <summary>
    /// Runs only while a bitmap handle is held. ImageDetach clears every cached field and returns
    /// the handle, and only that returned handle is passed to DeleteObject.
    /// </summary>
    internal unsafe static void ImageDestroy(ATL.CImage* self)
    {
        if (*(int*)((byte*)self + 4) != 0)
        {
            BioSmartLibSDK.DeleteObject(BioSmartLibSDK.ImageDetach(self));
        }
    }

    /// <summary>
    /// Takes the handle at offset 4 and resets the image to its empty state. Offsets 4 to 24 become
    /// 0, offsets 32 and 36 become -1, and the bytes at 28 and 29 are cleared. The caller now owns
    /// the returned handle; nothing here frees it.
    /// </summary>
    internal unsafe static HBITMAP__* ImageDetach(ATL.CImage* self)
    {
        int num = *(int*)((byte*)self + 4);
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        *(int*)((byte*)self + 24) = 0;
        *(int*)((byte*)self + 20) = 0;
        *(int*)((byte*)self + 32) = -1;
        *(int*)((byte*)self + 36) = -1;
        *((sbyte*)self + 29) = 0;
        *((sbyte*)self + 28) = 0;
        return (HBITMAP__*)num;
    }

    /// <summary>
    /// Passes the shared object from bjm to bvs and returns bvs's answer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ImageInitGdiplus()
    {
        return BioSmartLibSDK.bvs(BioSmartLibSDK.bjm());
    }

    /// <summary>
    /// Writes the owning container pointer into the first word and zeroes the second word.
    /// </summary>
    internal unsafe static std._Container_proxy* ContainerProxyInit(std._Container_proxy* self, std._Container_base12* _Mycont_)
    {
        *(int*)self = (int)_Mycont_;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    /// <summary>
    /// Does nothing. DequeOrphanAll and DequePushBack still call it, so adding work here affects
    /// every queue push and tidy.
    /// </summary>
    internal unsafe static void ContainerOrphanAll(std._Container_base12* self)
    {
    }

    /// <summary>
    /// Destroying a thread object that is still joinable calls terminate, which ends the process.
    /// Callers must join or detach the thread before it reaches this point.
    /// </summary>
    internal unsafe static void ThreadDestroy(std.thread* self)
    {
        if (BioSmartLibSDK.ThreadJoinable(self))
        {
            BioSmartLibSDK.terminate();
        }
    }

    /// <summary>
    /// A thread counts as joinable while the word at offset 4 is nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ThreadJoinable(std.thread* self)
    {
        return *(int*)((byte*)self + 4) != 0;
    }

    /// <summary>
    /// Writes the id into the record's first 32-bit word.
    /// </summary>
    internal unsafe static void DbRecordSetId(DbRecord* self, uint a_id)
    {
        *(int*)self = (int)a_id;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SslCertUpdaterIsConfigured(SslCertUpdater* self)
    {
        // Returns the opposite of brs applied to this object, cast to the same type that brs takes
        // in HttpServerAcceptClient.
        return !BioSmartLibSDK.brs((std.ct*)self);
    }

    /// <summary>
    /// Only event code 11 is forwarded. Every other event is ignored. The value at offset 124 of
    /// the connection is passed to bxe along with the connection and the event data, read as an
    /// HTTP message.
    /// </summary>
    internal unsafe static void HttpEventHandler(mg_connection* nc, int ev, void* ev_data)
    {
        if (ev == 11)
        {
            BioSmartLibSDK.bxe(*(int*)((byte*)nc + 124), nc, (mg_http_message*)ev_data);
        }
    }

    /// <summary>
    /// Operates on the member at offset 112. bze runs on it first and cvo runs on it second, so
    /// that order must be kept.
    /// </summary>
    internal unsafe static void DestroyQueueMember(std.iy* self)
    {
        std.iy* ptr = (std.iy*)((byte*)self + 112);
        BioSmartLibSDK.bze(ptr);
        BioSmartLibSDK.cvo((std.dw*)ptr);
    }

    internal unsafe static std.iz* StreamQueueConstruct(std.iz* self)
    {
        BioSmartLibSDK.bza((std.je*)self);
        return self;
    }

    internal unsafe static void StreamQueueDestroy(std.iz* self)
    {
        BioSmartLibSDK.byz((std.je*)self);
    }

    internal unsafe static std.mutex* MutexInit(std.mutex* self)
    {
        BioSmartLibSDK.bwl((std._Mutex_base*)self, 0);
        return self;
    }

    /// <summary>
    /// Polls the manager embedded at offset 48, waiting up to 1000 ms per poll, until the byte at
    /// offset 120 becomes nonzero. The flag is checked only between polls, so a stop request can
    /// take up to one poll timeout to take effect. The manager is freed in every case, including
    /// when the flag was already set before the loop.
    /// </summary>
    internal unsafe static void HttpServerRun(HttpServer* self)
    {
        if (*((byte*)self + 120) == 0)
        {
            mg_mgr* mgr = (mg_mgr*)((byte*)self + 48);
            do
            {
                BioSmartLibSDK.mg_mgr_poll(mgr, 1000);
            }
            while (*((byte*)self + 120) == 0);
        }
        BioSmartLibSDK.mg_mgr_free((mg_mgr*)((byte*)self + 48));
    }

    /// <summary>
    /// Destroys the object in place with axm. When bit 0 of flags is set, its 24 bytes are also
    /// freed. The pointer is returned either way, and callers must not use it after freeing.
    /// </summary>
    internal unsafe static void* StringDeletingDestructor(std.ct* self, uint flags)
    {
        BioSmartLibSDK.axm(self);
        if ((flags & 1u) != 0u)
        {
            BioSmartLibSDK.delete(self, 24u);
        }
        return self;
    }

    /// <summary>
    /// Destroys the exception's member, then frees the 28-byte object only when bit 0 of flags is
    /// set.
    /// </summary>
    internal unsafe static void* BioSmartExceptionDeletingDestructor(BioSmartException* self, uint flags)
    {
        BioSmartLibSDK.BioSmartExceptionDestroy(self);
        if ((flags & 1u) != 0u)
        {
            BioSmartLibSDK.delete(self, 28u);
        }
        return self;
    }

    internal unsafe static void BioSmartExceptionDestroy(BioSmartException* self)
    {
        // The member at offset 4 is destroyed with the same axm call used by
        // StringDeletingDestructor.
        BioSmartLibSDK.axm((std.ct*)((byte*)self + 4));
    }

    /// <summary>
    /// Passes the first word of the captured state and the two captured objects at offsets 4 and 28
    /// to bxj. WorkerLambda2Invoke reads the same layout.
    /// </summary>
    internal unsafe static void WorkerLambda11Invoke(g.__l11.ja* self)
    {
        BioSmartLibSDK.bxj(*(int*)self, (std.ct*)((byte*)self + 4), (std.ct*)((byte*)self + 28));
    }

    internal unsafe static void WorkerLambda2Invoke(g.__l2.jb* self)
    {
        BioSmartLibSDK.bxj(*(int*)self, (std.ct*)((byte*)self + 4), (std.ct*)((byte*)self + 28));
    }

    internal unsafe static void* BioSmartPictureDeletingDestructor(BioSmartPicture* self, uint flags)
    {
        BioSmartLibSDK.bkd(self);
        if ((flags & 1u) != 0u)
        {
            BioSmartLibSDK.delete(self, 12u);
        }
        return self;
    }

    /// <summary>
    /// Returns true right away when brs reports the incoming id, so such requests pass without
    /// touching the stored state. If the stored id at offset 208 is empty, the incoming id is
    /// copied in. If bti holds for the stored and incoming ids and no more than 5 seconds have
    /// passed since the timestamp at offset 232, the call returns false. After more than 5 seconds
    /// the incoming id replaces the stored one. Every accepted non-empty id restamps the time.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HttpServerAcceptClient(HttpServer* self, std.ct* clientId)
    {
        if (BioSmartLibSDK.brs(clientId))
        {
            return true;
        }
        std.ct* current = (std.ct*)((byte*)self + 208);
        if (BioSmartLibSDK.brs(current))
        {
            BioSmartLibSDK.bkm(current, clientId);
        }
        else if (BioSmartLibSDK.bti(current, clientId))
        {
            long time = *(long*)((byte*)self + 232);
            // With a stamp at t=100, a call at t=104 gives 4.0, which is <= 5, so it is refused. A
            // call at t=106 gives 6.0, so the id is replaced and the stamp becomes 106.
            if (BioSmartLibSDK.DiffTime(BioSmartLibSDK.GetTime(null), time) <= 5.0)
            {
                return false;
            }
            BioSmartLibSDK.bkm(current, clientId);
        }
        *(long*)((byte*)self + 232) = BioSmartLibSDK.GetTime(null);
        return true;
    }

    /// <summary>
    /// Replaces the value held in afl. The old object is destroyed and its memory freed (flag 1). A
    /// fresh 24-byte block is then built from barcode.
    /// </summary>
    internal unsafe static void SetBarcode(std.ct* barcode)
    {
        if (BioSmartLibSDK.afl != null)
        {
            BioSmartLibSDK.StringDeletingDestructor(BioSmartLibSDK.afl, 1u);
        }
        std.ct* ptr = (std.ct*)BioSmartLibSDK.@new(24u);
        bool flag = false;
        std.ct* created;
        // flag turns true only after axn returns. If axn throws, the finally block frees the raw
        // 24-byte block so it does not leak, and afl is not assigned the new object.
        try
        {
            if (ptr != null)
            {
                created = BioSmartLibSDK.axn(ptr, barcode);
                flag = true;
            }
            else
            {
                created = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                BioSmartLibSDK.delete(ptr, 24u);
            }
        }
        BioSmartLibSDK.afl = created;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringEquals(std.ct* _Left, sbyte* _Right)
    {
        return BioSmartLibSDK.StringEqualsChars(_Left, _Right);
    }

    internal unsafe static std.jc* BoolRefInit(std.jc* self, bool* _Val)
    {
        BioSmartLibSDK.BoolRefConstruct(self, _Val);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringNotEquals(std.ct* _Left, sbyte* _Right)
    {
        return !BioSmartLibSDK.StringEquals(_Left, _Right);
    }

    /// <summary>
    /// Hands the forwarded lambda to bzq, which starts the thread.
    /// </summary>
    internal unsafe static std.thread* ThreadStartLambda11(std.thread* self, g.__l11.ja* _Fx)
    {
        BioSmartLibSDK.bzq(self, BioSmartLibSDK.ForwardLambda11(_Fx));
        return self;
    }

    /// <summary>
    /// Same as ThreadStartLambda11 but for the other lambda type, through bzs.
    /// </summary>
    internal unsafe static std.thread* ThreadStartLambda2(std.thread* self, g.__l2.jb* _Fx)
    {
        BioSmartLibSDK.bzs(self, BioSmartLibSDK.ForwardLambda2(_Fx));
        return self;
    }

    /// <summary>
    /// Transfers ownership: the buffer pointer is returned and the field is cleared. A later
    /// CharBufferDestroy then passes null to cxe instead of the buffer the caller now owns.
    /// </summary>
    internal unsafe static sbyte* CharBufferRelease(msclr.interop.details.jd* self)
    {
        sbyte* result = *(sbyte**)self;
        *(sbyte**)self = null;
        return result;
    }

    internal unsafe static sbyte* CharBufferGet(msclr.interop.details.jd* self)
    {
        return *(sbyte**)self;
    }

    internal unsafe static void CharBufferDestroy(msclr.interop.details.jd* self)
    {
        BioSmartLibSDK.cxe(*(sbyte**)self);
    }

    /// <summary>
    /// The buffer pointer is stored in the first word, as returned by cwt. CharBufferGet and
    /// CharBufferRelease read it back from there.
    /// </summary>
    internal unsafe static msclr.interop.details.jd* CharBufferInit(msclr.interop.details.jd* self, uint _size)
    {
        *(sbyte**)self = (sbyte*)BioSmartLibSDK.cwt(_size);
        return self;
    }

    /// <summary>
    /// Removes the front element by reinterpreting this object as the deque whose helpers follow.
    /// </summary>
    internal unsafe static void StreamQueuePop(std.iz* self)
    {
        BioSmartLibSDK.DequePopFront((std.je*)self);
    }

    internal unsafe static void StreamQueuePush(std.iz* self, IStream** _Val)
    {
        BioSmartLibSDK.DequePushBack((std.je*)self, _Val);
    }

    internal unsafe static IStream** StreamQueueFront(std.iz* self)
    {
        return BioSmartLibSDK.DequeFront((std.je*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StreamQueueEmpty(std.iz* self)
    {
        return BioSmartLibSDK.DequeEmpty((std.je*)self);
    }

    /// <summary>
    /// bft receives the start offset and bcq measures the C string. bic gives the number of
    /// characters available from _Off, given _Nx. bzy then compares that run, starting _Off
    /// characters into the data, against the C string and returns the result as an int.
    /// </summary>
    internal unsafe static int StringCompareRange(std.ct* self, uint _Off, uint _Nx, sbyte* _Ptr)
    {
        BioSmartLibSDK.bft((std.ea*)self, _Off);
        uint num = BioSmartLibSDK.bcq(_Ptr);
        uint num2 = BioSmartLibSDK.bic((std.ea*)self, _Off, _Nx);
        return BioSmartLibSDK.bzy(BioSmartLibSDK.bbp((std.ea*)self) + _Off, num2, _Ptr, num);
    }

    /// <summary>
    /// The element count is read from offset 16 and used as the search bound for bzz.
    /// </summary>
    internal unsafe static uint StringFind(std.ct* self, sbyte _Ch, uint _Off)
    {
        uint num = (uint)(*(int*)((byte*)self + 16));
        return BioSmartLibSDK.bzz(BioSmartLibSDK.bbp((std.ea*)self), num, _Off, _Ch);
    }

    /// <summary>
    /// Both lengths come from offset 16 of their objects. buo searches self's data for _Right's
    /// characters, starting at _Off.
    /// </summary>
    internal unsafe static uint StringFind(std.ct* self, std.ct* _Right, uint _Off)
    {
        uint num = (uint)(*(int*)((byte*)_Right + 16));
        sbyte* ptr = BioSmartLibSDK.bbp((std.ea*)_Right);
        uint num2 = (uint)(*(int*)((byte*)self + 16));
        return BioSmartLibSDK.buo(BioSmartLibSDK.bbp((std.ea*)self), num2, _Off, ptr, num);
    }

    internal unsafe static sbyte* StringCharAt(std.ct* self, uint _Off)
    {
        return BioSmartLibSDK.bbp((std.ea*)self) + _Off;
    }

    internal unsafe static std.dq* GetInnerContainer(std.iy* self)
    {
        return BioSmartLibSDK.ForwardDq((std.dq*)((byte*)self + 16));
    }

    /// <summary>
    /// Allocates a block of the size cac returns for the request and 8. The new node is pushed onto
    /// the front of a singly linked list: its first word takes the old head and self's first word
    /// becomes the node. The caller gets the memory past the node's 8-byte header. Allocation
    /// failure returns null and leaves the list unchanged.
    /// </summary>
    internal unsafe static void* SafeAllocaAllocate(ATL._ATL_SAFE_ALLOCA_IMPL.gz* self, uint nRequestedSize)
    {
        ATL._ATL_SAFE_ALLOCA_IMPL.gz.CAtlSafeAllocBufferNode* ptr = (ATL._ATL_SAFE_ALLOCA_IMPL.gz.CAtlSafeAllocBufferNode*)BioSmartLibSDK.AllocateBytes(BioSmartLibSDK.cac(nRequestedSize, 8u));
        void* result;
        if (ptr == null)
        {
            result = null;
        }
        else
        {
            *(int*)ptr = *(int*)self;
            *(int*)self = (int)ptr;
            result = BioSmartLibSDK.SafeAllocaNodeData(ptr);
        }
        return result;
    }

    /// <summary>
    /// A zero head word means the list of allocated nodes is empty.
    /// </summary>
    internal unsafe static ATL._ATL_SAFE_ALLOCA_IMPL.gz* SafeAllocaInit(ATL._ATL_SAFE_ALLOCA_IMPL.gz* self)
    {
        *(int*)self = 0;
        return self;
    }

    internal unsafe static sbyte* ForwardChars(sbyte* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// The word is zeroed and then overwritten with the forwarded pointer. The stored pointer is
    /// what BoolRefGet returns.
    /// </summary>
    internal unsafe static std.jc* BoolRefConstruct(std.jc* self, bool* _Val)
    {
        *(int*)self = 0;
        *(int*)self = (int)BioSmartLibSDK.ForwardBoolPtr(_Val);
        return self;
    }

    internal unsafe static std.jc* ForwardBoolRef(std.jc* _Arg)
    {
        return _Arg;
    }

    internal unsafe static g.__l11.ja* ForwardLambda11(g.__l11.ja* _Arg)
    {
        return _Arg;
    }

    internal unsafe static g.__l2.jb* ForwardLambda2(g.__l2.jb* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.jf* ProxyAllocatorInit(std.jf* self, std.jg* source)
    {
        return self;
    }

    /// <summary>
    /// Stores the new pointer and returns the previous one. ExchangeLambda2Ptr, ExchangeLambda11Ptr
    /// and ExchangeTuplePtr follow the same pattern.
    /// </summary>
    internal unsafe static std._Container_proxy* ExchangeProxy(std._Container_proxy** _Val, void** _New_val)
    {
        std._Container_proxy* result = *_Val;
        *_Val = (std._Container_proxy*)*_New_val;
        return result;
    }

    internal unsafe static void DeleteProxy(std.jf* _Al, std._Container_proxy* _Ptr)
    {
        BioSmartLibSDK.DeallocateProxy(_Al, _Ptr);
    }

    /// <summary>
    /// The allocator part is initialised first and then the deque body, which starts zeroed.
    /// </summary>
    internal unsafe static std.jh* DequeStorageInit(std.jh* self, std._Zero_then_variadic_args_t tag)
    {
        BioSmartLibSDK.AllocatorInit((std.jg*)self);
        BioSmartLibSDK.DequeValInit((std.ji*)self);
        return self;
    }

    internal unsafe static std.dq* ForwardDq(std.dq* _Val)
    {
        return _Val;
    }

    internal unsafe static std.ji* DequeGetData(std.je* self)
    {
        return (std.ji*)self;
    }

    internal unsafe static std.jg* DequeGetAllocator(std.je* self)
    {
        return BioSmartLibSDK.DequePairGetFirst((std.jh*)self);
    }

    /// <summary>
    /// Pops elements from the back until the count at offset 16 is zero. cbr runs only if a block
    /// map was ever allocated (nonzero pointer at offset 4). A deque that was never pushed to skips
    /// cbr.
    /// </summary>
    internal unsafe static void DequeTidy(std.je* self)
    {
        BioSmartLibSDK.DequeOrphanAll(self);
        if (!BioSmartLibSDK.DequeEmpty(self))
        {
            do
            {
                BioSmartLibSDK.DequePopBack(self);
            }
            while (!BioSmartLibSDK.DequeEmpty(self));
        }
        if (*BioSmartLibSDK.DequeMapRef(self) != null)
        {
            BioSmartLibSDK.cbr(self);
        }
    }

    /// <summary>
    /// cbj resolves the element at the current front offset. After the count drops, an empty deque
    /// resets the offset to 0. Otherwise the offset moves forward by one. For offset 5 and count 1
    /// the result is count 0 and offset 0; for count 3 it is count 2 and offset 6.
    /// </summary>
    internal unsafe static void DequePopFront(std.je* self)
    {
        std.ji* data = BioSmartLibSDK.DequeGetData(self);
        uint off = *BioSmartLibSDK.DequeOffsetRef(self);
        IStream** ptr = BioSmartLibSDK.cbj(data, off);
        BioSmartLibSDK.DestroyStreamSlot(BioSmartLibSDK.DequeGetAllocator(self), ptr);
        *BioSmartLibSDK.DequeSizeRef(self) -= 1;
        if (*BioSmartLibSDK.DequeSizeRef(self) == 0)
        {
            *BioSmartLibSDK.DequeOffsetRef(self) = 0u;
        }
        else
        {
            *BioSmartLibSDK.DequeOffsetRef(self) += 1;
        }
    }

    /// <summary>
    /// cay appends the value after the orphan step.
    /// </summary>
    internal unsafe static void DequePushBack(std.je* self, IStream** _Val)
    {
        BioSmartLibSDK.DequeOrphanAll(self);
        BioSmartLibSDK.cay(self, _Val);
    }

    /// <summary>
    /// Position 0 is taken relative to the front offset, so this reads the element at the offset
    /// stored at 12. It must not be called on an empty deque.
    /// </summary>
    internal unsafe static IStream** DequeFront(std.je* self)
    {
        return BioSmartLibSDK.DequeAt(self, 0u);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool DequeEmpty(std.je* self)
    {
        return *BioSmartLibSDK.DequeSizeValue(self) == 0;
    }

    /// <summary>
    /// Equality of the element data and the C string, with the element count read from offset 16
    /// and the C string length from bcq. btp makes the decision.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool StringEqualsChars(std.ct* self, sbyte* _Ptr)
    {
        uint num = BioSmartLibSDK.bcq(_Ptr);
        uint num2 = (uint)(*(int*)((byte*)self + 16));
        return BioSmartLibSDK.btp(BioSmartLibSDK.bbp((std.ea*)self), num2, _Ptr, num);
    }

    /// <summary>
    /// Usable memory starts after the node's 8-byte header, which holds the next-node link.
    /// </summary>
    internal unsafe static void* SafeAllocaNodeData(ATL._ATL_SAFE_ALLOCA_IMPL.gz.CAtlSafeAllocBufferNode* self)
    {
        return (byte*)self + 8;
    }

    internal unsafe static bool* ForwardBoolPtr(bool* _Val)
    {
        return _Val;
    }

    internal unsafe static void DeallocateProxy(std.jf* _Al, std._Container_proxy* _Ptr)
    {
        BioSmartLibSDK.DeallocateProxies(_Al, _Ptr, 1u);
    }

    internal unsafe static std._Container_proxy* ForwardProxy(std._Container_proxy* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Builds the 8-byte proxy in place at _Obj and links it to the container that container points
    /// to.
    /// </summary>
    internal unsafe static void ConstructProxy(std._Container_proxy* _Obj, std._Container_base12** container)
    {
        void* ptr = BioSmartLibSDK.@new(8u, BioSmartLibSDK.ForwardProxyVal(_Obj));
        std._Container_base12** ptr2 = BioSmartLibSDK.ForwardContainerBase(container);
        BioSmartLibSDK.ContainerProxyInit((std._Container_proxy*)ptr, *ptr2);
    }

    /// <summary>
    /// Looks for byte _Val in the range [_First, _Last). The result comes from
    /// __std_find_trivial_1.
    /// </summary>
    internal unsafe static sbyte* FindByte(sbyte* _First, sbyte* _Last, sbyte _Val)
    {
        return (sbyte*)BioSmartLibSDK.__std_find_trivial_1(_First, _Last, (byte)_Val);
    }

    internal unsafe static void DestroyStreamSlot(std.jg* allocator, IStream** _Ptr)
    {
    }

    /// <summary>
    /// The first word holds the owned function object. Lambda2HolderDestroy destroys it through the
    /// deleter when that word is nonzero.
    /// </summary>
    internal unsafe static std.jm* Lambda2HolderGet(std.jl* self)
    {
        return *(std.jm**)self;
    }

    /// <summary>
    /// A null holder means ownership was released or never taken, so nothing is deleted.
    /// </summary>
    internal unsafe static void Lambda2HolderDestroy(std.jl* self)
    {
        if (*(std.jm**)self != null)
        {
            BioSmartLibSDK.Lambda2Delete(BioSmartLibSDK.Lambda2DeleterGet((std.jq*)self), *(std.jm**)self);
        }
    }

    internal unsafe static std.jn* Lambda11HolderGet(std.jk* self)
    {
        return *(std.jn**)self;
    }

    /// <summary>
    /// Same rule as Lambda2HolderDestroy: the function object is deleted only when the first word
    /// is nonzero.
    /// </summary>
    internal unsafe static void Lambda11HolderDestroy(std.jk* self)
    {
        if (*(std.jn**)self != null)
        {
            BioSmartLibSDK.Lambda11Delete(BioSmartLibSDK.Lambda11DeleterGet((std.js*)self), *(std.jn**)self);
        }
    }

    internal unsafe static std.jo* TupleHolderGet(std.jj* self)
    {
        return *(std.jo**)self;
    }

    /// <summary>
    /// Deletes the 16-byte tuple only if the holder still points to one.
    /// </summary>
    internal unsafe static void TupleHolderDestroy(std.jj* self)
    {
        if (*(std.jo**)self != null)
        {
            BioSmartLibSDK.TupleDelete(BioSmartLibSDK.TupleDeleterGet((std.ju*)self), *(std.jo**)self);
        }
    }

    internal unsafe static std.jg* DequePairGetFirst(std.jh* self)
    {
        return (std.jg*)self;
    }

    /// <summary>
    /// Resets the base word and zeroes the map pointer, map size, front offset and count at offsets
    /// 4 to 16, leaving an empty deque with no map.
    /// </summary>
    internal unsafe static std.ji* DequeValInit(std.ji* self)
    {
        BioSmartLibSDK.ContainerBaseInit((std._Container_base12*)self);
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        *(int*)((byte*)self + 12) = 0;
        *(int*)((byte*)self + 16) = 0;
        return self;
    }

    /// <summary>
    /// The byte count comes from ProxyByteSize, which checks the request against 32-bit overflow
    /// before bhn allocates.
    /// </summary>
    internal unsafe static std._Container_proxy* AllocateProxy(std.jf* self, uint _Count)
    {
        return (std._Container_proxy*)BioSmartLibSDK.bhn(BioSmartLibSDK.ProxyByteSize(_Count));
    }

    /// <summary>
    /// The position is added to the front offset and cbj turns that logical offset into an element
    /// address.
    /// </summary>
    internal unsafe static IStream** DequeAt(std.je* self, uint _Pos)
    {
        std.ji* data = BioSmartLibSDK.DequeGetData(self);
        uint off = *BioSmartLibSDK.DequeOffsetRef(self) + _Pos;
        return BioSmartLibSDK.cbj(data, off);
    }

    internal unsafe static uint* DequeSizeValue(std.je* self)
    {
        return (uint*)((byte*)BioSmartLibSDK.DequeGetDataConst(self) + 16);
    }

    internal unsafe static uint* DequeSizeRef(std.je* self)
    {
        return (uint*)((byte*)BioSmartLibSDK.DequeGetData(self) + 16);
    }

    internal unsafe static uint* DequeOffsetRef(std.je* self)
    {
        return (uint*)((byte*)BioSmartLibSDK.DequeGetData(self) + 12);
    }

    internal unsafe static IStream**** DequeMapRef(std.je* self)
    {
        return (IStream****)((byte*)BioSmartLibSDK.DequeGetData(self) + 4);
    }

    internal unsafe static void DequeOrphanAll(std.je* self)
    {
        BioSmartLibSDK.ContainerOrphanAll((std._Container_base12*)BioSmartLibSDK.DequeGetData(self));
    }

    /// <summary>
    /// The last element sits at offset + count - 1, computed as (offset - 1) + count. With offset 0
    /// and count 3, offset - 1 wraps to 0xFFFFFFFF, and adding 3 wraps back to 2, so unsigned
    /// overflow still gives the right index. When the count reaches 0 the front offset is reset.
    /// The deque must not be empty.
    /// </summary>
    internal unsafe static void DequePopBack(std.je* self)
    {
        uint off = *BioSmartLibSDK.DequeOffsetRef(self) - 1u;
        uint off2 = *BioSmartLibSDK.DequeSizeRef(self) + off;
        IStream** ptr = BioSmartLibSDK.cbj(BioSmartLibSDK.DequeGetData(self), off2);
        BioSmartLibSDK.DestroyStreamSlot(BioSmartLibSDK.DequeGetAllocator(self), ptr);
        *BioSmartLibSDK.DequeSizeRef(self) -= 1;
        if (*BioSmartLibSDK.DequeSizeRef(self) == 0)
        {
            *BioSmartLibSDK.DequeOffsetRef(self) = 0u;
        }
    }

    internal unsafe static std.jg* AllocatorInit(std.jg* self)
    {
        return self;
    }

    internal unsafe static std._Container_base12* ContainerBaseInit(std._Container_base12* self)
    {
        *(int*)self = 0;
        return self;
    }

    /// <summary>
    /// The tuple is laid out as three 4-byte slots: an int at 0 and the two objects at 4 and 8.
    /// </summary>
    internal unsafe static std.jc* TupleGetThird(std.jo* _Tuple)
    {
        return (std.jc*)((byte*)_Tuple + 8);
    }

    internal unsafe static std.jc* ForwardBoolRefArg(std.jc* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.jc* TupleGetSecond(std.jo* _Tuple)
    {
        return (std.jc*)((byte*)_Tuple + 4);
    }

    internal unsafe static int* TupleGetFirst(std.jo* _Tuple)
    {
        return (int*)_Tuple;
    }

    /// <summary>
    /// Builds the function object through Lambda11FunctionConstruct, which sets up the base part
    /// and then copies the lambda in.
    /// </summary>
    internal unsafe static std.jn* Lambda11FunctionInit(std.jn* self, g.__l11.ja* _This_arg)
    {
        BioSmartLibSDK.Lambda11FunctionConstruct(self, default(std._Exact_args_t), BioSmartLibSDK.ForwardLambda11(_This_arg));
        return self;
    }

    internal unsafe static g.__l11.ja* Lambda11FunctionGet(std.jn* _Tuple)
    {
        return (g.__l11.ja*)_Tuple;
    }

    internal unsafe static g.__l11.ja* ForwardLambda11Arg(g.__l11.ja* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void InvokeLambda11(g.__l11.ja* _Obj)
    {
        BioSmartLibSDK.WorkerLambda11Invoke(_Obj);
    }

    internal unsafe static std.jm* Lambda2FunctionInit(std.jm* self, g.__l2.jb* _This_arg)
    {
        BioSmartLibSDK.Lambda2FunctionConstruct(self, default(std._Exact_args_t), BioSmartLibSDK.ForwardLambda2(_This_arg));
        return self;
    }

    internal unsafe static g.__l2.jb* Lambda2FunctionGet(std.jm* _Tuple)
    {
        return (g.__l2.jb*)_Tuple;
    }

    internal unsafe static g.__l2.jb* ForwardLambda2Arg(g.__l2.jb* _Arg)
    {
        return _Arg;
    }

    internal unsafe static void InvokeLambda2(g.__l2.jb* _Obj)
    {
        BioSmartLibSDK.WorkerLambda2Invoke(_Obj);
    }

    internal unsafe static std._Container_proxy* ForwardProxyVal(std._Container_proxy* _Val)
    {
        return _Val;
    }

    internal unsafe static std._Container_base12** ForwardContainerBase(std._Container_base12** _Arg)
    {
        return _Arg;
    }

    internal unsafe static IStream** ForwardStream(IStream** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds a 4-byte slot in place at _Ptr and copies the stream pointer into it. The stream's
    /// reference count is not changed here.
    /// </summary>
    internal unsafe static void ConstructStreamSlot(std.jg* allocator, IStream** _Ptr, IStream** value)
    {
        void* ptr = BioSmartLibSDK.@new(4u, _Ptr);
        IStream** ptr2 = BioSmartLibSDK.ForwardStream(value);
        *(IStream**)ptr = *ptr2;
    }

    internal unsafe static std.jm* ExchangeLambda2Ptr(std.jm** _Val, void** _New_val)
    {
        std.jm* result = *_Val;
        *_Val = (std.jm*)*_New_val;
        return result;
    }

    internal unsafe static std.jn* ExchangeLambda11Ptr(std.jn** _Val, void** _New_val)
    {
        std.jn* result = *_Val;
        *_Val = (std.jn*)*_New_val;
        return result;
    }

    internal unsafe static std.jo* ExchangeTuplePtr(std.jo** _Val, void** _New_val)
    {
        std.jo* result = *_Val;
        *_Val = (std.jo*)*_New_val;
        return result;
    }

    internal unsafe static IStream** UnfancyStream(IStream** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Eight bytes per proxy. 536870911 * 8 = 4294967288 is the largest product that fits in 32
    /// bits, so larger counts go to asf instead of wrapping to a small size.
    /// </summary>
    internal static uint ProxyByteSize(uint _Count)
    {
        if (_Count > 536870911u)
        {
            BioSmartLibSDK.asf();
        }
        return _Count * 8u;
    }

    internal unsafe static void DestroyStreamMapSlot(IStream*** _Obj)
    {
    }

    internal unsafe static std.jp* MapAllocatorInit(std.jp* self, std.jg* source)
    {
        return self;
    }

    /// <summary>
    /// Frees _Count proxies of 8 bytes each, matching the size AllocateProxy requested.
    /// </summary>
    internal unsafe static void DeallocateProxies(std.jf* _Al, std._Container_proxy* _Ptr, uint _Count)
    {
        BioSmartLibSDK.beu(_Ptr, _Count * 8u);
    }

    internal unsafe static std.jr* Lambda2DeleterGet(std.jq* self)
    {
        return (std.jr*)self;
    }

    /// <summary>
    /// A null pointer is ignored. Otherwise the object is destroyed and its 52 bytes are freed
    /// (flag 1).
    /// </summary>
    internal unsafe static void Lambda2Delete(std.jr* self, std.jm* _Ptr)
    {
        if (_Ptr != null)
        {
            BioSmartLibSDK.Lambda2FunctionDeletingDestructor(_Ptr, 1u);
        }
    }

    internal unsafe static std.jt* Lambda11DeleterGet(std.js* self)
    {
        return (std.jt*)self;
    }

    internal unsafe static void Lambda11Delete(std.jt* self, std.jn* _Ptr)
    {
        if (_Ptr != null)
        {
            BioSmartLibSDK.Lambda11FunctionDeletingDestructor(_Ptr, 1u);
        }
    }

    internal unsafe static std.jv* TupleDeleterGet(std.ju* self)
    {
        return (std.jv*)self;
    }

    /// <summary>
    /// Frees the 16-byte tuple. No destructor runs for its members first.
    /// </summary>
    internal unsafe static void TupleDelete(std.jv* self, std.jo* _Ptr)
    {
        BioSmartLibSDK.delete(_Ptr, 16u);
    }

    /// <summary>
    /// Maps a logical element offset to a block slot in the map. Each block holds 4 elements (off
    /// &gt;&gt; 2), and the map size must be a power of two so that size - 1 works as a mask. With
    /// map size 8, offset 13 gives 3 &amp; 7 = 3 and offset 37 gives 9 &amp; 7 = 1, wrapping around
    /// the map.
    /// </summary>
    internal unsafe static int DequeBlockIndex(std.ji* self, uint _Off)
    {
        return *(int*)((byte*)self + 8) - 1 & (int)(_Off >> 2);
    }

    /// <summary>
    /// Map entries are 4-byte pointers, so _Count entries occupy _Count * 4 bytes.
    /// </summary>
    internal unsafe static void DeallocateMap(std.jp* self, IStream*** _Ptr, uint _Count)
    {
        BioSmartLibSDK.beu(_Ptr, _Count * 4u);
    }

    internal unsafe static int DequeMapSize(std.je* self)
    {
        return *(int*)((byte*)BioSmartLibSDK.DequeGetDataConst(self) + 8);
    }

    internal unsafe static uint* DequeMapSizeRef(std.je* self)
    {
        return (uint*)((byte*)BioSmartLibSDK.DequeGetData(self) + 8);
    }

    internal unsafe static std.ji* DequeGetDataConst(std.je* self)
    {
        return (std.ji*)self;
    }

    internal unsafe static int DequeGetBlock(std.je* self, uint _Off)
    {
        return BioSmartLibSDK.DequeBlockIndex(BioSmartLibSDK.DequeGetDataConst(self), _Off);
    }

    internal unsafe static IStream** AllocateStreams(std.jg* self, uint _Count)
    {
        return (IStream**)BioSmartLibSDK.bhn(BioSmartLibSDK.biv(_Count));
    }

    /// <summary>
    /// Each slot is one 4-byte stream pointer, matching the size AllocateStreams requests.
    /// </summary>
    internal unsafe static void DeallocateStreams(std.jg* self, IStream** _Ptr, uint _Count)
    {
        BioSmartLibSDK.beu(_Ptr, _Count * 4u);
    }

    internal unsafe static void Lambda11FunctionDestroy(std.jn* self)
    {
        BioSmartLibSDK.Lambda11WrapperDestroy((std.jw*)self);
    }

    internal unsafe static void Lambda2FunctionDestroy(std.jm* self)
    {
        BioSmartLibSDK.Lambda2WrapperDestroy((std.jx*)self);
    }

    /// <summary>
    /// Destroys the wrapped lambda, then frees all 52 bytes when bit 0 of flags is set.
    /// Lambda11FunctionDeletingDestructor uses the same size.
    /// </summary>
    internal unsafe static void* Lambda2FunctionDeletingDestructor(std.jm* self, uint flags)
    {
        BioSmartLibSDK.Lambda2FunctionDestroy(self);
        if ((flags & 1u) != 0u)
        {
            BioSmartLibSDK.delete(self, 52u);
        }
        return self;
    }

    internal unsafe static void* Lambda11FunctionDeletingDestructor(std.jn* self, uint flags)
    {
        BioSmartLibSDK.Lambda11FunctionDestroy(self);
        if ((flags & 1u) != 0u)
        {
            BioSmartLibSDK.delete(self, 52u);
        }
        return self;
    }

    internal unsafe static void Lambda11WrapperDestroy(std.jw* self)
    {
        BioSmartLibSDK.bxr((g.__l11.ja*)self);
    }

    internal unsafe static void Lambda2WrapperDestroy(std.jx* self)
    {
        BioSmartLibSDK.bxs((g.__l2.jb*)self);
    }

    /// <summary>
    /// Stores the forwarded tuple pointer in the deleter's first word. The lambda deleters below do
    /// the same.
    /// </summary>
    internal unsafe static std.ju* TupleDeleterInit(std.ju* self, std._Zero_then_variadic_args_t tag, std.jo** value)
    {
        std.jo** ptr = BioSmartLibSDK.ForwardTuplePtr(value);
        *(int*)self = *(int*)ptr;
        return self;
    }

    /// <summary>
    /// The base part is set up first. Then bxo copies the lambda into the wrapper, which starts at
    /// the same address as self.
    /// </summary>
    internal unsafe static std.jn* Lambda11FunctionConstruct(std.jn* self, std._Exact_args_t tag, g.__l11.ja* _This_arg)
    {
        BioSmartLibSDK.FunctionBaseInit((std.cr*)self, default(std._Exact_args_t));
        BioSmartLibSDK.Lambda11WrapperInit((std.jw*)self, BioSmartLibSDK.ForwardLambda11(_This_arg));
        return self;
    }

    internal unsafe static std.js* Lambda11DeleterInit(std.js* self, std._Zero_then_variadic_args_t tag, std.jn** value)
    {
        std.jn** ptr = BioSmartLibSDK.ForwardLambda11Ptr(value);
        *(int*)self = *(int*)ptr;
        return self;
    }

    internal unsafe static std.jm* Lambda2FunctionConstruct(std.jm* self, std._Exact_args_t tag, g.__l2.jb* _This_arg)
    {
        BioSmartLibSDK.FunctionBaseInit((std.cr*)self, default(std._Exact_args_t));
        BioSmartLibSDK.Lambda2WrapperInit((std.jx*)self, BioSmartLibSDK.ForwardLambda2(_This_arg));
        return self;
    }

    internal unsafe static std.jq* Lambda2DeleterInit(std.jq* self, std._Zero_then_variadic_args_t tag, std.jm** value)
    {
        std.jm** ptr = BioSmartLibSDK.ForwardLambda2Ptr(value);
        *(int*)self = *(int*)ptr;
        return self;
    }

    internal unsafe static IStream*** AllocateMapAt(std.jp* _Al, uint* _Count)
    {
        return BioSmartLibSDK.AllocateMap(_Al, *_Count);
    }

    internal unsafe static IStream*** UnwrapMapIterator(IStream**** _It)
    {
        return *_It;
    }

    /// <summary>
    /// The byte distance divided by 4 gives the number of map entries. Map pointers 12 bytes apart
    /// give 3.
    /// </summary>
    internal unsafe static int MapIteratorDistance(IStream**** _First, IStream**** _Last)
    {
        return (int)((byte*)*_Last - (byte*)*_First) >> 2;
    }

    internal unsafe static IStream*** MapIteratorGet(IStream**** _It, int _Off)
    {
        return *_It;
    }

    /// <summary>
    /// The end pointer is _Count 4-byte entries past _UFirst. cew receives that range.
    /// </summary>
    internal unsafe static IStream*** MapRangeFromCount(IStream*** _UFirst, uint _Count)
    {
        IStream*** ptr = (IStream***)((byte*)_UFirst + _Count * 4u);
        return BioSmartLibSDK.cew(_UFirst, ptr);
    }

    internal unsafe static void DestroyMapRange(IStream*** _First, IStream*** _Last)
    {
    }

    internal unsafe static bool* BoolRefGet(std.jc* self)
    {
        return *(bool**)self;
    }

    /// <summary>
    /// The first part, built by cfa, holds boundRef and boundValue. The part at offset 8, built by
    /// cfb, receives _This_arg.
    /// </summary>
    internal unsafe static std.jy* BindTupleConstruct(std.jy* self, std._Exact_args_t tag, std.jc* _This_arg, std.jc* boundRef, int* boundValue)
    {
        int* ptr2 = BioSmartLibSDK.bdz(boundValue);
        std.jc* ptr = BioSmartLibSDK.ForwardBoolRef(boundRef);
        BioSmartLibSDK.cfa((std.ka*)self, default(std._Exact_args_t), ptr, ptr2);
        BioSmartLibSDK.cfb((std.kb*)((byte*)self + 8), BioSmartLibSDK.ForwardBoolRef(_This_arg));
        return self;
    }

    internal unsafe static std.jo** ForwardTuplePtr(std.jo** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.cr* FunctionBaseInit(std.cr* self, std._Exact_args_t tag)
    {
        return self;
    }

    internal unsafe static std.jw* Lambda11WrapperInit(std.jw* self, g.__l11.ja* _Arg)
    {
        BioSmartLibSDK.bxo((g.__l11.ja*)self, BioSmartLibSDK.ForwardLambda11(_Arg));
        return self;
    }

    internal unsafe static std.jn** ForwardLambda11Ptr(std.jn** _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.jx* Lambda2WrapperInit(std.jx* self, g.__l2.jb* _Arg)
    {
        BioSmartLibSDK.bxq((g.__l2.jb*)self, BioSmartLibSDK.ForwardLambda2(_Arg));
        return self;
    }

    internal unsafe static std.jm** ForwardLambda2Ptr(std.jm** _Arg)
    {
        return _Arg;
    }

    internal unsafe static void VerifyMapRange(IStream**** _First, IStream**** _Last)
    {
    }

    internal unsafe static IStream*** CopyMapRange(IStream*** _First, IStream*** _Last, IStream*** _Dest)
    {
        return BioSmartLibSDK.cfc(_First, _Last, _Dest);
    }

    /// <summary>
    /// The position reached through cfd is written back into _It's first word.
    /// </summary>
    internal unsafe static void SeekMapIterator(IStream**** _It, IStream**** _UIt)
    {
        IStream**** ptr = BioSmartLibSDK.cfd(_UIt);
        *(int*)_It = *(int*)ptr;
    }

    internal unsafe static IStream*** GetMapPointer(IStream**** _Val)
    {
        return *_Val;
    }

    /// <summary>
    /// The size in bytes comes from biv applied to the count, and bhn provides the memory.
    /// </summary>
    internal unsafe static IStream*** AllocateMap(std.jp* self, uint _Count)
    {
        return (IStream***)BioSmartLibSDK.bhn(BioSmartLibSDK.biv(_Count));
    }

    /// <summary>
    /// 1073741823 is 2^30 - 1, the largest count whose size in bytes as 4-byte pointers still fits
    /// in 32 bits.
    /// </summary>
    internal unsafe static uint StreamMaxSize(std.jg* allocator)
    {
        return 1073741823u;
    }

    internal unsafe static std.jg* DequeGetAllocatorConst(std.je* self)
    {
        return BioSmartLibSDK.dbw((std.jh*)self);
    }
}
