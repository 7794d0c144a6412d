/*
 * Provides low-level helpers that read and write native memory at fixed byte offsets, and also
 * runs the module's load and unload sequence, a reference-counted lock and growable exit-callback
 * lists. Vectors, strings, iterators and tree or list nodes are treated as 4-byte pointer words
 * plus fixed fields, such as the string length at 16 and the buffer size word at 20. Loading runs
 * from ModuleConstructor through CreateLanguageSupport and InitializeLanguageSupport, where a GC
 * handle carries the message reported if a stage fails. Unloading runs through DomainUnload, which
 * tears down the default domain only when LoadCount reaches zero. The lt classes own native copies
 * of hash and torrent parameters, and Dispose frees them.
 */
using System;
using libtorrent;

unsafe internal partial class Module1
{ internal static void dnf(std.zl* allocator, libtorrent.announce_entry* _Ptr, libtorrent.announce_entry* _Val)
    { libtorrent.announce_entry* oldPtr = _Ptr;
        // Calls duh only for a non-null destination; the done flag lets the finally block tell
        // normal completion from an exception, and only when duh throws is delete called, with the
        // unchanged destination passed as both arguments. The allocator argument is not read.
        bool done = false;
        try
        { if (_Ptr != null) { Module1.duh(_Ptr, _Val); }
            done = true; }
        finally
        { if (!done)
            { Module1.delete((void*)oldPtr, (void*)_Ptr); } } }

    /// <summary>
    /// Each of these one-line methods stores the result of a parameterless call into a static
    /// field: dtm feeds bcg and bcw, dtn feeds bcn, bcl, bcv and bct, and dth feeds bcu.
    /// </summary>
    internal static void dnh()
    { Module1.bcg = Module1.dtm(); }

    internal static void dni()
    { Module1.bcw = Module1.dtm(); }

    internal static void dnj()
    { Module1.bcn = Module1.dtn(); }

    internal static void dnn()
    { Module1.bcl = Module1.dtn(); }

    internal static void dno()
    { Module1.bcv = Module1.dtn(); }

    internal static void dnp()
    { Module1.bct = Module1.dtn(); }

    internal static void dnq()
    { Module1.bcu = Module1.dth(); }

    /// <summary>
    /// Reinterprets the first 8 bytes at value as a long, with no range or sign check.
    /// </summary>
    internal static long dnr(boost.date_time.bj* value)
    { return *(long*)value; }

    /// <summary>
    /// dnt and dnw return the same constant, so callers get identical values from either.
    /// </summary>
    internal static long dnt()
    { return ((long)1000000); }

    internal static long dnw()
    { return ((long)1000000); }

    /// <summary>
    /// Same pattern as above: bdc and bdj take dtm's result, and bdf takes dtn's.
    /// </summary>
    internal static void doh()
    { Module1.bdc = Module1.dtm(); }

    internal static void doi()
    { Module1.bdj = Module1.dtm(); }

    internal static void doj()
    { Module1.bdf = Module1.dtn(); }

    /// <summary>
    /// Zeroes the three 4-byte words of the vector: the begin pointer at 0, the end pointer at 4
    /// and the limit word at 8 that dqj compares end against. With all three null, begin equals end
    /// and the vector is empty.
    /// </summary>
    internal static std.hf* blf(std.hf* vector)
    { *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector; }

    /// <summary>
    /// Both don and dos store only the container pointer in the iterator's first word; dqg later
    /// appends through it.
    /// </summary>
    internal static std.aao* don(std.aao* iterator, std.hf* _Cont)
    { *(std.hf**)iterator = _Cont;
        return iterator; }

    internal static std.aao* dos(std.aao* iterator, std.hf* _Cont)
    { *(std.hf**)iterator = _Cont;
        return iterator; }

    internal static std.hf* dow(std.hf* _Val)
    { return _Val; }

    /// <summary>
    /// Returns the length word at offset 16 as unsigned; bme adds the same word to the buffer start
    /// to find the end.
    /// </summary>
    internal static uint dox(std.dj* str)
    { return (uint)(*(int*)((byte*)str + 16)); }

    /// <summary>
    /// doz and dpb copy only the first 4-byte word, the node pointer, from one iterator into
    /// another.
    /// </summary>
    internal static std.aaq* doz(std.aap* source, std.aaq* result)
    { *(int*)result = *(int*)source;
        return result; }

    internal static std.aas* dpb(std.aar* source, std.aas* result)
    { *(int*)result = *(int*)source;
        return result; }

    /// <summary>
    /// The entry is addressed in place, 8 bytes past the start of the node the iterator holds;
    /// nothing is copied.
    /// </summary>
    internal static libtorrent.entry* dpc(std.aaq* iterator)
    { return (libtorrent.entry*)(*(byte**)iterator + 8); }

