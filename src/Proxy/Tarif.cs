/*
 * Defines Tarif and a MessagePack formatter that only reads it. A nil token gives null; otherwise
 * a ten-element array is decoded by position. Its three dates arrive as Int64 values in
 * DateTime.ToBinary form. Writing a Tarif throws.
 */
using System;
using DalleFen.Proxy;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    public class Tarif
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public string? Currency;
        public DateTime From;
        public string? Meaning;
        public string? Schema;
        public DateTime Until;
        public string? Value;
    }

    public class TarifFormatter : IMessagePackFormatter<Tarif>
    {
        public void Serialize(ref MessagePackWriter writer, Tarif value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of Tarif unsupported");
        }

        public Tarif? Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            // Counts one nesting level against the options' maximum depth and throws when that
            // limit is exceeded. The reader.Depth-- after the last read undoes it.
            options.Security.DepthStep(ref reader);

            var count = reader.ReadArrayHeader();
            // Exactly ten elements are required: Id, the three ACL fields, then the six remaining
            // fields.
            if (count != 10)
                throw new Exception();

            var id = reader.ReadInt32();
            var aclVersion = reader.ReadInt32();
            var aclLastUser = reader.ReadInt32();
            // FromBinary restores both the ticks and the DateTimeKind from the Int64. A 0 decodes
            // to DateTime.MinValue with Kind Unspecified.
            var aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            var currency = reader.ReadString();
            // This is the sixth element, between Currency and Meaning. It is read into start and
            // stored in From.
            var start = DateTime.FromBinary(reader.ReadInt64());
            var meaning = reader.ReadString();
            var schema = reader.ReadString();
            var until = DateTime.FromBinary(reader.ReadInt64());
            var value = reader.ReadString();

            reader.Depth--;

            return new Tarif()
            {
                Id = id,
                ACLVersion = aclVersion,
                ACLLastUser = aclLastUser,
                ACLLastDate = aclLastDate,
                Currency = currency,
                From = start,
                Meaning = meaning,
                Schema = schema,
                Until = until,
                Value = value,
            };
        }
    }
}
