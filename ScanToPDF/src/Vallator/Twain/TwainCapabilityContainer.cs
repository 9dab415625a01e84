using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Vallator.Twain
{
    /// <summary>
    /// The values read from a capability container (TW_ONEVALUE, TW_ENUMERATION, TW_RANGE or TW_ARRAY), as numbers.
    /// </summary>
    public class TwainCapabilityContainer
    {
        public TwainCapabilityContainer()
        {
            Values = new List<float>();
        }

        public TwOn ContainerType { get; set; }
        public TwTY ItemType { get; set; }
        public List<float> Values { get; private set; }
        public CapabilityRange Range { get; set; }
        public float CurrentValue { get; set; }
        public float DefaultValue { get; set; }

        public static TwainCapabilityContainer Read(TwOn containerType, IntPtr container)
        {
            TwainCapabilityContainer result = new TwainCapabilityContainer();
            result.ContainerType = containerType;
            result.ItemType = (TwTY)(ushort)Marshal.ReadInt16(container, 0);
            int size = ItemSize(result.ItemType);
            switch (containerType)
            {
                case TwOn.TWON_ONEVALUE:
                    result.CurrentValue = result.DefaultValue = ReadItem(container, 2, result.ItemType);
                    result.Values.Add(result.CurrentValue);
                    break;
                case TwOn.TWON_ENUMERATION:
                    {
                        int count = Marshal.ReadInt32(container, 2);
                        int current = Marshal.ReadInt32(container, 6);
                        int @default = Marshal.ReadInt32(container, 10);
                        for (int i = 0; i < count; i++)
                            result.Values.Add(ReadItem(container, 14 + i * size, result.ItemType));
                        if (current >= 0 && current < count)
                            result.CurrentValue = result.Values[current];
                        if (@default >= 0 && @default < count)
                            result.DefaultValue = result.Values[@default];
                        break;
                    }
                case TwOn.TWON_RANGE:
                    result.Range = new CapabilityRange
                    {
                        Min = ReadItem(container, 2, result.ItemType),
                        Max = ReadItem(container, 6, result.ItemType),
                        Step = ReadItem(container, 10, result.ItemType),
                    };
                    result.DefaultValue = ReadItem(container, 14, result.ItemType);
                    result.CurrentValue = ReadItem(container, 18, result.ItemType);
                    break;
                case TwOn.TWON_ARRAY:
                    {
                        int count = Marshal.ReadInt32(container, 2);
                        for (int i = 0; i < count; i++)
                            result.Values.Add(ReadItem(container, 6 + i * size, result.ItemType));
                        break;
                    }
                default:
                    throw new NotSupportedException("TWAIN container type " + containerType);
            }
            return result;
        }

        public static int ItemSize(TwTY itemType)
        {
            switch (itemType)
            {
                case TwTY.TWTY_INT8:
                case TwTY.TWTY_UINT8:
                    return 1;
                case TwTY.TWTY_INT16:
                case TwTY.TWTY_UINT16:
                case TwTY.TWTY_BOOL:
                    return 2;
                case TwTY.TWTY_INT32:
                case TwTY.TWTY_UINT32:
                case TwTY.TWTY_FIX32:
                    return 4;
                case TwTY.TWTY_FRAME:
                    return 16;
                case TwTY.TWTY_STR32:
                    return 34;
                case TwTY.TWTY_STR64:
                    return 66;
                case TwTY.TWTY_STR128:
                    return 130;
                case TwTY.TWTY_STR255:
                    return 256;
                default:
                    throw new NotSupportedException("TWAIN item type " + itemType);
            }
        }

        // Numeric items only; a frame or a string reads as NaN.
        public static float ReadItem(IntPtr container, int offset, TwTY itemType)
        {
            switch (itemType)
            {
                case TwTY.TWTY_INT8:
                    return (sbyte)Marshal.ReadByte(container, offset);
                case TwTY.TWTY_UINT8:
                    return Marshal.ReadByte(container, offset);
                case TwTY.TWTY_INT16:
                    return Marshal.ReadInt16(container, offset);
                case TwTY.TWTY_UINT16:
                case TwTY.TWTY_BOOL:
                    return (ushort)Marshal.ReadInt16(container, offset);
                case TwTY.TWTY_INT32:
                    return Marshal.ReadInt32(container, offset);
                case TwTY.TWTY_UINT32:
                    return (uint)Marshal.ReadInt32(container, offset);
                case TwTY.TWTY_FIX32:
                    return new TwFix32 { Whole = Marshal.ReadInt16(container, offset), Frac = (ushort)Marshal.ReadInt16(container, offset + 2) }.ToFloat();
                default:
                    return float.NaN;
            }
        }

        public static void WriteItem(IntPtr container, int offset, TwTY itemType, float value)
        {
            switch (itemType)
            {
                case TwTY.TWTY_INT8:
                case TwTY.TWTY_UINT8:
                    Marshal.WriteByte(container, offset, (byte)(int)value);
                    break;
                case TwTY.TWTY_INT16:
                case TwTY.TWTY_UINT16:
                case TwTY.TWTY_BOOL:
                    Marshal.WriteInt16(container, offset, (short)(int)value);
                    break;
                case TwTY.TWTY_INT32:
                case TwTY.TWTY_UINT32:
                    Marshal.WriteInt32(container, offset, (int)(long)value);
                    break;
                case TwTY.TWTY_FIX32:
                    TwFix32 fix = TwFix32.FromFloat(value);
                    Marshal.WriteInt16(container, offset, fix.Whole);
                    Marshal.WriteInt16(container, offset + 2, (short)fix.Frac);
                    break;
                default:
                    throw new NotSupportedException("TWAIN item type " + itemType);
            }
        }
    }
}