    /// <summary>
    /// Inequality test on the node-pointer word alone. dph and dqf do the same for their iterator
    /// types, and dpm and dpp are the matching equality tests. Only the first 4 bytes are compared,
    /// which matches the 4-byte pointer slots used throughout this layout.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dpe(std.aaq* iterator, std.aaq* _Right)
    { return (*(int*)iterator != *(int*)_Right ? (byte)1 : (byte)0) != 0; }

    /// <summary>
    /// dpf and dpo both yield the address of the value stored 16 bytes into the current node.
    /// </summary>
    internal static std.aat* dpf(std.aas* iterator)
    { return (std.aat*)(*(byte**)iterator + 16); }

    /// <summary>
    /// Advances by passing the iterator to dpq, then returns the same iterator so calls can be
    /// chained.
    /// </summary>
    internal static std.aas* dpg(std.aas* iterator)
    { Module1.dpq((std.aay*)iterator);
      return iterator; }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dph(std.aas* iterator, std.aas* _Right)
    { return (*(int*)iterator != *(int*)_Right ? (byte)1 : (byte)0) != 0; }

    /// <summary>
    /// In this node layout the word at offset 0 is exposed by dpi, and the entry payload starts at
    /// offset 8, the same offset dpc assumes.
    /// </summary>
    internal static std.aav** dpi(std.aav* _Pnode)
    { return (std.aav**)_Pnode; }

    internal static libtorrent.entry* dpj(std.aav* _Pnode)
    { return (libtorrent.entry*)((byte*)_Pnode + 8); }

    /// <summary>
    /// Reads the pointer stored in the tree's first word and returns it typed as a node-pointer
    /// pointer.
    /// </summary>
    internal static std.aaw** dpk(std.aar* tree)
    { return *(std.aaw***)tree; }

    /// <summary>
    /// dpl, dpn, dpy and dpz all build an iterator by storing the node pointer alone; the list
    /// argument is ignored.
    /// </summary>
    internal static std.aaq* dpl(std.aaq* iterator, std.aav* _Pnode, std.aau* _Plist)
    { *(std.aav**)iterator = _Pnode;
        return iterator; }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dpm(std.aaq* iterator, std.aaq* _Right)
    { return (*(int*)iterator == *(int*)_Right ? (byte)1 : (byte)0) != 0; }

    internal static std.aas* dpn(std.aas* iterator, std.aaw* _Pnode, std.aax* _Plist)
    { *(std.aaw**)iterator = _Pnode;
        return iterator; }

    internal static std.aat* dpo(std.aas* iterator)
    { return (std.aat*)(*(byte**)iterator + 16); }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dpp(std.aas* iterator, std.aas* _Right)
    { return (*(int*)iterator == *(int*)_Right ? (byte)1 : (byte)0) != 0; }

    /// <summary>
    /// dpr and dqd hand back their argument unchanged.
    /// </summary>
    internal static std.aat* dpr(std.aat* _Val)
    { return _Val; }

    /// <summary>
    /// Node layout seen by these accessors: pointer words at offsets 0, 4 and 8, a single byte at
    /// 13 and the value at 16. dps returns the byte's address rather than its value, so callers can
    /// both read and set it.
    /// </summary>
    internal static sbyte * dps(std.aaw* _Pnode)
    { return (sbyte *)((byte*)_Pnode + 13); }

    internal static std.aaw** dpt(std.aaw* _Pnode)
    { return (std.aaw**)_Pnode; }

    internal static std.aaw** dpu(std.aaw* _Pnode)
    { return (std.aaw**)((byte*)_Pnode + 4); }

    internal static std.aaw** dpv(std.aaw* _Pnode)
    { return (std.aaw**)((byte*)_Pnode + 8); }

    internal static std.aat* dpw(std.aaw* _Pnode)
    { return (std.aat*)((byte*)_Pnode + 16); }

    internal static std.aba* dpy(std.aba* iterator, std.aav* _Pnode, std.aau* _Plist)
    { *(std.aav**)iterator = _Pnode;
        return iterator; }

    internal static std.aay* dpz(std.aay* iterator, std.aaw* _Pnode, std.aax* _Plist)
    { *(std.aaw**)iterator = _Pnode;
        return iterator; }

    internal static std.aat* dqd(std.aat* _Val)
    { return _Val; }

    /// <summary>
    /// When the word at offset 20 is at least 16, the characters sit in a separate buffer whose
    /// pointer is at offset 0; below 16 they are stored inline from offset 0. For example, a value
    /// of 15 yields the string's own address, and a value of 31 yields the stored pointer.
    /// </summary>
    internal static std.bx* bmd(std.dj* str, std.bx* iterator)
    { sbyte* data;
        if (16u <= *(uint*)((byte*)str + 20)) data = *(sbyte**)str; else data = (sbyte*)str;
        *(sbyte**)iterator = data;
        return iterator; }

