/*
 * Defines Transaction, a flat record of 73 fields, and a MessagePack formatter that reads it from
 * a 73-element array but refuses to write it. Deserialize returns null for nil. Otherwise it
 * guards nesting depth, checks the element count, then reads every element in one fixed order into
 * locals and assigns them all in a single object initializer. After Id and the three ACL fields,
 * the elements run alphabetically, ignoring case. That read order must match the sender's element
 * order exactly. Integers arrive as Int32, dates as Int64 values in DateTime.ToBinary form, and
 * the four decimals through NativeDecimalFormatter.
 */
using System;
using DalleFen.Proxy;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    /// <summary>
    /// The fields are plain and mutable, with no validation. String fields are nullable because a
    /// nil string element reads as null. The int, bool, decimal and DateTime fields always hold
    /// some value.
    /// </summary>
    public class Transaction
    {
        /// <summary>
        /// Id and the three ACL fields lead the array, in the same order used by Tarif,
        /// TransactionCatalog, TransactionConfig and Visit.
        /// </summary>
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public string? ArtDerUntersuchung;
        public string? ArtikelModellnummer;
        public string? AsvTeamnumber;
        /// <summary>
        /// ReadInt64 does not accept nil, so the sender must put a number in every date element. A
        /// 0 decodes to DateTime.MinValue, not to an empty value.
        /// </summary>
        public DateTime Aufnahmedatum;
        public string? BesuchsortBeiHausbesuchen;
        public int BetriebswirtschaftlicherPreis;
        public bool Billable;
        public string? BSNR;
        public bool CustomInvoiceTransaction;
        public string? DiagnosisCode;
        public bool Discountable;
        public int DKM;
        public int DurationMinutes;
        public string? EncodingCharacters;
        public string? EnteredByCode;
        public DateTime Entlassungsdatum;
        public string? Erbringungsort;
        public int GesamtSchnittNahtZeit;
        public string? GNRAlsBegruendung;
        public string? GUID;
        public string? HGNCJson;
        public string? InsurancePlanID;
        public int Invoice;
        public string? InvoiceTransactionCode;
        public string? InvoiceTransactionText;
        public bool IsAdditionalCharge;
        public DateTime ISPFallEingangsdatum;
        public string? ISPFallMaterialBeschreibung;
        public string? ISPFallNr;
        public string? ISPMandantLANR;
        public string? ISPMandantMeaning;
        public int JahrDerLetztenKrebsfrueherkennungsuntersuchung;
        public string? Komplikation;
        public int MasseinheitKontrastArzneimittel;
        public int MengenangabeKontrastArzneimittel;
        public bool MengenangabeKontrastArzneimittelVorhanden;
        public string? NameDesArztes;
        public string? NameHerstellerLieferant;
        public string? OMIM_G_Code;
        public string? OMIM_G_Text;
        public string? OMIM_P_Code;
        public string? OMIM_P_Text;
        public DateTime OPDatum;
        public string? OPSchluessel;
        public string? Organ;
        public string? Patientennummer;
        public string? PerformedByCode;
        public int Physician;
        public string? ProcedureCode;
        public string? ProcedureCodeModifier;
        public bool Protected;
        public int ProzentDerLeistung;
        public int Sachkosten;
        public string? SachkostenBeschreibung;
        public string? SeitenlokalisationOPS;
        public bool Showable;
        public string? TopographieCodes;
        /// <summary>
        /// TransactionAmount, TransactionAmountUnit, TransactionDiscount and UnitCost are the four
        /// decimal fields. They are the only ones not read by a direct reader call.
        /// </summary>
        public decimal TransactionAmount;
        public decimal TransactionAmountUnit;
        public string? TransactionCode;
        public DateTime TransactionDate;
        public string? TransactionDescription;
        public decimal TransactionDiscount;
        public int TransactionQuantity;
        public DateTime UmUhrzeit;
        public decimal UnitCost;
        public int Visit;
        public bool Wiederholungsuntersuchung;
        /// <summary>
        /// ZoneBeiBesuchen is the final element. Nothing may follow it, because the count check
        /// fixes the array length at 73.
        /// </summary>
        public string? ZoneBeiBesuchen;
    }

    public class TransactionFormatter : IMessagePackFormatter<Transaction>
    {
        /// <summary>
        /// Serialize always throws, so this formatter can receive a Transaction but never send one.
        /// A caller that serializes one fails at runtime.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, Transaction value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of Transaction unsupported");
        }
        public Transaction? Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // TryReadNil consumes a nil token if one is present. Returning before DepthStep leaves
            // the depth counter unchanged in that case.
            if (reader.TryReadNil())
            {
                return null;
            }

            // Raises reader.Depth by one and throws if the options' security limit is exceeded. It
            // must be paired with the decrement after the last field.
            options.Security.DepthStep(ref reader);

            var count = reader.ReadArrayHeader();
            // The number 73 must equal both the count of reads below and the sender's array
            // length. Adding a field means adding a read at its position in the order and raising
            // this count. Otherwise this check throws, or later elements are read at the wrong
            // type.
            if (count != 73)
                throw new Exception();

            // From here every element is consumed strictly in sequence. MessagePackReader has no
            // lookup by name, so one misplaced read shifts every later value by one position.
            var id = reader.ReadInt32();
            var aclVersion = reader.ReadInt32();
            var aclLastUser = reader.ReadInt32();
            // FromBinary takes the DateTimeKind from the top two bits of the Int64. A Utc value
            // comes back with Kind Utc, and 0 gives DateTime.MinValue.
            var aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            var artDerUntersuchung = reader.ReadString();
            var artikelModellnummer = reader.ReadString();
            var asvTeamnumber = reader.ReadString();
            var aufnahmedatum = DateTime.FromBinary(reader.ReadInt64());
            var besuchsortBeiHausbesuchen = reader.ReadString();
            // ReadInt32 accepts any MessagePack integer format. It throws OverflowException if the
            // value does not fit in an int, and it also throws on nil.
            var betriebswirtschaftlicherPreis = reader.ReadInt32();
            // Booleans must be real MessagePack true or false tokens. ReadBoolean throws on an
            // integer 0 or 1 and on nil.
            var billable = reader.ReadBoolean();
            var bsnr = reader.ReadString();
            var customInvoiceTransaction = reader.ReadBoolean();
            var diagnosisCode = reader.ReadString();
            var discountable = reader.ReadBoolean();
            var dkm = reader.ReadInt32();
            var durationMinutes = reader.ReadInt32();
            var encodingCharacters = reader.ReadString();
            var enteredByCode = reader.ReadString();
            var entlassungsdatum = DateTime.FromBinary(reader.ReadInt64());
            var erbringungsort = reader.ReadString();
            var gesamtSchnittNahtZeit = reader.ReadInt32();
            var gnrAlsBegruendung = reader.ReadString();
            // GUID is kept as the string the sender wrote. No Guid parsing happens here.
            var guid = reader.ReadString();
            var hgncJson = reader.ReadString();
            var insurancePlanID = reader.ReadString();
            var invoice = reader.ReadInt32();
            var invoiceTransactionCode = reader.ReadString();
            var invoiceTransactionText = reader.ReadString();
            var isAdditionalCharge = reader.ReadBoolean();
            var ispFallEingangsdatum = DateTime.FromBinary(reader.ReadInt64());
            var ispFallMaterialBeschreibung = reader.ReadString();
            var ispFallNr = reader.ReadString();
            var ispMandantLANR = reader.ReadString();
            var ispMandantMeaning = reader.ReadString();
            var jahrDerLetztenKrebsfrueherkennungsuntersuchung = reader.ReadInt32();
            var komplikation = reader.ReadString();
            var masseinheitKontrastArzneimittel = reader.ReadInt32();
            var mengenangabeKontrastArzneimittel = reader.ReadInt32();
            var mengenangabeKontrastArzneimittelVorhanden = reader.ReadBoolean();
            var nameDesArztes = reader.ReadString();
            var nameHerstellerLieferant = reader.ReadString();
            var omim_G_Code = reader.ReadString();
            var omim_G_Text = reader.ReadString();
            var omim_P_Code = reader.ReadString();
            var omim_P_Text = reader.ReadString();
            var opDatum = DateTime.FromBinary(reader.ReadInt64());
            var opSchluessel = reader.ReadString();
            var organ = reader.ReadString();
            var patientennummer = reader.ReadString();
            var performedByCode = reader.ReadString();
            var physician = reader.ReadInt32();
            var procedureCode = reader.ReadString();
            var procedureCodeModifier = reader.ReadString();
            // The local is named @protected because protected is a C# keyword. The @ prefix lets
            // it serve as an identifier, and it feeds the Protected field.
            var @protected = reader.ReadBoolean();
            var prozentDerLeistung = reader.ReadInt32();
            var sachkosten = reader.ReadInt32();
            var sachkostenBeschreibung = reader.ReadString();
            var seitenlokalisationOPS = reader.ReadString();
            var showable = reader.ReadBoolean();
            var topographieCodes = reader.ReadString();
            // NativeDecimalFormatter reads the decimal from its native binary layout, not from a
            // string or a float. The sender must therefore use the same native encoding, and the
            // reader advances past it.
            var transactionAmount = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            var transactionAmountUnit = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            var transactionCode = reader.ReadString();
            var transactionDate = DateTime.FromBinary(reader.ReadInt64());
            var transactionDescription = reader.ReadString();
            // TransactionDiscount sits between TransactionDescription and TransactionQuantity in
            // the alphabetical order. It is read here, not next to the other decimals.
            var transactionDiscount = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            var transactionQuantity = reader.ReadInt32();
            var umUhrzeit = DateTime.FromBinary(reader.ReadInt64());
            var unitCost = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            var visit = reader.ReadInt32();
            var wiederholungsuntersuchung = reader.ReadBoolean();
            var zoneBeiBesuchen = reader.ReadString();

            // Returns reader.Depth to its value on entry, so any sibling values that follow are
            // checked against the right nesting level.
            reader.Depth--;

            // The object is built only after all 73 reads succeed, so a read that throws part-way
            // leaves no partly filled Transaction.
            return new Transaction
            {
                Id = id,
                ACLVersion = aclVersion,
                ACLLastUser = aclLastUser,
                ACLLastDate = aclLastDate,
                ArtDerUntersuchung = artDerUntersuchung,
                ArtikelModellnummer = artikelModellnummer,
                AsvTeamnumber = asvTeamnumber,
                Aufnahmedatum = aufnahmedatum,
                BesuchsortBeiHausbesuchen = besuchsortBeiHausbesuchen,
                BetriebswirtschaftlicherPreis = betriebswirtschaftlicherPreis,
                Billable = billable,
                BSNR = bsnr,
                CustomInvoiceTransaction = customInvoiceTransaction,
                DiagnosisCode = diagnosisCode,
                Discountable = discountable,
                DKM = dkm,
                DurationMinutes = durationMinutes,
                EncodingCharacters = encodingCharacters,
                EnteredByCode = enteredByCode,
                Entlassungsdatum = entlassungsdatum,
                Erbringungsort = erbringungsort,
                GesamtSchnittNahtZeit = gesamtSchnittNahtZeit,
                GNRAlsBegruendung = gnrAlsBegruendung,
                GUID = guid,
                HGNCJson = hgncJson,
                InsurancePlanID = insurancePlanID,
                Invoice = invoice,
                InvoiceTransactionCode = invoiceTransactionCode,
                InvoiceTransactionText = invoiceTransactionText,
                IsAdditionalCharge = isAdditionalCharge,
                ISPFallEingangsdatum = ispFallEingangsdatum,
                ISPFallMaterialBeschreibung = ispFallMaterialBeschreibung,
                ISPFallNr = ispFallNr,
                ISPMandantLANR = ispMandantLANR,
                ISPMandantMeaning = ispMandantMeaning,
                JahrDerLetztenKrebsfrueherkennungsuntersuchung = jahrDerLetztenKrebsfrueherkennungsuntersuchung,
                Komplikation = komplikation,
                MasseinheitKontrastArzneimittel = masseinheitKontrastArzneimittel,
                MengenangabeKontrastArzneimittel = mengenangabeKontrastArzneimittel,
                MengenangabeKontrastArzneimittelVorhanden = mengenangabeKontrastArzneimittelVorhanden,
                NameDesArztes = nameDesArztes,
                NameHerstellerLieferant = nameHerstellerLieferant,
                OMIM_G_Code = omim_G_Code,
                OMIM_G_Text = omim_G_Text,
                OMIM_P_Code = omim_P_Code,
                OMIM_P_Text = omim_P_Text,
                OPDatum = opDatum,
                OPSchluessel = opSchluessel,
                Organ = organ,
                Patientennummer = patientennummer,
                PerformedByCode = performedByCode,
                Physician = physician,
                ProcedureCode = procedureCode,
                ProcedureCodeModifier = procedureCodeModifier,
                Protected = @protected,
                ProzentDerLeistung = prozentDerLeistung,
                Sachkosten = sachkosten,
                SachkostenBeschreibung = sachkostenBeschreibung,
                SeitenlokalisationOPS = seitenlokalisationOPS,
                Showable = showable,
                TopographieCodes = topographieCodes,
                TransactionAmount = transactionAmount,
                TransactionAmountUnit = transactionAmountUnit,
                TransactionCode = transactionCode,
                TransactionDate = transactionDate,
                TransactionDescription = transactionDescription,
                TransactionDiscount = transactionDiscount,
                TransactionQuantity = transactionQuantity,
                UmUhrzeit = umUhrzeit,
                UnitCost = unitCost,
                Visit = visit,
                Wiederholungsuntersuchung = wiederholungsuntersuchung,
                ZoneBeiBesuchen = zoneBeiBesuchen,
            };
        }
    }
}
