/*
 * Defines RefType, a five-field record, and a MessagePack formatter that rebuilds it from a
 * five-element array read in a fixed order. Serializing a RefType always throws.
 */
using System;
using DalleFen.Proxy;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    public class RefType
    {
        public int Id;
        public int ACLVersion;
        public string? Meaning;
        public string? Schema;
        public string? Value;
    }

    public class RefTypeFormatter : IMessagePackFormatter<RefType>
    {
        public void Serialize(ref MessagePackWriter writer, RefType value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of RefType unsupported");
        }

        public RefType? Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            options.Security.DepthStep(ref reader);

            var count = reader.ReadArrayHeader();
            // The payload must be an array of exactly five elements. Any other count throws before
            // a single field is read.
            if (count != 5)
                throw new Exception();

            // The positional layout is two Int32 values, then three strings. Each string may be
            // nil and then stays null.
            var id = reader.ReadInt32();
            var aclVersion = reader.ReadInt32();
            var meaning = reader.ReadString();
            var schema = reader.ReadString();
            var value = reader.ReadString();

            // Undoes the DepthStep above so the caller sees the nesting count it had before.
            reader.Depth--;

            return new RefType
            {
                Id = id,
                ACLVersion = aclVersion,
                Meaning = meaning,
                Schema = schema,
                Value = value,
            };
        }
    }

}
