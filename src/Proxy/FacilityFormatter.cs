using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    /// <summary>
    /// Decodes a Facility from a positional array of exactly 29 elements; encoding is refused.
    /// </summary>
    public class FacilityFormatter : IMessagePackFormatter<Facility>
    {
        public void Serialize(ref MessagePackWriter writer, Facility value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of Facility unsupported");
        }

        public Facility Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            // Counts one nesting level against the depth limit; it is undone after the last
            // element.
            options.Security.DepthStep(ref reader);
            // A count other than 29 throws before any read.
            if (reader.ReadArrayHeader() != 29)
            {
                throw new Exception();
            }
            // Booleans and strings are interleaved, so a single misplaced read makes ReadBoolean
            // or ReadString meet the wrong type and throw.
            int p1 = reader.ReadInt32();
            int p2 = reader.ReadInt32();
            int p3 = reader.ReadInt32();
            // ACLLastDate is an Int64 in DateTime.ToBinary form.
            DateTime p4 = DateTime.FromBinary(reader.ReadInt64());
            string p5 = reader.ReadString();
            string p6 = reader.ReadString();
            string p7 = reader.ReadString();
            bool p8 = reader.ReadBoolean();
            bool p9 = reader.ReadBoolean();
            bool p10 = reader.ReadBoolean();
            string p11 = reader.ReadString();
            bool p12 = reader.ReadBoolean();
            bool p13 = reader.ReadBoolean();
            bool p14 = reader.ReadBoolean();
            bool p15 = reader.ReadBoolean();
            string p16 = reader.ReadString();
            string p17 = reader.ReadString();
            bool p18 = reader.ReadBoolean();
            bool p19 = reader.ReadBoolean();
            // Materialen and MaxDurationMinutes are two consecutive Int32 values; swapping them
            // would go unnoticed because the types match.
            int p20 = reader.ReadInt32();
            int p21 = reader.ReadInt32();
            bool p22 = reader.ReadBoolean();
            string p23 = reader.ReadString();
            string p24 = reader.ReadString();
            string p25 = reader.ReadString();
            string p26 = reader.ReadString();
            bool p27 = reader.ReadBoolean();
            string p28 = reader.ReadString();
            string p29 = reader.ReadString();
            reader.Depth--;
            return new Facility()
            {
                Id = p1, ACLVersion = p2, ACLLastUser = p3, ACLLastDate = p4, BSNR = p5, City = p6, Country = p7, eArztbrief7 = p8, eAU6 = p9, eHBA10 = p10, Email = p11, eMP4 = p12, ePAStufe3 = p13, eRezept1 = p14, eVDGA = p15, FacilityName = p16, Fax = p17, Kartenterminal8 = p18, KIM5 = p19, Materialen = p20, MaxDurationMinutes = p21, NFDM3 = p22, PersonName = p23, PostalCode = p24, Region = p25, RVSAData = p26, SMCB9 = p27, Street = p28, Telephone = p29
            };
        }
    }
}