    /// <summary>
    /// Makes the same buffer choice as bmd, then adds the length at offset 16, so a 5-character
    /// inline string gives its own address plus 5. bmd and bme together bound a begin-to-end range
    /// that dqe and dqf walk.
    /// </summary>
    internal static std.bx* bme(std.dj* str, std.bx* iterator)
    { sbyte* data;
        if (16u <= *(uint*)((byte*)str + 20)) data = *(sbyte**)str; else data = (sbyte*)str;
        *(sbyte**)iterator = data + *(int*)((byte*)str + 16);
        return iterator; }

    /// <summary>
    /// Moves the iterator one byte forward in place.
    /// </summary>
    internal static std.bx* dqe(std.bx* iterator)
    { (*(sbyte**)iterator)++;
        return iterator; }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dqf(std.bx* iterator, std.bx* _Right)
    { return (*(int*)iterator != *(int*)_Right ? (byte)1 : (byte)0) != 0; }

    /// <summary>
    /// Assigning through this iterator appends the byte to the held vector via dqj. dqh and dqi
    /// return the iterator unchanged, so dereference and increment do nothing and every assignment
    /// appends.
    /// </summary>
    internal static std.aao* dqg(std.aao* iterator, sbyte* _Val)
    { Module1.dqj(*(std.hf**)iterator, _Val);
        return iterator; }

    internal static std.aao* dqh(std.aao* iterator)
    { return iterator; }

    internal static std.aao* dqi(std.aao* iterator)
    { return iterator; }

    /// <summary>
    /// Appends one byte at the vector's end. The two branches differ on whether _Val points into
    /// the vector's own storage; if it does, its position is saved as an offset before bnt can run,
    /// because the element must be located again from the begin word afterwards.
    /// </summary>
    internal static void dqj(std.hf* vector, sbyte* _Val)
    { uint last = *(uint*)((byte*)vector + 4);
        // inside is true only for begin <= _Val < end; an address equal to end counts as outside.
        bool inside = (uint)_Val < last && *(uint*)vector <= (uint)_Val;
        if (inside)
        { uint offset = (uint)(_Val - *(sbyte**)vector);
            // bnt is called with 1 only when end has reached the limit word at offset 8, that is,
            // when no spare slot is left.
            if (last == *(uint*)((byte*)vector + 8)) Module1.bnt(vector, 1u);
            // The source is rebuilt from the begin word read after bnt, so the copy reads the
            // current buffer even if that call replaced it. For example, with begin at 1000 and
            // _Val at 1003, the offset is 3 and the byte is read at the new begin plus 3.
            sbyte* source = *(sbyte**)vector + (int)offset;
            sbyte* _Newptr = *(sbyte**)((byte*)vector + 4);
            sbyte* _Oldptr = _Newptr;
            // If the byte write throws, the finally block calls delete with the destination as
            // both arguments; on success, end is then moved one byte forward.
            bool done = false;
            try { if (_Newptr != null) { *_Newptr = *source; } done = true; }
            finally { if (!done) { Module1.delete((void*)_Oldptr, (void*)_Newptr); } }
            *(int*)((byte*)vector + 4) = *(int*)((byte*)vector + 4) + 1; }
        else
        { if (last == *(uint*)((byte*)vector + 8)) Module1.bnt(vector, 1u);
            // In the outside case _Val is read directly after any bnt call, since it does not
            // point into the vector's storage.
            sbyte* _Newptr = *(sbyte**)((byte*)vector + 4);
            if (_Newptr != null) { *_Newptr = *_Val; }
            *(int*)((byte*)vector + 4) = *(int*)((byte*)vector + 4) + 1; } }

    /// <summary>
    /// Uses the same range test as dqj: true only for addresses from begin up to, but not
    /// including, end.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dqk(std.hf* vector, sbyte * _Ptr)
    { return ((uint)_Ptr < *(uint*)((byte*)vector + 4) && *(uint*)vector <= (uint)_Ptr ? (byte)1 : (byte)0) != 0; }

    internal static void dql(std.hf* vector, sbyte* first, sbyte* last)
    { }

    /// <summary>
    /// dqm, dqp and dqr return their argument unchanged.
    /// </summary>
    internal static sbyte * dqm(sbyte * _Val)
    { return _Val; }

    /// <summary>
    /// dqn, dqq and dqu copy one byte into a non-null slot and call delete on that slot if the copy
    /// throws; dqo, dqs and dqt do the same copy without the guard. None of them reads the
    /// allocator argument.
    /// </summary>
    internal static void dqn(std.hu* allocator, sbyte* _Ptr, sbyte * value)
    { sbyte * _Oldptr = _Ptr;
        bool done = false;
        try
        { if (_Ptr != null) { *_Ptr = *value; } done = true; }
        finally
        { if (!done) { Module1.delete((void*)_Oldptr, (void*)_Ptr); } } }

    internal static void dqo(std.hu* allocator, sbyte* _Ptr, sbyte * value)
    { if (_Ptr != null) { *_Ptr = *value; } }

    internal static sbyte* dqp(sbyte * _Arg)
    { return _Arg; }

