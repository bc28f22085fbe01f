/*
 * Reads an HGNCKette from an 8-element MessagePack array in fixed positions and refuses to write
 * one; nil yields null, and the depth counter is raised and lowered around the reads.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    public class HGNCKetteFormatter : IMessagePackFormatter<HGNCKette>
    {
        public void Serialize(ref MessagePackWriter writer, HGNCKette value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of HGNCKette unsupported");
        }

        public HGNCKette Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            options.Security.DepthStep(ref reader);
            // The 8 elements are three ints, a DateTime, three strings and a final int; any other
            // count throws.
            if (reader.ReadArrayHeader() != 8)
            {
                throw new Exception();
            }
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            int aclLastUser = reader.ReadInt32();
            DateTime aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            string guid = reader.ReadString();
            // The JSON text arrives as an ordinary MessagePack string and is stored without being
            // parsed.
            string hgncJson = reader.ReadString();
            string meaning = reader.ReadString();
            // Performer is read as an int, so a nil in this last position throws.
            int performer = reader.ReadInt32();
            reader.Depth--;
            return new HGNCKette()
            {
                Id = id, ACLVersion = aclVersion, ACLLastUser = aclLastUser, ACLLastDate = aclLastDate, GUID = guid, HGNCJson = hgncJson, Meaning = meaning, Performer = performer
            };
        }
    }
}
