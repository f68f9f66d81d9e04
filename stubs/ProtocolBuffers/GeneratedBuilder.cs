// Replaces the protobuf-csharp-port runtime (written for this project): the base of the builders nested in the
// generated message classes. A builder fills a message through one-line methods over the helpers below (the
// argument is the field's position in the message's table); Build() freezes and returns it. Changing the
// builder after Build() works on a copy, so a built message never changes.
using System;
using System.Collections.Generic;

namespace Google.ProtocolBuffers
{
    public abstract class GeneratedBuilder<TMessage, TBuilder>
        where TMessage : GeneratedMessage<TMessage, TBuilder>, new()
        where TBuilder : GeneratedBuilder<TMessage, TBuilder>, new()
    {
        private TMessage result = new TMessage();

        public TMessage Build()
        {
            result.Freeze();
            return result;
        }

        private TBuilder This => (TBuilder)this;

        private TMessage Writable()
        {
            if (result.IsFrozen)
            {
                var copy = new TMessage();
                copy.CopyFrom(result);
                result = copy;
            }
            return result;
        }

        private FieldSpec Check<T>(int index, T value)
        {
            FieldSpec spec = result.Table[index];
            if (typeof(T) != spec.ClrType)
                throw new InvalidOperationException("field " + spec.Name + " holds " + spec.ClrType.Name + ", not " + typeof(T).Name);
            if (value == null) throw new ArgumentNullException(spec.Name);
            return spec;
        }

        /// <summary>Sets a singular field.</summary>
        protected TBuilder Set<T>(int index, T value)
        {
            Check(index, value);
            Writable().Values[index] = value;
            return This;
        }

        /// <summary>Appends to a repeated field.</summary>
        protected TBuilder Add<T>(int index, T value)
        {
            Check(index, value);
            Writable().ListAt(index).AddObject(value);
            return This;
        }

        protected TBuilder AddRange<T>(int index, IEnumerable<T> values)
        {
            if (values == null) throw new ArgumentNullException(nameof(values));
            foreach (T value in values)
                Add(index, value);
            return This;
        }

        /// <summary>Replaces one value of a repeated field.</summary>
        protected TBuilder SetAt<T>(int index, int item, T value)
        {
            Check(index, value);
            ((IList<T>)Writable().ListAt(index))[item] = value;
            return This;
        }
    }
}
