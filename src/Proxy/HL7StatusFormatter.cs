using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    /// <summary>
    /// Decodes an HL7Status from a positional array of exactly 6 elements; encoding is refused.
    /// </summary>
    public class HL7StatusFormatter : IMessagePackFormatter<HL7Status>
    {
        public void Serialize(ref MessagePackWriter writer, HL7Status value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of HL7Status unsupported");
        }

        public HL7Status Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            // Counts one nesting level; it is undone after the reads.
            options.Security.DepthStep(ref reader);
            // A count other than 6 throws.
            if (reader.ReadArrayHeader() != 6)
            {
                throw new Exception();
            }
            int p1 = reader.ReadInt32();
            int p2 = reader.ReadInt32();
            string p3 = reader.ReadString();
            string p4 = reader.ReadString();
            // TimeToLive sits between Schema and Value on the wire.
            int p5 = reader.ReadInt32();
            string p6 = reader.ReadString();
            reader.Depth--;
            return new HL7Status()
            {
                Id = p1, ACLVersion = p2, Meaning = p3, Schema = p4, TimeToLive = p5, Value = p6
            };
        }
    }
}
