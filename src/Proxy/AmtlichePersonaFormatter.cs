/*
 * Reads an AmtlichePersona from a MessagePack array of exactly 44 elements that carry no keys, and
 * refuses to write one. Deserialize turns a nil into null. Otherwise it raises the reader's depth
 * counter, checks the element count and reads every element in a fixed order with a reader call
 * that matches its type. It then lowers the depth again and builds the object in one initializer.
 * The position of each read is the whole contract with the sender. Swapping two reads of the same
 * type silently mixes values, and swapping reads of different types throws.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    public class AmtlichePersonaFormatter : IMessagePackFormatter<AmtlichePersona>
    {
        /// <summary>
        /// Always throws, so this formatter can never write an AmtlichePersona; it only reads.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, AmtlichePersona value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of AmtlichePersona unsupported");
        }

        public AmtlichePersona Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil in place of the array yields null after consuming only the nil marker, and the
            // depth counter is never touched on this path.
            if (reader.TryReadNil())
            {
                return null;
            }
            // Increments reader.Depth and throws once it passes the options' maximum object-graph
            // depth; the matching decrement sits just before the object is built.
            options.Security.DepthStep(ref reader);
            // The count must be exactly 44, one element for each read below; an array of 43 or 45
            // throws a plain Exception before any field is read.
            if (reader.ReadArrayHeader() != 44)
            {
                throw new Exception();
            }
            // ReadInt32 accepts any MessagePack integer encoding but throws if the value does not
            // fit in an int or if the element is nil.
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            // ReadString returns null for a nil element, so string fields can come out null while
            // int, bool and DateTime positions cannot be nil.
            string abrechnungsbereichNummer = reader.ReadString();
            // DateTime.FromBinary decodes the 64-bit form made by DateTime.ToBinary, Kind bits
            // included; a stored 0 decodes to DateTime.MinValue with Kind Unspecified.
            DateTime aclFirstDate = DateTime.FromBinary(reader.ReadInt64());
            string anschriftenzusatz = reader.ReadString();
            int besonderePersonengruppeNummer = reader.ReadInt32();
            string cdmVersion = reader.ReadString();
            int dmpKennzeichnungNummer = reader.ReadInt32();
            int gebuehrenordnungNummer = reader.ReadInt32();
            DateTime geburtsdatum = DateTime.FromBinary(reader.ReadInt64());
            int geburtsdatumFlags = reader.ReadInt32();
            int geschlecht = reader.ReadInt32();
            // ReadBoolean needs a true or false marker here; any other element, nil included,
            // throws.
            bool geschlechtVonKarte = reader.ReadBoolean();
            string hausnummer = reader.ReadString();
            DateTime karteEinlesetag = DateTime.FromBinary(reader.ReadInt64());
            string kartentyp = reader.ReadString();
            int kostentraeger = reader.ReadInt32();
            string kostentraegername = reader.ReadString();
            string krankenkassenummer = reader.ReadString();
            string name = reader.ReadString();
            string namenszusatz = reader.ReadString();
            int patient = reader.ReadInt32();
            string plz = reader.ReadString();
            string postfach = reader.ReadString();
            string postfachOrt = reader.ReadString();
            string postfachPLZ = reader.ReadString();
            string postfachWohnsitzLaendercode = reader.ReadString();
            // Quartal is decoded like every other date, as a full DateTime from its 64-bit binary
            // form.
            DateTime quartal = DateTime.FromBinary(reader.ReadInt64());
            int rechtskreisNummer = reader.ReadInt32();
            string strasse = reader.ReadString();
            string titel = reader.ReadString();
            int versichertenartNummer = reader.ReadInt32();
            string versichertennummerEGK = reader.ReadString();
            string versichertennummerKVK = reader.ReadString();
            int versichertenstatusRSANummer = reader.ReadInt32();
            DateTime versicherungsschutzBeginn = DateTime.FromBinary(reader.ReadInt64());
            DateTime versicherungsschutzEnde = DateTime.FromBinary(reader.ReadInt64());
            string vorname = reader.ReadString();
            string vorsatzwort = reader.ReadString();
            string wohnort = reader.ReadString();
            string wohnsitzLaendercode = reader.ReadString();
            string wop = reader.ReadString();
            string xxxVersichertenstatus = reader.ReadString();
            string zulassungsnummer = reader.ReadString();
            // Restores the depth raised by DepthStep; this line is reached only when all 44 reads
            // succeeded.
            reader.Depth--;
            // Fields are set from the locals only after every read has succeeded, so a failing
            // read never produces a partly filled object.
            return new AmtlichePersona()
            {
                Id = id, ACLVersion = aclVersion, AbrechnungsbereichNummer = abrechnungsbereichNummer, ACLFirstDate = aclFirstDate, Anschriftenzusatz = anschriftenzusatz, BesonderePersonengruppeNummer = besonderePersonengruppeNummer, CdmVersion = cdmVersion, DmpKennzeichnungNummer = dmpKennzeichnungNummer, GebuehrenordnungNummer = gebuehrenordnungNummer, Geburtsdatum = geburtsdatum, GeburtsdatumFlags = geburtsdatumFlags, Geschlecht = geschlecht, GeschlechtVonKarte = geschlechtVonKarte, Hausnummer = hausnummer, KarteEinlesetag = karteEinlesetag, Kartentyp = kartentyp, Kostentraeger = kostentraeger, Kostentraegername = kostentraegername, Krankenkassenummer = krankenkassenummer, Name = name, Namenszusatz = namenszusatz, Patient = patient, PLZ = plz, Postfach = postfach, PostfachOrt = postfachOrt, PostfachPLZ = postfachPLZ, PostfachWohnsitzLaendercode = postfachWohnsitzLaendercode, Quartal = quartal, RechtskreisNummer = rechtskreisNummer, Strasse = strasse, Titel = titel, VersichertenartNummer = versichertenartNummer, VersichertennummerEGK = versichertennummerEGK, VersichertennummerKVK = versichertennummerKVK, VersichertenstatusRSANummer = versichertenstatusRSANummer, VersicherungsschutzBeginn = versicherungsschutzBeginn, VersicherungsschutzEnde = versicherungsschutzEnde, Vorname = vorname, Vorsatzwort = vorsatzwort, Wohnort = wohnort, WohnsitzLaendercode = wohnsitzLaendercode, WOP = wop, XXXVersichertenstatus = xxxVersichertenstatus, Zulassungsnummer = zulassungsnummer
            };
        }
    }
}
