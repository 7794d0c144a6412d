// Stand-in for the Microsoft C++ standard library types (32-bit layout) that Module1 uses through
// pointers, and the two library functions it calls: vector<char> growth (bnt) and the map
// iterator's increment (dpq). Not the maker's code.
namespace std
{
    /// <summary>allocator</summary>
    internal struct zl { }

    /// <summary>vector&lt;char&gt;: begin, end and capacity end in 32-bit slots at 0, 4 and 8.</summary>
    internal unsafe struct hf { private fixed int slots[3]; }

    /// <summary>back_insert_iterator over a vector</summary>
    internal unsafe struct aao { private void* container; }

    /// <summary>list</summary>
    internal unsafe struct aap { private void* head; }

    /// <summary>list iterator</summary>
    internal unsafe struct aaq { private void* node; }

    /// <summary>map</summary>
    internal unsafe struct aar { private void* head; }

    /// <summary>map iterator</summary>
    internal unsafe struct aas { private void* node; }

    /// <summary>map value (pair)</summary>
    internal struct aat { }

    /// <summary>list container base</summary>
    internal struct aau { }

    /// <summary>list node: next, previous, then the value at +8</summary>
    internal struct aav { }

    /// <summary>map node: left, parent, right, color, isnil at +13, then the value at +16</summary>
    internal struct aaw { }

    /// <summary>map container base</summary>
    internal struct aax { }

    /// <summary>map iterator</summary>
    internal unsafe struct aay { private void* node; }

    /// <summary>list iterator</summary>
    internal unsafe struct aba { private void* node; }

    /// <summary>string: 16-byte buffer, length at +16, capacity at +20</summary>
    internal unsafe struct dj { private fixed byte bytes[24]; }

    /// <summary>string iterator</summary>
    internal unsafe struct bx { private void* position; }

    /// <summary>allocator</summary>
    internal struct hu { }

    /// <summary>allocator</summary>
    internal struct hs { }
}

unsafe internal partial class Module1
{
    /// <summary>
    /// Makes room for n more bytes in a vector&lt;char&gt;, moving its bytes to a larger block
    /// when the capacity is short.
    /// </summary>
    internal static void bnt(std.hf* vector, uint n)
    { uint* slots = (uint*)vector;
        uint size = slots[1] - slots[0];
        uint capacity = slots[2] - slots[0];
        if (capacity - size >= n) return;
        uint grown = System.Math.Max(capacity + capacity / 2, size + n);
        byte* block = (byte*)Module1.@new(grown);
        System.Buffer.MemoryCopy((void*)slots[0], block, grown, size);
        Module1.delete((void*)slots[0]);
        slots[0] = (uint)block;
        slots[1] = (uint)block + size;
        slots[2] = (uint)block + grown; }

    /// <summary>
    /// Moves a map iterator to the next node in order; the end node (isnil) stays where it is.
    /// </summary>
    internal static void dpq(std.aay* iterator)
    { std.aaw* node = *(std.aaw**)iterator;
        if (*Module1.dps(node) != 0) return;
        if (*Module1.dps(*Module1.dpv(node)) == 0)
        { node = *Module1.dpv(node);
            while (*Module1.dps(*Module1.dpt(node)) == 0) node = *Module1.dpt(node); }
        else
        { std.aaw* parent;
            while (*Module1.dps(parent = *Module1.dpu(node)) == 0 && node == *Module1.dpv(parent)) node = parent;
            node = parent; }
        *(std.aaw**)iterator = node; }
}