    internal static void dqq(std.hs* _Al, sbyte* _Ptr, sbyte * value)
    { sbyte * _Oldptr = _Ptr;
        bool done = false;
        try
        { if (_Ptr != null) { *_Ptr = *value; } done = true; }
        finally
        { if (!done) { Module1.delete((void*)_Oldptr, (void*)_Ptr); } } }

    internal static sbyte * dqr(sbyte * _Arg)
    { return _Arg; }

    internal static void dqs(std.hs* _Al, sbyte* _Ptr, sbyte * value)
    { if (_Ptr != null) { *_Ptr = *value; } }

    internal static void dqt(std.hs* allocator, sbyte* _Ptr, sbyte * _Val)
    { if (_Ptr != null) { *_Ptr = *_Val; } }

    internal static void dqu(std.hs* allocator, sbyte* _Ptr, sbyte * value)
    { sbyte * _Oldptr = _Ptr;
        bool done = false;
        try
        { if (_Ptr != null) { *_Ptr = *value; } done = true; }
        finally
        { if (!done) { Module1.delete((void*)_Oldptr, (void*)_Ptr); } } }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dqv() { int known;
        if (Module1.__native_dllmain_reason == uint.MaxValue) known = 0; else known = 1; return (byte)known != 0; }

    /// <summary>
    /// dqw tests for reason 1, and dqx tests for reason 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dqw()
    { return (Module1.__native_dllmain_reason == 1u ? (byte)1 : (byte)0) != 0; }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dqx()
    { return (Module1.__native_dllmain_reason == 0u ? (byte)1 : (byte)0) != 0; }

