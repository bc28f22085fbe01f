/*
 * Reads an HL7Storage from a four-element MessagePack array and refuses to write one; nil yields
 * null.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    public class HL7StorageFormatter : IMessagePackFormatter<HL7Storage>
    {
        public void Serialize(ref MessagePackWriter writer, HL7Storage value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of HL7Storage unsupported");
        }

        public HL7Storage Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            options.Security.DepthStep(ref reader);
            // An array of any length other than 4 throws.
            if (reader.ReadArrayHeader() != 4)
            {
                throw new Exception();
            }
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            // HL7Data is read as a plain int, not as a nested object, so no extra depth step is
            // taken.
            int hl7Data = reader.ReadInt32();
            string messagePart = reader.ReadString();
            reader.Depth--;
            return new HL7Storage()
            {
                Id = id, ACLVersion = aclVersion, HL7Data = hl7Data, MessagePart = messagePart
            };
        }
    }
}
