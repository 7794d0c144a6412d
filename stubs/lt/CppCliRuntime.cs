// Stand-in for the C++/CLI runtime's start-up code that a mixed-mode lt module carries: the
// start-up classes of namespace g, the module's start and exit state in Module1, its start stages
// (InitializeModule), its exit lists' callbacks, its lock object, and msclr's string marshalling
// (marshal_as).
// Not the maker's code; only what Module1 calls.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Holds one GCHandle, stored as a pointer.
/// </summary>
internal unsafe struct gcroot
{
    private void* handle;
}

namespace g
{
    /// <summary>
    /// Carries the message of the start stage that is running, in its gcroot.
    /// </summary>
    internal struct LanguageSupport
    {
        private gcroot message;
    }

    internal class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message) { }

        public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
    }

    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
        { NestedException = nestedException; }

        public Exception NestedException { get; }
    }

    internal sealed class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        /// <summary>
        /// The handler runs when the process exits.
        /// </summary>
        internal void AddHandler(EventHandler handler)
        { AppDomain.CurrentDomain.ProcessExit += handler; }
    }

    internal static class Progress
    {
        internal enum State
        {
            Uninitialized
        }
    }

    internal sealed class ThisModule { }
}

unsafe internal partial class Module1
{
    // Set once the module is loaded, and once its unload has begun; LoadCount counts loads.
    internal static int ModuleLoaded, UnloadStarted, LoadCount;
    // Users of the lock object.
    internal static int LockUserCount;
    internal static bool bds, InitializedPerProcess, beg, InitializedNative, NativeStartedByModule;
    internal static g.Progress.State bea, bdv, bed, bdq;
    // The lock object's GCHandle.
    internal static void* LockHandle;
    // The per-process exit list: encoded begin and end, capacity in entries.
    internal static delegate*<void>* __onexitbegin_m, __onexitend_m;
    internal static uint __exit_list_size;
    internal static delegate*<void>* __onexitbegin_app_domain, __onexitend_app_domain;
    internal static uint __exit_list_size_app_domain;

    internal static void AllocateLockHandle(object value)
    { Module1.LockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer(); }

    internal static object GetLockObject()
    { ValueType handle = Module1.GetLockHandle();
        return handle == null ? null : ((GCHandle)handle).Target; }

    internal static void FreeLockHandle()
    { GCHandle.FromIntPtr(new IntPtr(Module1.LockHandle)).Free();
        Module1.LockHandle = null; }

    /// <summary>
    /// The module's start stages, in order; then the module counts as loaded and its managed start
    /// as done.
    /// </summary>
    internal static void InitializeModule(g.LanguageSupport* support)
    { Module1.drl(); Module1.drm(); Module1.drn(); Module1.dro(); Module1.drp(); Module1.drq(); Module1.drr();
        Module1.InitializeDefaultAppDomain(support);
        Module1._initatexit_m();
        Module1._initatexit_app_domain();
        Module1.dnh(); Module1.dni(); Module1.dnj(); Module1.dnn(); Module1.dno(); Module1.dnp(); Module1.dnq();
        Module1.doh(); Module1.doi(); Module1.doj();
        Module1.InitializeUninitializer(support);
        Module1.ModuleLoaded = 1;
        Module1.InitializedPerProcess = true; }

    internal static void InitializeDefaultDomain()
    { Module1.DoNothing(null); }

    internal static void UninitializeDefaultDomain()
    { Module1.UninitializeDefaultDomainCallback(null); }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool drg()
    { return true; }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool drh()
    { return false; }

    internal static void _app_exit_callback()
    { Module1.RunExitList(ref Module1.__onexitbegin_app_domain, ref Module1.__onexitend_app_domain, ref Module1.__exit_list_size_app_domain); }

    internal static void _exit_callback()
    { Module1.RunExitList(ref Module1.__onexitbegin_m, ref Module1.__onexitend_m, ref Module1.__exit_list_size); }

    /// <summary>
    /// Runs the functions of an exit list, last first, then frees the list and gives up its use of
    /// the lock object. A list that is not set up, or already run, is left alone.
    /// </summary>
    private static void RunExitList(ref delegate*<void>* encodedBegin, ref delegate*<void>* encodedEnd, ref uint size)
    { if (size == 0) return;
        delegate*<void>* begin = (delegate*<void>*)Module1.DecodePointer(encodedBegin);
        delegate*<void>* end = (delegate*<void>*)Module1.DecodePointer(encodedEnd);
        try
        { while (--end >= begin) (*end)(); }
        finally
        { Marshal.FreeHGlobal(new IntPtr(begin));
            encodedBegin = encodedEnd = (delegate*<void>*)Module1.EncodePointer(null);
            size = 0;
            Module1.ReleaseLock(); } }

    /// <summary>
    /// A std::string as a string.
    /// </summary>
    internal static string marshal_as(std.dj* str)
    { std.bx begin;
        Module1.bmd(str, &begin);
        return new string(*(sbyte**)&begin, 0, (int)Module1.dox(str)); }
}
