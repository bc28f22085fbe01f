using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    /// <summary>
    /// Decodes HL7Data from a positional array of exactly 15 elements; encoding is refused.
    /// </summary>
    public class HL7DataFormatter : IMessagePackFormatter<HL7Data>
    {
        public void Serialize(ref MessagePackWriter writer, HL7Data value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of HL7Data unsupported");
        }

        public HL7Data Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            // Counts one nesting level; it is undone after the last element.
            options.Security.DepthStep(ref reader);
            // A count other than 15 throws.
            if (reader.ReadArrayHeader() != 15)
            {
                throw new Exception();
            }
            int p1 = reader.ReadInt32();
            int p2 = reader.ReadInt32();
            int p3 = reader.ReadInt32();
            // ACLLastDate, BirthDate and Timestamp are all Int64 values in DateTime.ToBinary form.
            DateTime p4 = DateTime.FromBinary(reader.ReadInt64());
            string p5 = reader.ReadString();
            DateTime p6 = DateTime.FromBinary(reader.ReadInt64());
            string p7 = reader.ReadString();
            int p8 = reader.ReadInt32();
            // Four consecutive strings are MessageType, PatientID, PatientName and RemoteIP; their
            // order cannot be checked by type.
            string p9 = reader.ReadString();
            string p10 = reader.ReadString();
            string p11 = reader.ReadString();
            string p12 = reader.ReadString();
            int p13 = reader.ReadInt32();
            string p14 = reader.ReadString();
            DateTime p15 = DateTime.FromBinary(reader.ReadInt64());
            reader.Depth--;
            return new HL7Data()
            {
                Id = p1, ACLVersion = p2, ACLLastUser = p3, ACLLastDate = p4, AddPatientID = p5, BirthDate = p6, CaseNr = p7, HL7Status = p8, MessageType = p9, PatientID = p10, PatientName = p11, RemoteIP = p12, RemotePort = p13, Sender = p14, Timestamp = p15
            };
        }
    }
}
