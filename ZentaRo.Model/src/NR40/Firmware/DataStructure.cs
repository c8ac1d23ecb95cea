/*
 * Pairs a uint address and a uint length with a byte array, using sequential layout and one-byte
 * packing.
 */
using System;
using System.Runtime.InteropServices;

namespace ZentaRo.Model.Spec.NR40.Firmware
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class DataStructure
    {
        public uint Addr { get; set; }

        public uint DataLenght { get; set; }

        public byte[] Data { get; set; }
    }
} 
