/*
 * Defines TarifCatalog and its read-only MessagePack formatter. The formatter decodes the same
 * five-element layout as RefType: Id and ACLVersion as Int32, then Meaning, Schema and Value as
 * strings that may be null.
 */
using System;
using DalleFen.Proxy;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    public class TarifCatalog
    {
        public int Id;
        public int ACLVersion;
        public string? Meaning;
        public string? Schema;
        public string? Value;
    }

    public class TarifCatalogFormatter : IMessagePackFormatter<TarifCatalog>
    {
        /// <summary>
        /// Only deserialization is implemented. Any attempt to write a TarifCatalog through this
        /// formatter fails with the exception below.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, TarifCatalog value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of TarifCatalog unsupported");
        }

        public TarifCatalog? Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil token is consumed and yields null without touching the depth counter.
            if (reader.TryReadNil())
            {
                return null;
            }

            options.Security.DepthStep(ref reader);

            var count = reader.ReadArrayHeader();
            // Any count other than five throws here.
            if (count != 5)
                throw new Exception();

            var id = reader.ReadInt32();
            var aclVersion = reader.ReadInt32();
            var meaning = reader.ReadString();
            var schema = reader.ReadString();
            var value = reader.ReadString();

            reader.Depth--;

            return new TarifCatalog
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
