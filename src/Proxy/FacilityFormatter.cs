/*
 * Reads a Facility from a 29-element MessagePack array in the declared field order and refuses to
 * write one; nil yields null. The depth counter is raised before the element reads and lowered
 * after them. The object is built only once every element has been read, so a type mismatch
 * anywhere discards the whole record.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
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
            options.Security.DepthStep(ref reader);
            // The length check covers only the count, here 5 ints, 1 DateTime, 12 strings and 11
            // bools; the types are checked one read at a time below.
            if (reader.ReadArrayHeader() != 29)
            {
                throw new Exception();
            }
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            int aclLastUser = reader.ReadInt32();
            DateTime aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            string bsnr = reader.ReadString();
            string city = reader.ReadString();
            string country = reader.ReadString();
            // Three bools are read in a row. A misordered read among them would go unnoticed,
            // while a bool read where a string sits would throw.
            bool eArztbrief7 = reader.ReadBoolean();
            bool eAU6 = reader.ReadBoolean();
            bool eHBA10 = reader.ReadBoolean();
            string email = reader.ReadString();
            bool eMP4 = reader.ReadBoolean();
            bool ePAStufe3 = reader.ReadBoolean();
            bool eRezept1 = reader.ReadBoolean();
            bool eVDGA = reader.ReadBoolean();
            string facilityName = reader.ReadString();
            string fax = reader.ReadString();
            bool kartenterminal8 = reader.ReadBoolean();
            bool kim5 = reader.ReadBoolean();
            // Two ints follow the flags. A nil here throws, unlike the string reads, which return
            // null for nil.
            int materialen = reader.ReadInt32();
            int maxDurationMinutes = reader.ReadInt32();
            bool nfdm3 = reader.ReadBoolean();
            string personName = reader.ReadString();
            string postalCode = reader.ReadString();
            string region = reader.ReadString();
            string rvsaData = reader.ReadString();
            // SMCB9 is a bool placed between two strings, so a shift by one position in the
            // sender's layout fails here.
            bool smcb9 = reader.ReadBoolean();
            string street = reader.ReadString();
            string telephone = reader.ReadString();
            reader.Depth--;
            return new Facility()
            {
                Id = id, ACLVersion = aclVersion, ACLLastUser = aclLastUser, ACLLastDate = aclLastDate, BSNR = bsnr, City = city, Country = country, eArztbrief7 = eArztbrief7, eAU6 = eAU6, eHBA10 = eHBA10, Email = email, eMP4 = eMP4, ePAStufe3 = ePAStufe3, eRezept1 = eRezept1, eVDGA = eVDGA, FacilityName = facilityName, Fax = fax, Kartenterminal8 = kartenterminal8, KIM5 = kim5, Materialen = materialen, MaxDurationMinutes = maxDurationMinutes, NFDM3 = nfdm3, PersonName = personName, PostalCode = postalCode, Region = region, RVSAData = rvsaData, SMCB9 = smcb9, Street = street, Telephone = telephone
            };
        }
    }
}
