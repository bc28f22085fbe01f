using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    /// <summary>
    /// Decodes an IcdDiagnose from a positional array of exactly 10 elements; encoding is refused.
    /// </summary>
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
            // Counts one nesting level; it is undone after the last element.
            options.Security.DepthStep(ref reader);
            // A count other than 10 throws.
            if (reader.ReadArrayHeader() != 10)
            {
                throw new Exception();
            }
            int p1 = reader.ReadInt32();
            int p2 = reader.ReadInt32();
            string p3 = reader.ReadString();
            int p4 = reader.ReadInt32();
            // Four consecutive strings follow DiagnoseartInteger; their order cannot be checked by
            // type.
            string p5 = reader.ReadString();
            string p6 = reader.ReadString();
            string p7 = reader.ReadString();
            string p8 = reader.ReadString();
            // Timestamp is an Int64 in DateTime.ToBinary form.
            DateTime p9 = DateTime.FromBinary(reader.ReadInt64());
            int p10 = reader.ReadInt32();
            reader.Depth--;
            return new IcdDiagnose()
            {
                Id = p1, ACLVersion = p2, Code = p3, DiagnoseartInteger = p4, Diagnoseerlaeuterung = p5, Diagnosenausnahmetatbestand = p6, Diagnosesicherheit = p7, Seitenlokalisation = p8, Timestamp = p9, Visit = p10
            };
        }
    }
}
