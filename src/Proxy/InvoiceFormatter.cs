using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    /// <summary>
    /// Decodes an Invoice from a positional array of exactly 66 elements; encoding is refused.
    /// </summary>
    public class InvoiceFormatter : IMessagePackFormatter<Invoice>
    {
        public void Serialize(ref MessagePackWriter writer, Invoice value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of Invoice unsupported");
        }

        public Invoice Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            // Counts one nesting level against the depth limit; it is undone after all 66 reads.
            options.Security.DepthStep(ref reader);
            // A count other than 66 throws before any field is read.
            if (reader.ReadArrayHeader() != 66)
            {
                throw new Exception();
            }
            // Reads must follow the wire order exactly. Long runs of one type, such as the
            // DateTime and string blocks, would accept a swap without an error and silently fill
            // the wrong fields.
            int p1 = reader.ReadInt32();
            int p2 = reader.ReadInt32();
            int p3 = reader.ReadInt32();
            // Every DateTime here is an Int64 in DateTime.ToBinary form, so the DateTimeKind
            // survives the transfer.
            DateTime p4 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p5 = DateTime.FromBinary(reader.ReadInt64());
            string p6 = reader.ReadString();
            DateTime p7 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p8 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p9 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p10 = DateTime.FromBinary(reader.ReadInt64());
            int p11 = reader.ReadInt32();
            int p12 = reader.ReadInt32();
            bool p13 = reader.ReadBoolean();
            string p14 = reader.ReadString();
            string p15 = reader.ReadString();
            string p16 = reader.ReadString();
            int p17 = reader.ReadInt32();
            int p18 = reader.ReadInt32();
            DateTime p19 = DateTime.FromBinary(reader.ReadInt64());
            int p20 = reader.ReadInt32();
            string p21 = reader.ReadString();
            string p22 = reader.ReadString();
            string p23 = reader.ReadString();
            string p24 = reader.ReadString();
            string p25 = reader.ReadString();
            string p26 = reader.ReadString();
            // PayedAmount and the three reminder charges use the native decimal formatter, so the
            // sender must use the same encoding for them.
            decimal p27 = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            DateTime p28 = DateTime.FromBinary(reader.ReadInt64());
            int p29 = reader.ReadInt32();
            string p30 = reader.ReadString();
            string p31 = reader.ReadString();
            string p32 = reader.ReadString();
            string p33 = reader.ReadString();
            string p34 = reader.ReadString();
            string p35 = reader.ReadString();
            string p36 = reader.ReadString();
            // Each reminder block is read as charge, then date, then execution, repeated for
            // levels 1 to 3.
            decimal p37 = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            DateTime p38 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p39 = DateTime.FromBinary(reader.ReadInt64());
            decimal p40 = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            DateTime p41 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p42 = DateTime.FromBinary(reader.ReadInt64());
            decimal p43 = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            DateTime p44 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p45 = DateTime.FromBinary(reader.ReadInt64());
            // After Reminder3Date come Reminder3Execution, ReminderDate, ReminderExecution and
            // SendDate, all five in DateTime.ToBinary form.
            DateTime p46 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p47 = DateTime.FromBinary(reader.ReadInt64());
            DateTime p48 = DateTime.FromBinary(reader.ReadInt64());
            string p49 = reader.ReadString();
            string p50 = reader.ReadString();
            string p51 = reader.ReadString();
            string p52 = reader.ReadString();
            string p53 = reader.ReadString();
            string p54 = reader.ReadString();
            string p55 = reader.ReadString();
            int p56 = reader.ReadInt32();
            // TarifFrom and TarifUntil are separated by TarifMeaning on the wire.
            DateTime p57 = DateTime.FromBinary(reader.ReadInt64());
            string p58 = reader.ReadString();
            DateTime p59 = DateTime.FromBinary(reader.ReadInt64());
            string p60 = reader.ReadString();
            string p61 = reader.ReadString();
            string p62 = reader.ReadString();
            string p63 = reader.ReadString();
            string p64 = reader.ReadString();
            string p65 = reader.ReadString();
            string p66 = reader.ReadString();
            // Balances the DepthStep call above.
            reader.Depth--;
            return new Invoice()
            {
                Id = p1, ACLVersion = p2, ACLLastUser = p3, ACLLastDate = p4, BookkeepingDate = p5, Content = p6, Date = p7, DebtCollectionDate = p8, DebtCollectionExecution = p9, DueDate = p10, InvoiceRun = p11, InvoiceType = p12, IsExportable = p13, Material = p14, Note = p15, Number = p16, PatientCharge = p17, PatientClass = p18, PatientDateOfBirth = p19, PatientGender = p20, PatientGivenname = p21, PatientMiddlename = p22, PatientNameAtBirth = p23, PatientPrefix = p24, PatientSuffix = p25, PatientSurname = p26, PayedAmount = p27, PaymentDate = p28, Performer = p29, RecipientCity = p30, RecipientCountry = p31, RecipientName = p32, RecipientPostalCode = p33, RecipientRegion = p34, RecipientStreet = p35, ReductionNote = p36, Reminder1Charge = p37, Reminder1Date = p38, Reminder1Execution = p39, Reminder2Charge = p40, Reminder2Date = p41, Reminder2Execution = p42, Reminder3Charge = p43, Reminder3Date = p44, Reminder3Execution = p45, ReminderDate = p46, ReminderExecution = p47, SendDate = p48, SenderCity = p49, SenderCountry = p50, SenderName = p51, SenderPostalCode = p52, SenderRegion = p53, SenderStreet = p54, SubmitterName = p55, TarifCatalog = p56, TarifFrom = p57, TarifMeaning = p58, TarifUntil = p59, TarifValue = p60, Template = p61, TemplateDebtCollection = p62, TemplateReminder = p63, TemplateReminder1 = p64, TemplateReminder2 = p65, TemplateReminder3 = p66
            };
        }
    }
}