    /// <summary>
    /// When no reason is recorded, dqy returns true; otherwise it is true only for reasons other
    /// than 1 and 0. For example, reason 2 gives true and reason 1 gives false.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dqy() { int known;
        if (Module1.__native_dllmain_reason == uint.MaxValue) known = 0; else known = 1; if ((byte)known == 0) return true; int result;
        if (Module1.__native_dllmain_reason != 1u && Module1.__native_dllmain_reason != 0u) result = 1; else result = 0; return (byte)result != 0; }

    /// <summary>
    /// Both exceptions are attached: innerException is the failure that started cleanup, and
    /// nestedException is the one cleanup itself raised, which may be null.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
    { throw new g.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException); }

    internal static void ThrowModuleLoadException(string errorMessage)
    { throw new g.ModuleLoadException(errorMessage); }

    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
    { throw new g.ModuleLoadException(errorMessage, innerException); }

    /// <summary>
    /// Registers the handler with the shared ModuleUninitializer; InitializeUninitializer uses this
    /// to hook DomainUnload.
    /// </summary>
    internal static void AddUninitializeHandler(System.EventHandler handler)
    { g.ModuleUninitializer._ModuleUninitializer.AddHandler(handler); }

    /// <summary>
    /// Rebuilds a Guid from the 16-byte native layout, reading a 4-byte field, two 2-byte fields
    /// and eight single bytes in that order, with the platform's byte order for the multi-byte
    /// fields.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static System.Guid drc(_GUID * guid)
    { byte* bytes = (byte*)guid;
        return new System.Guid(*(uint*)bytes, *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]); }

    /// <summary>
    /// Has the cookie-callback signature, but only keeps a boxed value alive and returns 0; the
    /// cookie is never read.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static int DoNothing(void * cookie)
    { System.GC.KeepAlive((object)int.MaxValue); return 0; }

    /// <summary>
    /// True when per-process setup is still pending (drg holds and InitializedPerProcess is false),
    /// or when native setup is pending (drh holds, InitializedNative is false and the startup state
    /// is uninitialized). &amp;&amp; binds tighter than ||, so each group is tested on its own.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool dri() { int result;
        if (Module1.drg() && !Module1.InitializedPerProcess || Module1.drh() && !Module1.InitializedNative && Module1.__native_startup_state == __enative_startup_state.__uninitialized) result = 1; else result = 0; return (byte)result != 0; }

    /// <summary>
    /// Reports the stored flag beg without changing it.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool drj()
    { return Module1.beg; }

    /// <summary>
    /// drl and drm reset ModuleLoaded and UnloadStarted to 0; DomainUnload acts only when
    /// ModuleLoaded is nonzero and UnloadStarted is still 0.
    /// </summary>
    internal static void drl()
    { Module1.ModuleLoaded = 0; }

    internal static void drm()
    { Module1.UnloadStarted = 0; }

    /// <summary>
    /// drn clears bds, and dro, drp, drq and drr set four Progress fields back to Uninitialized.
    /// </summary>
    internal static void drn()
    { Module1.bds = false; }

    internal static void dro()
    { Module1.bea = g.Progress.State.Uninitialized; }

    internal static void drp()
    { Module1.bdv = g.Progress.State.Uninitialized; }

    internal static void drq()
    { Module1.bed = g.Progress.State.Uninitialized; }

    internal static void drr()
    { Module1.bdq = g.Progress.State.Uninitialized; }

    /// <summary>
    /// Each stage first replaces the root's message, so a failure past this point reports the
    /// default-domain text instead of the general text set by InitializeLanguageSupport.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void InitializeDefaultAppDomain(g.LanguageSupport * support)
    { Module1.SetRootTarget((gcroot*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n"); Module1.InitializeDefaultDomain(); }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void InitializeUninitializer(g.LanguageSupport * support)
    { Module1.SetRootTarget((gcroot*)support, "The C++ module failed to load during registration for the unload events.\n"); Module1.AddUninitializeHandler(new System.EventHandler(Module1.DomainUnload)); }

    /// <summary>
    /// Runs the app-domain exit callbacks through _app_exit_callback. DomainUnload and
    /// CleanupFailedLoad call it before deciding whether to tear down the default domain.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static void UninitializeAppDomain()
    { Module1._app_exit_callback(); }

    /// <summary>
    /// Shutdown: exit callbacks first, then the C runtime is torn down only if NativeStartedByModule was set. The
    /// startup state returns to uninitialized so a later start can run again.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static int UninitializeDefaultDomainCallback(void * cookie)
    { Module1._exit_callback();
        Module1.InitializedPerProcess = false;
        if (Module1.NativeStartedByModule) { Module1._cexit(); Module1.__native_startup_state = __enative_startup_state.__uninitialized; Module1.NativeStartedByModule = false; }
        // InitializedNative is cleared on every call, whether or not the C runtime was torn down.
        Module1.InitializedNative = false;
        return 0; }

    /// <summary>
    /// Runs on unload at most once. The exchange on UnloadStarted lets only the first caller in, and only
    /// when ModuleLoaded is nonzero.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    internal static void DomainUnload(object source, System.EventArgs arguments)
    { if (Module1.ModuleLoaded != 0 && System.Threading.Interlocked.Exchange(ref Module1.UnloadStarted, 1) == 0)
        { bool lastUnload = System.Threading.Interlocked.Decrement(ref Module1.LoadCount) == 0;
            // The exit callbacks run before UninitializeDefaultDomain, which runs only for the caller
            // whose decrement brought LoadCount to zero.
            Module1.UninitializeAppDomain();
            if (lastUnload) { Module1.UninitializeDefaultDomain(); } } }

    /// <summary>
    /// Undoes the LoadCount increment after a failed load. A second failure during cleanup is thrown
    /// together with the first.
    /// </summary>
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void CleanupFailedLoad(g.LanguageSupport * support, System.Exception innerException)
    { try
        { bool lastUnload = System.Threading.Interlocked.Decrement(ref Module1.LoadCount) == 0; Module1.UninitializeAppDomain();
            // Uses the same order as DomainUnload: this domain's exit callbacks first, and
            // default-domain teardown only for the load that was last. A failure here is rethrown
            // through ThrowNestedModuleLoadException, with null as the nested exception when the
            // thrown object is not a System.Exception.
            if (lastUnload) { Module1.UninitializeDefaultDomain(); } }
        catch (System.Exception nestedException) { Module1.ThrowNestedModuleLoadException(innerException, nestedException); }
        catch { Module1.ThrowNestedModuleLoadException(innerException, null); } }

    /// <summary>
    /// Allocates the GC handle that the load path uses to carry its current failure message.
    /// ModuleConstructor frees it through DestroyLanguageSupport in a finally block, so the handle
    /// is released even when loading throws.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static g.LanguageSupport * CreateLanguageSupport(g.LanguageSupport * support)
    { Module1.AllocateRoot((gcroot*)support);
        return support; }

    [System.Security.SecurityCritical]
    internal static void DestroyLanguageSupport(g.LanguageSupport * support)
    { Module1.FreeRoot((gcroot*)support); }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void InitializeLanguageSupport(g.LanguageSupport * support)
    { bool counted = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        { Module1.SetRootTarget((gcroot*)support, "The C++ module failed to load.\n");
            // The increment and the setting of counted sit in a finally inside a constrained region, so
            // both happen or neither does. The catch blocks rely on counted to know whether LoadCount must be
            // undone.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions(); try { }
            finally { System.Threading.Interlocked.Increment(ref Module1.LoadCount); counted = true; }
            // InitializeModule runs only after LoadCount has been counted, so a failure inside it
            // goes through CleanupFailedLoad before the ModuleLoadException is thrown with
            // whatever text the root holds at that moment.
            Module1.InitializeModule(support); }
        catch (System.Exception exception) { if (counted) Module1.CleanupFailedLoad(support, exception); Module1.ThrowModuleLoadException(Module1.GetRootString((gcroot*)support), exception); }
        catch { if (counted) Module1.CleanupFailedLoad(support, null); Module1.ThrowModuleLoadException(Module1.GetRootString((gcroot*)support), null); } }

    /// <summary>
    /// Allocates a normal GCHandle with no target and keeps its raw value in the root's first word;
    /// SetRootTarget, GetRootString and FreeRoot all convert that word back into the same handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static gcroot * AllocateRoot(gcroot * root)
    { System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(void**)root = handle.ToPointer();
        return root; }

    /// <summary>
    /// Frees the handle and nulls the word, so the root must not be used again until AllocateRoot
    /// runs.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void FreeRoot(gcroot * root)
    { System.IntPtr pointer = new System.IntPtr(*(void**)root); System.Runtime.InteropServices.GCHandle gcHandle;
        gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Free();
        *(void**)root = null; }

    /// <summary>
    /// Only the handle's target changes; the handle value stored in the root stays the same.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static gcroot * SetRootTarget(gcroot * root, string t)
    { System.IntPtr pointer = new System.IntPtr(*(void**)root); System.Runtime.InteropServices.GCHandle gcHandle;
        gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Target = t;
        return root; }

    /// <summary>
    /// SetRootTarget stores only strings and AllocateRoot starts the target as null, so this cast
    /// yields a string or null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static string GetRootString(gcroot * root)
    { System.IntPtr pointer = new System.IntPtr(*(void**)root); System.Runtime.InteropServices.GCHandle gcHandle;
        gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return ((string)gcHandle.Target); }

    /// <summary>
    /// Returns the stored handle boxed as a GCHandle, or null when LockHandle is null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static System.ValueType GetLockHandle()
    { if (Module1.LockHandle != null) { System.IntPtr pointer = new System.IntPtr(Module1.LockHandle);
            return System.Runtime.InteropServices.GCHandle.FromIntPtr(pointer); }
        return null; }

    /// <summary>
    /// Clears LockHandle before AllocateLockHandle runs with the new object.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void SetLockObject(object value)
    { Module1.LockHandle = null;
        Module1.AllocateLockHandle(value); }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool LockObjectExists()
    { return Module1.GetLockObject() != null; }

    /// <summary>
    /// The first user, or any user after the object was released, creates a fresh object and resets
    /// the count to 0 before the increment, so after that call the count is 1.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void AddLockUser()
    { if (!Module1.LockObjectExists()) { Module1.SetLockObject(new object());
            Module1.LockUserCount = 0; }
        Module1.LockUserCount++; }

    /// <summary>
    /// The user whose decrement brings the count to zero releases the object through FreeLockHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void RemoveLockUser()
    { Module1.LockUserCount--;
        if (Module1.LockUserCount == 0) Module1.FreeLockHandle(); }

    /// <summary>
    /// EnterLock and ExitLock fetch the object through GetLockObject on each call and do not check
    /// that it exists; TryEnterLock and TryExitLock check LockObjectExists first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void EnterLock()
    { System.Threading.Monitor.Enter(Module1.GetLockObject()); }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ExitLock()
    { System.Threading.Monitor.Exit(Module1.GetLockObject()); }

    /// <summary>
    /// Enters the monitor only if the lock object exists. A true result must be matched by TryExitLock.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryEnterLock() { bool locked = false;
        if (Module1.LockObjectExists()) { Module1.EnterLock();
            locked = true; } return locked; }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryExitLock() { bool unlocked = false;
        if (Module1.LockObjectExists()) { Module1.ExitLock();
            unlocked = true; } return unlocked; }

    /// <summary>
    /// Adds a user and reports whether the lock object is now present; the two _initatexit methods
    /// set up their lists only when this is true.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool InitializeLock()
    { Module1.AddLockUser(); return Module1.LockObjectExists(); }

    /// <summary>
    /// Each InitializeLock call is matched by one ReleaseLock so that the user count can return to
    /// zero.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ReleaseLock()
    { Module1.RemoveLockUser(); }

    /// <summary>
    /// Appends func, under the module lock, to an exit-callback list described by a size counter in
    /// entries and encoded begin and end pointers. Returns 0 when func was stored, and -1 when func
    /// is null, when no lock object exists, or when memory could not be obtained.
    /// </summary>
    [System.Security.SecurityCritical]
    internal static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void> * * __ponexitend_e, delegate*<void> * * __ponexitbegin_e)
    { delegate*<void> registered = null;
        if (func == null) return -1;
        if (Module1.TryEnterLock())
        { try
            { try
                { delegate*<void> * begin = (delegate*<void> *)Module1.DecodePointer(*__ponexitbegin_e);
                    delegate*<void> * end = (delegate*<void> *)Module1.DecodePointer(*__ponexitend_e);
                    // Each slot is 4 bytes, so usedBytes / 4 is the number of stored entries.
                    int usedBytes = (int)((byte*)end - (byte*)begin);
                    // Growth happens only when the list is full. With 32 slots and 31 used, 31 <
                    // 31 is false and the new entry takes the last slot; with 32 used, 31 < 32 is
                    // true and the block grows first.
                    if (*__pexit_list_size - 1 < (uint)usedBytes >> 2)
                    { try
                        { uint sizeInBytes = *__pexit_list_size * 4;
                            uint growth;
                            // The block grows by its current byte size, capped at 2048 bytes: 128
                            // bytes becomes 256, while 4096 bytes becomes 6144.
                            if (sizeInBytes < 2048u) growth = sizeInBytes; else growth = 2048u;
                            System.IntPtr block = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new System.IntPtr((void*)begin), new System.IntPtr((int)(sizeInBytes + growth)));
                            // end is placed usedBytes into the new block, because after
                            // ReAllocHGlobal the old addresses need not describe the block any
                            // more.
                            end = (delegate*<void> *)((byte*)block.ToPointer() + usedBytes);
                            begin = (delegate*<void> *)block.ToPointer();
                            uint count = *__pexit_list_size;
                            uint increment;
                            // The entry count grows by the same amount as the bytes, since
                            // min(count, 512) entries equals min(count * 4, 2048) bytes; 32 slots
                            // become 64.
                            if (512u < count) increment = 512u; else increment = count;
                            *__pexit_list_size = count + increment; }
                        catch (System.OutOfMemoryException)
                        { System.IntPtr block = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(new System.IntPtr((void*)begin), new System.IntPtr((int)(*__pexit_list_size * 4 + 16)));
                            // This fallback asks only for the 4 more entries it records below. begin and end
                            // still hold their old addresses here, so their difference is the used
                            // size.
                            end = (delegate*<void> *)((byte*)block.ToPointer() + ((byte*)end - (byte*)begin));
                            begin = (delegate*<void> *)block.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 4; } }
                    *end = func;
                    end++;
                    registered = func;
                    *__ponexitbegin_e = (delegate*<void> *)Module1.EncodePointer((void*)begin);
                    *__ponexitend_e = (delegate*<void> *)Module1.EncodePointer((void*)end); }
                catch (System.OutOfMemoryException) { } }
            finally
            { Module1.TryExitLock(); } }
        int result;
        // registered stays null on every early exit and after a swallowed OutOfMemoryException,
        // which is how those cases end as -1.
        if (registered == null) result = -1; else result = 0;
        return result; }

    /// <summary>
    /// Starts the module list with 128 bytes, room for 32 four-byte entries, with begin equal to
    /// end so the list is empty. Returns 1 only when InitializeLock found a lock object; otherwise
    /// the list fields are left untouched and 0 is returned.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static int _initatexit_m()
    { int result = 0;
        if (Module1.InitializeLock()) { System.IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(128); Module1.__onexitbegin_m = (delegate*<void> *)Module1.EncodePointer(block.ToPointer()); Module1.__onexitend_m = Module1.__onexitbegin_m; Module1.__exit_list_size = 32u; result = 1; }
        return result; }

    /// <summary>
    /// Performs the same setup for the app-domain list, but returns 1 even when the lock object is
    /// missing and nothing was allocated.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    { if (Module1.InitializeLock()) { System.IntPtr block = System.Runtime.InteropServices.Marshal.AllocHGlobal(128); Module1.__onexitbegin_app_domain = (delegate*<void> *)Module1.EncodePointer(block.ToPointer()); Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain; Module1.__exit_list_size_app_domain = 32u; } return 1; }

    /// <summary>
    /// Returns the handle of the module that defines g.ThisModule; dtb resolves tokens against it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static System.ModuleHandle dta()
    { return typeof(g.ThisModule).Module.ModuleHandle; }

    /// <summary>
    /// The module's constructor: runs the load path when lt is loaded.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void ModuleConstructor()
    { g.LanguageSupport support;
        Module1.CreateLanguageSupport(&support);
        try { Module1.InitializeLanguageSupport(&support); }
        finally { Module1.DestroyLanguageSupport(&support); } }

    /// <summary>
    /// Treats the bits of methodToken as a metadata token, resolves it within this module and
    /// returns the native entry point of that method. A value that is not a method token of this
    /// module makes ResolveMethodHandle throw.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static delegate*<void *> dtb(delegate*<void *> methodToken) { System.IntPtr functionPointer; System.RuntimeMethodHandle methodHandle;
        System.ModuleHandle moduleHandle = Module1.dta(); methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
        functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void *>)functionPointer.ToPointer(); }
}

