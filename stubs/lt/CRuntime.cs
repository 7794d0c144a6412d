// Stand-in for the C runtime and Win32 that the native build of lt links against: operator new
// and delete, EncodePointer and DecodePointer, _cexit, and the runtime's start-up variables.
// Not the maker's code; only what Module1 calls.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Win32's GUID as laid out in memory: 16 bytes.
/// </summary>
internal unsafe struct _GUID
{
    private fixed byte bytes[16];
}

internal enum __enative_startup_state
{
    __uninitialized
}

unsafe internal partial class Module1
{
    // uint.MaxValue: no DllMain reason recorded.
    internal static uint __native_dllmain_reason = uint.MaxValue;

    internal static __enative_startup_state __native_startup_state;

    // Win32 mixes pointers with a per-process secret; here a random cookie is xor-ed in.
    private static readonly nuint pointerCookie = (nuint)Random.Shared.NextInt64();

    internal static void* @new(uint size)
    { return NativeMemory.Alloc(size); }

    internal static void delete(void* block)
    { NativeMemory.Free(block); }

    /// <summary>
    /// Placement delete: the memory belongs to the caller, so nothing is freed.
    /// </summary>
    internal static void delete(void* block, void* place)
    { }

    internal static void* EncodePointer(void* pointer)
    { return (void*)((nuint)pointer ^ pointerCookie); }

    internal static void* DecodePointer(void* pointer)
    { return (void*)((nuint)pointer ^ pointerCookie); }

    /// <summary>
    /// The native runtime's own exit work; no native runtime runs here, so there is none.
    /// </summary>
    internal static void _cexit()
    { }
}
