/*
 * Reads an HL7Status from a six-element MessagePack array and refuses to write one; nil yields
 * null.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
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
            options.Security.DepthStep(ref reader);
            // The 6 elements are two ints, two strings, an int and a string; any other count
            // throws.
            if (reader.ReadArrayHeader() != 6)
            {
                throw new Exception();
            }
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            string meaning = reader.ReadString();
            string schema = reader.ReadString();
            // TimeToLive is an int placed between strings, so a layout with Value before
            // TimeToLive throws at this read instead of mixing values.
            int timeToLive = reader.ReadInt32();
            string value = reader.ReadString();
            reader.Depth--;
            return new HL7Status()
            {
                Id = id, ACLVersion = aclVersion, Meaning = meaning, Schema = schema, TimeToLive = timeToLive, Value = value
            };
        }
    }
}