namespace lt {
/// <summary>
/// Wraps a native hash held in a 20-byte block of its own; ptr hands out that block, which stays
/// valid only until Dispose.
/// </summary>
public unsafe class sha1_hash : System.IDisposable { private libtorrent.sha1_hash* hash_;
    private bool _disposed;

    /// <summary>
    /// Copies the 20 bytes into a block of its own, which Dispose frees.
    /// </summary>
    internal sha1_hash(libtorrent.sha1_hash* hash)
    { hash_ = (libtorrent.sha1_hash*)Module1.@new(20u);
        *hash_ = *hash; }

    internal libtorrent.sha1_hash* ptr()
    { return hash_; }

    /// <summary>
    /// ReleaseHash is guarded by _disposed, so a second Dispose does not free the block again;
    /// FinalizeHash, used when disposing is false, has no such check and does not set the flag.
    /// </summary>
    private void ReleaseHash()
    { if (!_disposed)
        { Module1.delete((void*)hash_); _disposed = true; } }

    private void FinalizeHash()
    { Module1.delete((void*)hash_); }

    [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    { if (disposing) { ReleaseHash(); }
        else
        { FinalizeHash(); } }

    public void Dispose()
    { Dispose(true);
        System.GC.SuppressFinalize(this); }
}

/// <summary>
/// Owns a 328-byte native copy of the parameters it was built from; the properties read and write
/// that copy at fixed offsets.
/// </summary>
public unsafe class add_torrent_params : System.IDisposable
    { internal add_torrent_params(libtorrent.add_torrent_params* @params)
    { libtorrent.add_torrent_params* created; bool _complete = false;
        // The block is freed in the finally only if CopyAddTorrentParams throws; when @new returns
        // null, params_ ends up null and the object holds no native data.
        libtorrent.add_torrent_params* allocated = (libtorrent.add_torrent_params*)Module1.@new(328u);
        try
        { if (allocated != null)
            { created = Module1.CopyAddTorrentParams(allocated, @params); _complete = true; }
            else
            { created = null;
                _complete = true; } }
        finally
        { if (!_complete)
            { Module1.delete((void*)allocated); } }
        params_ = created; }


