using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    /// <summary>
    /// Decodes a Befund from a positional array of exactly 13 elements; encoding is refused.
    /// </summary>
    public class BefundFormatter : IMessagePackFormatter<Befund>
    {
        public void Serialize(ref MessagePackWriter writer, Befund value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of Befund unsupported");
        }

        public Befund Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            // Counts one nesting level against the security depth limit; it is undone once all
            // elements are read.
            options.Security.DepthStep(ref reader);
            // A count other than 13 throws before any field is read.
            if (reader.ReadArrayHeader() != 13)
            {
                throw new Exception();
            }
            // The read order is the wire order; every later field depends on the ones before it.
            int p1 = reader.ReadInt32();
            int p2 = reader.ReadInt32();
            int p3 = reader.ReadInt32();
            // The three ACL dates and Date are Int64 values in DateTime.ToBinary form.
            DateTime p4 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p5 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p6 = DateTime.FromBinary(reader.ReadInt64());
            string p7 = reader.ReadString();
            string p8 = reader.ReadString();
            DateTime p9 = DateTime.FromBinary(reader.ReadInt64());
            string p10 = reader.ReadString();
            string p11 = reader.ReadString();
            string p12 = reader.ReadString();
            int p13 = reader.ReadInt32();
            reader.Depth--;
            return new Befund()
            {
                Id = p1, ACLVersion = p2, ACLLastUser = p3, ACLLastDate = p4, ACLFrom = p5, ACLUntil = p6, BefundID = p7, Befundnummer = p8, Date = p9, Info = p10, Inhalt = p11, Sender = p12, Visit = p13
            };
        }
    }
}
