/*
 * Lays one double, two floats or two ints over the same eight bytes, so float1 and int1 share the
 * double's first four bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace AudioSynthesis.Synthesis
{
    [StructLayout(LayoutKind.Explicit)]
    public struct UnionData
    {
        [FieldOffset(0)]
        public Double double1;

        [FieldOffset(0)]
        public Single float1;

        [FieldOffset(4)]
        public Single float2;

        [FieldOffset(0)]
        public Int32 int1;

        [FieldOffset(4)]
        public Int32 int2;
    }
}