    private byte[] _resumeData;
    /// <summary>
    /// Null when allocation returned null; ReleaseParams skips the teardown in that case.
    /// </summary>
    private libtorrent.add_torrent_params* params_;

    /// <summary>
    /// DestroyAddTorrentParams runs on the block before delete frees its memory, since that call
    /// still uses the block.
    /// </summary>
    private void ReleaseParams()
    { libtorrent.add_torrent_params* current = this.params_;
        if (current != null) { Module1.DestroyAddTorrentParams(current);
            Module1.delete((void*)current); } }

    /// <summary>
    /// name and save_path convert the native strings at offsets 48 and 72 into new managed strings
    /// on every read.
    /// </summary>
    public string name
    { get
        { return Module1.marshal_as((std.dj*)((byte*)this.params_ + 48)); } }

    public string save_path
    { get
        { return Module1.marshal_as((std.dj*)((byte*)this.params_ + 72)); } }

    /// <summary>
    /// Returns null when the pointer word at offset 4 is null; otherwise each read wraps that
    /// native pointer in a new torrent_info object.
    /// </summary>
    public torrent_info ti
    { get { libtorrent.torrent_info* info = *(libtorrent.torrent_info**)((byte*)this.params_ + 4);
            int present;
            if (info == null) present = 0; else present = 1; if ((byte)present != 0) return new torrent_info(info); return null; }
        // CopyTorrentInfo copies value's native data into a fresh 296-byte block, which is then
        // passed to ResetTorrentInfoHolder for the holder at offset 4. As in the constructor, the
        // block is freed only if the copy throws.
        set { bool _complete = false;
                libtorrent.torrent_info* created;
                libtorrent.torrent_info* allocated = (libtorrent.torrent_info*)Module1.@new(296u);
                try
                { if (allocated != null) { created = Module1.CopyTorrentInfo(allocated, (libtorrent.torrent_info*)value.ptr(), 0); _complete = true; } else { created = null; _complete = true; } }
                finally
                { if (!_complete) { Module1.delete((void*)allocated); } }
                Module1.ResetTorrentInfoHolder((boost.hb*)((byte*)this.params_ + 4), created); } }

