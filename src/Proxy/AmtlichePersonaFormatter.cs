using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    /// <summary>
    /// Decodes an AmtlichePersona from a positional MessagePack array of exactly 44 elements;
    /// encoding is refused.
    /// </summary>
    public class AmtlichePersonaFormatter : IMessagePackFormatter<AmtlichePersona>
    {
        /// <summary>
        /// Always throws, so this formatter can only be used for reading.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, AmtlichePersona value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of AmtlichePersona unsupported");
        }

        public AmtlichePersona Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            // Counts one nesting level against the configured maximum depth; the matching
            // decrement comes after the last element is read.
            options.Security.DepthStep(ref reader);
            // The element count must be exactly 44; any other count throws before a single field
            // is read.
            if (reader.ReadArrayHeader() != 44)
            {
                throw new Exception();
            }
            // Elements are read strictly by position, so this order has to match the sender's
            // order; moving or adding a read shifts every later field.
            int p1 = reader.ReadInt32();
            int p2 = reader.ReadInt32();
            string p3 = reader.ReadString();
            // Dates travel as Int64 values in DateTime.ToBinary form, which also carries the
            // DateTimeKind.
            DateTime p4 = DateTime.FromBinary(reader.ReadInt64());
            string p5 = reader.ReadString();
            int p6 = reader.ReadInt32();
            string p7 = reader.ReadString();
            int p8 = reader.ReadInt32();
            int p9 = reader.ReadInt32();
            DateTime p10 = DateTime.FromBinary(reader.ReadInt64());
            int p11 = reader.ReadInt32();
            int p12 = reader.ReadInt32();
            bool p13 = reader.ReadBoolean();
            string p14 = reader.ReadString();
            DateTime p15 = DateTime.FromBinary(reader.ReadInt64());
            string p16 = reader.ReadString();
            int p17 = reader.ReadInt32();
            string p18 = reader.ReadString();
            string p19 = reader.ReadString();
            string p20 = reader.ReadString();
            string p21 = reader.ReadString();
            int p22 = reader.ReadInt32();
            string p23 = reader.ReadString();
            string p24 = reader.ReadString();
            string p25 = reader.ReadString();
            string p26 = reader.ReadString();
            string p27 = reader.ReadString();
            DateTime p28 = DateTime.FromBinary(reader.ReadInt64());
            int p29 = reader.ReadInt32();
            string p30 = reader.ReadString();
            string p31 = reader.ReadString();
            int p32 = reader.ReadInt32();
            string p33 = reader.ReadString();
            string p34 = reader.ReadString();
            int p35 = reader.ReadInt32();
            DateTime p36 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p37 = DateTime.FromBinary(reader.ReadInt64());
            string p38 = reader.ReadString();
            string p39 = reader.ReadString();
            string p40 = reader.ReadString();
            string p41 = reader.ReadString();
            string p42 = reader.ReadString();
            string p43 = reader.ReadString();
            string p44 = reader.ReadString();
            // Balances the DepthStep call. It is skipped when a read throws, but the reader is
            // then abandoned anyway.
            reader.Depth--;
            return new AmtlichePersona()
            {
                Id = p1, ACLVersion = p2, AbrechnungsbereichNummer = p3, ACLFirstDate = p4, Anschriftenzusatz = p5, BesonderePersonengruppeNummer = p6, CdmVersion = p7, DmpKennzeichnungNummer = p8, GebuehrenordnungNummer = p9, Geburtsdatum = p10, GeburtsdatumFlags = p11, Geschlecht = p12, GeschlechtVonKarte = p13, Hausnummer = p14, KarteEinlesetag = p15, Kartentyp = p16, Kostentraeger = p17, Kostentraegername = p18, Krankenkassenummer = p19, Name = p20, Namenszusatz = p21, Patient = p22, PLZ = p23, Postfach = p24, PostfachOrt = p25, PostfachPLZ = p26, PostfachWohnsitzLaendercode = p27, Quartal = p28, RechtskreisNummer = p29, Strasse = p30, Titel = p31, VersichertenartNummer = p32, VersichertennummerEGK = p33, VersichertennummerKVK = p34, VersichertenstatusRSANummer = p35, VersicherungsschutzBeginn = p36, VersicherungsschutzEnde = p37, Vorname = p38, Vorsatzwort = p39, Wohnort = p40, WohnsitzLaendercode = p41, WOP = p42, XXXVersichertenstatus = p43, Zulassungsnummer = p44
            };
        }
    }
}
