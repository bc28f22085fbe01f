/*
 * Reads a Befund from a 13-element MessagePack array by position and refuses to write one; a nil
 * yields null. The depth counter is raised before the element reads and lowered after them, and
 * the object is built only once all reads have succeeded.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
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
            options.Security.DepthStep(ref reader);
            // The 13 elements are four ints, four DateTimes in 64-bit binary form and five
            // strings, in the order read below; any other count throws before reading.
            if (reader.ReadArrayHeader() != 13)
            {
                throw new Exception();
            }
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            int aclLastUser = reader.ReadInt32();
            // Three DateTime reads follow one another here. Because their types match, a swap
            // among them would not throw and would pass unnoticed.
            DateTime aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            DateTime aclFrom = DateTime.FromBinary(reader.ReadInt64());
            DateTime aclUntil = DateTime.FromBinary(reader.ReadInt64());
            string befundID = reader.ReadString();
            string befundnummer = reader.ReadString();
            DateTime date = DateTime.FromBinary(reader.ReadInt64());
            string info = reader.ReadString();
            string inhalt = reader.ReadString();
            string sender = reader.ReadString();
            int visit = reader.ReadInt32();
            reader.Depth--;
            return new Befund()
            {
                Id = id, ACLVersion = aclVersion, ACLLastUser = aclLastUser, ACLLastDate = aclLastDate, ACLFrom = aclFrom, ACLUntil = aclUntil, BefundID = befundID, Befundnummer = befundnummer, Date = date, Info = info, Inhalt = inhalt, Sender = sender, Visit = visit
            };
        }
    }
}
