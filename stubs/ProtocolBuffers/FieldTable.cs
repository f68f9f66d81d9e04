// Replaces the protobuf-csharp-port runtime (written for this project): the field table a message class
// declares. Each entry gives the field's number, its .proto name, its kind, whether it is repeated and its
// default; the message and builder bases do all per-field work (storage, defaults, wire format) from it.
using System;
using System.Collections.Generic;
using Google.Protobuf;
using Google.ProtocolBuffers.Collections;

namespace Google.ProtocolBuffers
{
    /// <summary>The kinds of field the game's messages use.</summary>
    public enum FieldKind
    {
        Int32,
        Int64,
        Bool,
        Float,
        String,
        Message
    }

    /// <summary>One field of a message: built by the <see cref="Field"/> factories.</summary>
    public sealed class FieldSpec
    {
        private FieldSpec(int number, string name, FieldKind kind, Type clrType, object defaultValue,
            Func<IFreezableList> newList, Func<MessageBase> newMessage, Func<MessageBase> defaultMessage)
        {
            if (number < 1) throw new ArgumentOutOfRangeException(nameof(number), "field numbers start at 1");
            Number = number;
            Name = name;
            Kind = kind;
            ClrType = clrType;
            this.defaultValue = defaultValue;
            NewList = newList;
            NewMessage = newMessage;
            this.defaultMessage = defaultMessage;
        }

        internal static FieldSpec Make<T>(int number, string name, FieldKind kind, object defaultValue,
            Func<MessageBase> newMessage = null, Func<MessageBase> defaultMessage = null)
            => new FieldSpec(number, name, kind, typeof(T), defaultValue, () => new PopsicleList<T>(), newMessage, defaultMessage);

        public int Number { get; }
        public string Name { get; }
        public FieldKind Kind { get; }
        public bool IsRepeated { get; private set; }
        internal Type ClrType { get; }
        internal Func<IFreezableList> NewList { get; }
        internal Func<MessageBase> NewMessage { get; }

        private readonly object defaultValue;
        private readonly Func<MessageBase> defaultMessage;

        /// <summary>The value a singular field reads as while unset (a message field reads as its type's default instance).</summary>
        internal object Default => Kind == FieldKind.Message ? defaultMessage() : defaultValue;

        /// <summary>Marks the field repeated (used while the table is declared).</summary>
        public FieldSpec Repeated()
        {
            IsRepeated = true;
            return this;
        }

        internal WireFormat.WireType WireType => Kind switch
        {
            FieldKind.Float => WireFormat.WireType.Fixed32,
            FieldKind.String or FieldKind.Message => WireFormat.WireType.LengthDelimited,
            _ => WireFormat.WireType.Varint
        };

        /// <summary>Scalar numbers of a repeated field may also arrive packed in one length-delimited record.</summary>
        internal bool Packable => IsRepeated && Kind != FieldKind.String && Kind != FieldKind.Message;

        internal int SizeOf(object value)
        {
            switch (Kind)
            {
                case FieldKind.Int32: return CodedOutputStream.ComputeInt32Size((int)value);
                case FieldKind.Int64: return CodedOutputStream.ComputeInt64Size((long)value);
                case FieldKind.Bool: return CodedOutputStream.ComputeBoolSize((bool)value);
                case FieldKind.Float: return CodedOutputStream.ComputeFloatSize((float)value);
                case FieldKind.String: return CodedOutputStream.ComputeStringSize((string)value);
                default:
                    int size = ((MessageBase)value).ComputeSize();
                    return CodedOutputStream.ComputeLengthSize(size) + size;
            }
        }

        internal void Write(CodedOutputStream output, object value)
        {
            switch (Kind)
            {
                case FieldKind.Int32: output.WriteInt32((int)value); break;
                case FieldKind.Int64: output.WriteInt64((long)value); break;
                case FieldKind.Bool: output.WriteBool((bool)value); break;
                case FieldKind.Float: output.WriteFloat((float)value); break;
                case FieldKind.String: output.WriteString((string)value); break;
                default:
                    var message = (MessageBase)value;
                    output.WriteLength(message.ComputeSize());
                    message.WriteTo(output);
                    break;
            }
        }

        internal object Read(CodedInputStream input)
        {
            switch (Kind)
            {
                case FieldKind.Int32: return input.ReadInt32();
                case FieldKind.Int64: return input.ReadInt64();
                case FieldKind.Bool: return input.ReadBool();
                case FieldKind.Float: return input.ReadFloat();
                case FieldKind.String: return input.ReadString();
                default:
                    MessageBase message = NewMessage();
                    message.MergeFrom(input.ReadBytes().ToByteArray());
                    message.Freeze();
                    return message;
            }
        }
    }

    /// <summary>Factories for table entries: <c>Field.Int32(1, "id")</c>, <c>Field.Message&lt;CCItem&gt;(2, "items").Repeated()</c>.</summary>
    public static class Field
    {
        public static FieldSpec Int32(int number, string name, int defaultValue = 0)
            => FieldSpec.Make<int>(number, name, FieldKind.Int32, defaultValue);

        public static FieldSpec Int64(int number, string name, long defaultValue = 0)
            => FieldSpec.Make<long>(number, name, FieldKind.Int64, defaultValue);

        public static FieldSpec Bool(int number, string name, bool defaultValue = false)
            => FieldSpec.Make<bool>(number, name, FieldKind.Bool, defaultValue);

        public static FieldSpec Float(int number, string name, float defaultValue = 0)
            => FieldSpec.Make<float>(number, name, FieldKind.Float, defaultValue);

        public static FieldSpec String(int number, string name, string defaultValue = "")
            => FieldSpec.Make<string>(number, name, FieldKind.String, defaultValue);

        public static FieldSpec Message<T>(int number, string name) where T : MessageBase, new()
            => FieldSpec.Make<T>(number, name, FieldKind.Message, null, () => new T(), () => DefaultOf<T>.Instance);
    }

    /// <summary>A message's fields in declaration order; properties and builder methods address them by position.</summary>
    public sealed class FieldTable
    {
        private readonly FieldSpec[] fields;
        private readonly Dictionary<int, int> indexByNumber = new Dictionary<int, int>();

        public FieldTable(params FieldSpec[] fields)
        {
            this.fields = fields;
            for (int i = 0; i < fields.Length; i++)
            {
                if (indexByNumber.ContainsKey(fields[i].Number))
                    throw new ArgumentException("field number " + fields[i].Number + " is declared twice");
                indexByNumber.Add(fields[i].Number, i);
            }
        }

        public int Count => fields.Length;

        public FieldSpec this[int index] => fields[index];

        /// <summary>The position of the field with that number, or -1 when the table has none (an unknown field).</summary>
        internal int IndexOf(int number) => indexByNumber.TryGetValue(number, out int index) ? index : -1;
    }

    /// <summary>The frozen empty instance of each message type.</summary>
    internal static class DefaultOf<T> where T : MessageBase, new()
    {
        internal static readonly T Instance = CreateFrozen();

        private static T CreateFrozen()
        {
            var message = new T();
            message.Freeze();
            return message;
        }
    }
}
