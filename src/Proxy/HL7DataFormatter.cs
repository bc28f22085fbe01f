/*
 * Reads an HL7Data from a 15-element MessagePack array in fixed positions and refuses to write
 * one; nil yields null. The depth counter is raised before the element reads and lowered after
 * them, and the object is built only when all 15 reads have succeeded.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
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
            options.Security.DepthStep(ref reader);
            // The 15 elements are five ints, three DateTimes and seven strings; any other count
            // throws before reading.
            if (reader.ReadArrayHeader() != 15)
            {
                throw new Exception();
            }
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            int aclLastUser = reader.ReadInt32();
            DateTime aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            string addPatientID = reader.ReadString();
            // BirthDate goes through DateTime.FromBinary, so a stored 0 gives DateTime.MinValue
            // and not null.
            DateTime birthDate = DateTime.FromBinary(reader.ReadInt64());
            string caseNr = reader.ReadString();
            // HL7Status here is a plain int read with ReadInt32, not an HL7Status object.
            int hl7Status = reader.ReadInt32();
            string messageType = reader.ReadString();
            string patientID = reader.ReadString();
            string patientName = reader.ReadString();
            string remoteIP = reader.ReadString();
            // RemotePort must fit in an int; a larger MessagePack integer throws.
            int remotePort = reader.ReadInt32();
            string sender = reader.ReadString();
            DateTime timestamp = DateTime.FromBinary(reader.ReadInt64());
            reader.Depth--;
            return new HL7Data()
            {
                Id = id, ACLVersion = aclVersion, ACLLastUser = aclLastUser, ACLLastDate = aclLastDate, AddPatientID = addPatientID, BirthDate = birthDate, CaseNr = caseNr, HL7Status = hl7Status, MessageType = messageType, PatientID = patientID, PatientName = patientName, RemoteIP = remoteIP, RemotePort = remotePort, Sender = sender, Timestamp = timestamp
            };
        }
    }
}