        public byte[] resume_data
    { get
        { return _resumeData; }  }

    /// <summary>
    /// Reading truncates the 64-bit field at offset 272 to its low 32 bits, so a stored 0x100000005
    /// reads as 5; writing sign-extends the int, so -1 is stored as all 64 bits set.
    /// </summary>
    public int flags
    { get
        { return (int)(*(long*)((byte*)this.params_ + 272)); }
        set
        { *(long*)((byte*)this.params_ + 272) = value; } }

    /// <summary>
    /// Each read allocates a new sha1_hash holding its own copy of the 20 bytes at offset 280, and
    /// the caller is responsible for disposing it.
    /// </summary>
    public sha1_hash info_hash
    { get
        { return new sha1_hash((libtorrent.sha1_hash*)((byte*)this.params_ + 280)); } }

    /// <summary>
    /// Exposes the owned block; Dispose releases it, and the pointer must not be used after that.
    /// </summary>
    internal libtorrent.add_torrent_params* ptr()
    { return params_; }

    /// <summary>
    /// Only the disposing path releases native memory; Dispose(false) leaves the block in place.
    /// </summary>
    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    { if (disposing) { ReleaseParams(); } }

    public void Dispose()
    { Dispose(true);
        System.GC.SuppressFinalize(this); }
}
}

namespace msclr.interop
{ internal class context_node_base
{ public static bool _Needs_Context = true;
    /// <summary>
    /// The constructor does not touch _Needs_Context, which starts out true.
    /// </summary>
    public context_node_base() { } } }
