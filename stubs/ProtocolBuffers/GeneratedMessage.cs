// Replaces the protobuf-csharp-port runtime (written for this project): the base of the generated message
// classes. A message keeps one slot per field of its table (null while unset; a PopsicleList for a repeated
// field), reads unset fields as their defaults, and writes and parses the protobuf wire format through
// Google.Protobuf's CodedOutputStream and CodedInputStream. Messages are immutable once built or parsed.
using System;
using System.Collections.Generic;
using Google.Protobuf;
using Google.ProtocolBuffers.Collections;

namespace Google.ProtocolBuffers
{
    /// <summary>The non-generic part of every message: storage and wire format.</summary>
    public abstract class MessageBase
    {
        internal readonly FieldTable Table;
        internal readonly object[] Values;
        internal bool IsFrozen;

        protected MessageBase(FieldTable table)
        {
            Table = table;
            Values = new object[table.Count];
        }

        /// <summary>The message in the protobuf wire format.</summary>
        public byte[] ToByteArray()
        {
            var bytes = new byte[ComputeSize()];
            var output = new CodedOutputStream(bytes);
            WriteTo(output);
            output.CheckNoSpaceLeft();
            return bytes;
        }

        internal int ComputeSize()
        {
            int size = 0;
            for (int i = 0; i < Values.Length; i++)
            {
                object value = Values[i];
                if (value == null) continue;
                FieldSpec spec = Table[i];
                int tagSize = CodedOutputStream.ComputeTagSize(spec.Number);
                if (spec.IsRepeated)
                {
                    foreach (object item in (System.Collections.IEnumerable)value)
                        size += tagSize + spec.SizeOf(item);
                }
                else
                {
                    size += tagSize + spec.SizeOf(value);
                }
            }
            return size;
        }

        internal void WriteTo(CodedOutputStream output)
        {
            for (int i = 0; i < Values.Length; i++)
            {
                object value = Values[i];
                if (value == null) continue;
                FieldSpec spec = Table[i];
                if (spec.IsRepeated)
                {
                    foreach (object item in (System.Collections.IEnumerable)value)
                    {
                        output.WriteTag(spec.Number, spec.WireType);
                        spec.Write(output, item);
                    }
                }
                else
                {
                    output.WriteTag(spec.Number, spec.WireType);
                    spec.Write(output, value);
                }
            }
        }

        /// <summary>Reads the wire format into this (unfrozen) message; fields the table does not know are skipped.</summary>
        internal void MergeFrom(byte[] data)
        {
            var input = new CodedInputStream(data);
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                int index = Table.IndexOf(WireFormat.GetTagFieldNumber(tag));
                if (index < 0)
                {
                    input.SkipLastField();
                    continue;
                }
                FieldSpec spec = Table[index];
                WireFormat.WireType wireType = WireFormat.GetTagWireType(tag);
                if (wireType == spec.WireType)
                {
                    object value = spec.Read(input);
                    if (spec.IsRepeated) ListAt(index).AddObject(value);
                    else Values[index] = value;
                }
                else if (spec.Packable && wireType == WireFormat.WireType.LengthDelimited)
                {
                    var packed = new CodedInputStream(input.ReadBytes().ToByteArray());
                    IFreezableList list = ListAt(index);
                    while (!packed.IsAtEnd)
                        list.AddObject(spec.Read(packed));
                }
                else
                {
                    input.SkipLastField();
                }
            }
        }

        /// <summary>The list of a repeated field, made on first use.</summary>
        internal IFreezableList ListAt(int index)
        {
            var list = (IFreezableList)Values[index];
            if (list == null)
            {
                list = Table[index].NewList();
                Values[index] = list;
            }
            return list;
        }

        internal void Freeze()
        {
            if (IsFrozen) return;
            IsFrozen = true;
            for (int i = 0; i < Values.Length; i++)
            {
                var list = Values[i] as IFreezableList;
                if (list != null) list.MakeReadOnly();
            }
        }

        /// <summary>An unfrozen copy with its own lists (the builder's copy-on-write after Build).</summary>
        internal void CopyFrom(MessageBase other)
        {
            for (int i = 0; i < Values.Length; i++)
            {
                var list = other.Values[i] as IFreezableList;
                Values[i] = list != null ? list.CopyUnfrozen() : other.Values[i];
            }
        }
    }

    /// <summary>
    /// Base of a generated message class: <c>public sealed class CCX : GeneratedMessage&lt;CCX, CCX.Builder&gt;</c> with a
    /// static <see cref="FieldTable"/>, a public constructor passing it on, and one-line properties over the helpers below
    /// (the argument is the field's position in the table).
    /// </summary>
    public abstract class GeneratedMessage<TMessage, TBuilder> : MessageBase
        where TMessage : GeneratedMessage<TMessage, TBuilder>, new()
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>, new()
    {
        protected GeneratedMessage(FieldTable table) : base(table)
        {
        }

        /// <summary>The message with every field unset.</summary>

        public static TBuilder CreateBuilder() => new TBuilder();

        public static TMessage ParseFrom(byte[] data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            var message = new TMessage();
            message.MergeFrom(data);
            message.Freeze();
            return message;
        }

        /// <summary>A singular field's value, or its default while unset.</summary>
        protected T Get<T>(int index) => (T)(Values[index] ?? Table[index].Default);

        /// <summary>Whether a singular field is set.</summary>
        protected bool Has(int index) => Values[index] != null;

        /// <summary>A repeated field's values (read-only once the message is built or parsed).</summary>
        protected IList<T> GetList<T>(int index) => (IList<T>)Values[index] ?? PopsicleList<T>.Empty;

        protected int GetCount(int index) => Values[index] == null ? 0 : ((IFreezableList)Values[index]).Count;

        /// <summary>One value of a repeated field.</summary>
        protected T GetAt<T>(int index, int item) => GetList<T>(index)[item];
    }
}
