/*
 * Reads an IcdDiagnose from a 10-element MessagePack array in fixed positions and refuses to write
 * one; nil yields null. The depth counter is raised before the element reads and lowered after
 * them, and the object is built only when all 10 reads have succeeded.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    public class IcdDiagnoseFormatter : IMessagePackFormatter<IcdDiagnose>
    {
        public void Serialize(ref MessagePackWriter writer, IcdDiagnose value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of IcdDiagnose unsupported");
        }

        public IcdDiagnose Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            options.Security.DepthStep(ref reader);
            // The 10 elements are three ints, five strings and one DateTime; any other count
            // throws.
            if (reader.ReadArrayHeader() != 10)
            {
                throw new Exception();
            }
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            string code = reader.ReadString();
            // An int sits between two strings here, so a one-position shift in the sender's layout
            // throws at this read.
            int diagnoseartInteger = reader.ReadInt32();
            string diagnoseerlaeuterung = reader.ReadString();
            string diagnosenausnahmetatbestand = reader.ReadString();
            string diagnosesicherheit = reader.ReadString();
            string seitenlokalisation = reader.ReadString();
            // Timestamp is decoded from its 64-bit binary form; a 0 gives DateTime.MinValue.
            DateTime timestamp = DateTime.FromBinary(reader.ReadInt64());
            int visit = reader.ReadInt32();
            reader.Depth--;
            return new IcdDiagnose()
            {
                Id = id, ACLVersion = aclVersion, Code = code, DiagnoseartInteger = diagnoseartInteger, Diagnoseerlaeuterung = diagnoseerlaeuterung, Diagnosenausnahmetatbestand = diagnosenausnahmetatbestand, Diagnosesicherheit = diagnosesicherheit, Seitenlokalisation = seitenlokalisation, Timestamp = timestamp, Visit = visit
            };
        }
    }
}
