/*
 * Defines Visit, an 81-field record, and a MessagePack formatter that can only read it.
 * Deserialize returns null for a nil token. Otherwise it takes one step of nesting depth and
 * requires an array of exactly 81 elements. It reads each element by position with the call for
 * its C# type, gives the depth back, and builds the Visit in one initializer. After Id and the
 * three ACL fields the elements run alphabetically, ignoring case, and any new field must be read
 * at the same position the sender writes it. Strings may be nil; ints, bools and Int64 dates may
 * not.
 */
using System;
using DalleFen.Proxy;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    /// <summary>
    /// The fields hold decoded values only, with no properties, constructors or checks. The
    /// value-type fields cannot express absence.
    /// </summary>
    public class Visit
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public string? AbrechnungsgebietNummer;
        public string? AccessionNumber;
        public DateTime ACLFrom;
        public DateTime ACLUntil;
        public DateTime AdmitDateTime;
        public string? AlternateVisitID;
        public int AmtlichePersona;
        public string? AssignedPatientLocation;
        public string? Auftrag;
        public string? AuftragDiagnoseVerdacht;
        public string? Ausnahmeindikation;
        public DateTime Ausstellungsdatum;
        public string? BBAuftragsNummer;
        public DateTime BBEinverstaendnisVon;
        public string? BBPseudoNummer;
        public string? BefundMedikation;
        public DateTime BehandlungstagbeiIVDLeistungen;
        public DateTime ContractEffectiveDate;
        public string? Diagnoseerlaeuterung;
        public DateTime DischargeDateTime;
        public bool EingeschraenkterLeistungsanspruch;
        public string? Entries;
        public string? ErstveranlasserASVTeamnummer;
        public string? ErstveranlasserBSNR;
        public string? ErstveranlasserLANR;
        public string? ErstveranlasserPseudoLANRASV;
        public string? GUID;
        public string? InsuranceCompanyAddress;
        public string? InsuranceCompanyID;
        public string? InsuranceCompanyName;
        public string? InsuranceGroupName;
        public string? InsuranceGroupNumber;
        public string? InsurancePlanID;
        public string? InsuredsAddress;
        public DateTime InsuredsDateOfBirth;
        public string? InsuredsIDNumber;
        public string? InsuredsRelationshipToPatient;
        public string? InsuredsStatus;
        public DateTime ISPKarteGueltigBis;
        public bool Ist116b;
        public bool IstUeberweiserAndere;
        public int KBVMuster;
        public string? KurativNummer;
        public string? NameOfInsuredGivenname;
        public string? NameOfInsuredMiddlename;
        public string? NameOfInsuredPrefix;
        public string? NameOfInsuredSuffix;
        public string? NameOfInsuredSurname;
        public string? OrderPlacer;
        public string? OrderPlacerAddress;
        public string? OrderPlacerAddress2;
        public string? OrderPlacerBSNR;
        public string? OrderPlacerLANR;
        public int Patient;
        public int PatientCharge;
        public int PatientClass;
        public int PatientType;
        public string? PersonenkreisNummer;
        public bool PersongruppeNeunWarnungAusblenden;
        public int PlanType;
        public string? PriorPatientLocation;
        public string? ScheinuntergruppeNummer;
        public string? ServicingFacilityMeaning;
        public string? ServicingFacilityValue;
        public string? SKTBemerkung;
        public DateTime SKTGueltigBis;
        public DateTime SKTGueltigVon;
        public string? SKTZusatzangaben;
        public DateTime StationaereBehandlungBis;
        public DateTime StationaereBehandlungVon;
        public string? UeberweiserAndere;
        public string? UeberweiserASVNR;
        public string? UeberweiserLANRASV;
        public string? UeberweisungAn;
        public bool Unfallfolgen;
        public string? VerdachtDiagnose;
        public string? WeiterbehandelnderArzt;
    }

    public class VisitFormatter : IMessagePackFormatter<Visit>
    {
        /// <summary>
        /// Serialize always throws, so this formatter decodes Visit values but cannot encode them.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, Visit value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of Visit unsupported");
        }

        public Visit? Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil token is consumed and returns null before any depth is counted.
            if (reader.TryReadNil())
            {
                return null;
            }

            // Raises reader.Depth by one and throws past the options' maximum. The decrement after
            // the last read undoes it.
            options.Security.DepthStep(ref reader);

            var count = reader.ReadArrayHeader();
            // 81 must equal the number of reads below. With 81 reads and no skips, the reader ends
            // exactly at the array's end.
            if (count != 81)
                throw new Exception();

            // From here the reads form one strict sequence. A read of the wrong type throws, while
            // a read whose type matches a neighbour simply takes the neighbouring element's value.
            var id = reader.ReadInt32();
            var aclVersion = reader.ReadInt32();
            var aclLastUser = reader.ReadInt32();
            // FromBinary splits the Int64 into DateTimeKind and ticks. A value that was Local when
            // encoded is adjusted to the receiving machine's time zone.
            var aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            var abrechnungsgebietNummer = reader.ReadString();
            var accessionNumber = reader.ReadString();
            // ACLFrom and ACLUntil are the 7th and 8th elements, after AccessionNumber, because
            // the order ignores case. The prefix acc sorts before acl, and acl sorts before adm of
            // AdmitDateTime.
            var aclFrom = DateTime.FromBinary(reader.ReadInt64());
            var aclUntil = DateTime.FromBinary(reader.ReadInt64());
            var admitDateTime = DateTime.FromBinary(reader.ReadInt64());
            var alternateVisitID = reader.ReadString();
            // ReadInt32 throws OverflowException for integers beyond the int range, and it throws
            // on nil, so AmtlichePersona never becomes null.
            var amtlichePersona = reader.ReadInt32();
            var assignedPatientLocation = reader.ReadString();
            var auftrag = reader.ReadString();
            var auftragDiagnoseVerdacht = reader.ReadString();
            var ausnahmeindikation = reader.ReadString();
            var ausstellungsdatum = DateTime.FromBinary(reader.ReadInt64());
            var bbAuftragsNummer = reader.ReadString();
            var bbEinverstaendnisVon = DateTime.FromBinary(reader.ReadInt64());
            var bbPseudoNummer = reader.ReadString();
            var befundMedikation = reader.ReadString();
            var behandlungstagbeiIVDLeistungen = DateTime.FromBinary(reader.ReadInt64());
            var contractEffectiveDate = DateTime.FromBinary(reader.ReadInt64());
            var diagnoseerlaeuterung = reader.ReadString();
            var dischargeDateTime = DateTime.FromBinary(reader.ReadInt64());
            // This is the first boolean element. ReadBoolean accepts only the MessagePack true and
            // false tokens.
            var eingeschraenkterLeistungsanspruch = reader.ReadBoolean();
            var entries = reader.ReadString();
            var erstveranlasserASVTeamnummer = reader.ReadString();
            var erstveranlasserBSNR = reader.ReadString();
            var erstveranlasserLANR = reader.ReadString();
            var erstveranlasserPseudoLANRASV = reader.ReadString();
            // GUID stays a string, with no Guid parsing here.
            var guid = reader.ReadString();
            var insuranceCompanyAddress = reader.ReadString();
            var insuranceCompanyID = reader.ReadString();
            var insuranceCompanyName = reader.ReadString();
            var insuranceGroupName = reader.ReadString();
            var insuranceGroupNumber = reader.ReadString();
            var insurancePlanID = reader.ReadString();
            var insuredsAddress = reader.ReadString();
            // Uses the same Int64 date encoding. A 0 gives DateTime.MinValue, year 1, rather than
            // null.
            var insuredsDateOfBirth = DateTime.FromBinary(reader.ReadInt64());
            var insuredsIDNumber = reader.ReadString();
            var insuredsRelationshipToPatient = reader.ReadString();
            var insuredsStatus = reader.ReadString();
            // ISPKarteGueltigBis is read before Ist116b because, at the third letter, p sorts
            // before t.
            var ispKarteGueltigBis = DateTime.FromBinary(reader.ReadInt64());
            var ist116b = reader.ReadBoolean();
            var istUeberweiserAndere = reader.ReadBoolean();
            var kbvMuster = reader.ReadInt32();
            var kurativNummer = reader.ReadString();
            var nameOfInsuredGivenname = reader.ReadString();
            var nameOfInsuredMiddlename = reader.ReadString();
            var nameOfInsuredPrefix = reader.ReadString();
            var nameOfInsuredSuffix = reader.ReadString();
            // NameOfInsuredGivenname through NameOfInsuredSurname arrive as five separate nullable
            // strings, in alphabetical order.
            var nameOfInsuredSurname = reader.ReadString();
            var orderPlacer = reader.ReadString();
            var orderPlacerAddress = reader.ReadString();
            var orderPlacerAddress2 = reader.ReadString();
            var orderPlacerBSNR = reader.ReadString();
            var orderPlacerLANR = reader.ReadString();
            // Patient, PatientCharge, PatientClass and PatientType are four consecutive Int32
            // elements. A nil in any of them throws.
            var patient = reader.ReadInt32();
            var patientCharge = reader.ReadInt32();
            var patientClass = reader.ReadInt32();
            var patientType = reader.ReadInt32();
            var personenkreisNummer = reader.ReadString();
            // PersongruppeNeunWarnungAusblenden follows PersonenkreisNummer because, after person,
            // e sorts before g.
            var persongruppeNeunWarnungAusblenden = reader.ReadBoolean();
            var planType = reader.ReadInt32();
            var priorPatientLocation = reader.ReadString();
            var scheinuntergruppeNummer = reader.ReadString();
            var servicingFacilityMeaning = reader.ReadString();
            var servicingFacilityValue = reader.ReadString();
            // The SKT fields follow the ServicingFacility fields because se sorts before sk.
            // SKTGueltigBis precedes SKTGueltigVon for the same reason.
            var sktBemerkung = reader.ReadString();
            var sktGueltigBis = DateTime.FromBinary(reader.ReadInt64());
            var sktGueltigVon = DateTime.FromBinary(reader.ReadInt64());
            var sktZusatzangaben = reader.ReadString();
            // Bis is read before Von by the alphabetical rule. Both are Int64, so swapping these
            // two reads would exchange the dates without any exception.
            var stationaereBehandlungBis = DateTime.FromBinary(reader.ReadInt64());
            var stationaereBehandlungVon = DateTime.FromBinary(reader.ReadInt64());
            var ueberweiserAndere = reader.ReadString();
            var ueberweiserASVNR = reader.ReadString();
            var ueberweiserLANRASV = reader.ReadString();
            // UeberweisungAn follows UeberweiserLANRASV because, after ueberweis, e sorts before
            // u.
            var ueberweisungAn = reader.ReadString();
            var unfallfolgen = reader.ReadBoolean();
            var verdachtDiagnose = reader.ReadString();
            // WeiterbehandelnderArzt is the 81st and final element allowed by the count check.
            var weiterbehandelnderArzt = reader.ReadString();

            // Gives back the depth taken by DepthStep, so sibling values that follow are measured
            // at the correct nesting level.
            reader.Depth--;

            // The Visit is created only after all 81 reads succeed, so a failed read produces no
            // partial object.
            return new Visit
            {
                Id = id,
                ACLVersion = aclVersion,
                ACLLastUser = aclLastUser,
                ACLLastDate = aclLastDate,
                AbrechnungsgebietNummer = abrechnungsgebietNummer,
                AccessionNumber = accessionNumber,
                ACLFrom = aclFrom,
                ACLUntil = aclUntil,
                AdmitDateTime = admitDateTime,
                AlternateVisitID = alternateVisitID,
                AmtlichePersona = amtlichePersona,
                AssignedPatientLocation = assignedPatientLocation,
                Auftrag = auftrag,
                AuftragDiagnoseVerdacht = auftragDiagnoseVerdacht,
                Ausnahmeindikation = ausnahmeindikation,
                Ausstellungsdatum = ausstellungsdatum,
                BBAuftragsNummer = bbAuftragsNummer,
                BBEinverstaendnisVon = bbEinverstaendnisVon,
                BBPseudoNummer = bbPseudoNummer,
                BefundMedikation = befundMedikation,
                BehandlungstagbeiIVDLeistungen = behandlungstagbeiIVDLeistungen,
                ContractEffectiveDate = contractEffectiveDate,
                Diagnoseerlaeuterung = diagnoseerlaeuterung,
                DischargeDateTime = dischargeDateTime,
                EingeschraenkterLeistungsanspruch = eingeschraenkterLeistungsanspruch,
                Entries = entries,
                ErstveranlasserASVTeamnummer = erstveranlasserASVTeamnummer,
                ErstveranlasserBSNR = erstveranlasserBSNR,
                ErstveranlasserLANR = erstveranlasserLANR,
                ErstveranlasserPseudoLANRASV = erstveranlasserPseudoLANRASV,
                GUID = guid,
                InsuranceCompanyAddress = insuranceCompanyAddress,
                InsuranceCompanyID = insuranceCompanyID,
                InsuranceCompanyName = insuranceCompanyName,
                InsuranceGroupName = insuranceGroupName,
                InsuranceGroupNumber = insuranceGroupNumber,
                InsurancePlanID = insurancePlanID,
                InsuredsAddress = insuredsAddress,
                InsuredsDateOfBirth = insuredsDateOfBirth,
                InsuredsIDNumber = insuredsIDNumber,
                InsuredsRelationshipToPatient = insuredsRelationshipToPatient,
                InsuredsStatus = insuredsStatus,
                ISPKarteGueltigBis = ispKarteGueltigBis,
                Ist116b = ist116b,
                IstUeberweiserAndere = istUeberweiserAndere,
                KBVMuster = kbvMuster,
                KurativNummer = kurativNummer,
                NameOfInsuredGivenname = nameOfInsuredGivenname,
                NameOfInsuredMiddlename = nameOfInsuredMiddlename,
                NameOfInsuredPrefix = nameOfInsuredPrefix,
                NameOfInsuredSuffix = nameOfInsuredSuffix,
                NameOfInsuredSurname = nameOfInsuredSurname,
                OrderPlacer = orderPlacer,
                OrderPlacerAddress = orderPlacerAddress,
                OrderPlacerAddress2 = orderPlacerAddress2,
                OrderPlacerBSNR = orderPlacerBSNR,
                OrderPlacerLANR = orderPlacerLANR,
                Patient = patient,
                PatientCharge = patientCharge,
                PatientClass = patientClass,
                PatientType = patientType,
                PersonenkreisNummer = personenkreisNummer,
                PersongruppeNeunWarnungAusblenden = persongruppeNeunWarnungAusblenden,
                PlanType = planType,
                PriorPatientLocation = priorPatientLocation,
                ScheinuntergruppeNummer = scheinuntergruppeNummer,
                ServicingFacilityMeaning = servicingFacilityMeaning,
                ServicingFacilityValue = servicingFacilityValue,
                SKTBemerkung = sktBemerkung,
                SKTGueltigBis = sktGueltigBis,
                SKTGueltigVon = sktGueltigVon,
                SKTZusatzangaben = sktZusatzangaben,
                StationaereBehandlungBis = stationaereBehandlungBis,
                StationaereBehandlungVon = stationaereBehandlungVon,
                UeberweiserAndere = ueberweiserAndere,
                UeberweiserASVNR = ueberweiserASVNR,
                UeberweiserLANRASV = ueberweiserLANRASV,
                UeberweisungAn = ueberweisungAn,
                Unfallfolgen = unfallfolgen,
                VerdachtDiagnose = verdachtDiagnose,
                WeiterbehandelnderArzt = weiterbehandelnderArzt,
            };
        }
    }
}
