/*
 * Reads an Invoice from a 66-element MessagePack array and refuses to write one; nil yields null.
 * After the count check, each element is read in declared field order: ints and bools with direct
 * reader calls, DateTimes from their 64-bit binary form, strings that may come back null, and the
 * four decimals through NativeDecimalFormatter. The depth counter is raised before the element
 * reads and lowered after them. The object is assembled in one initializer, so no partly filled
 * Invoice is ever returned.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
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
            options.Security.DepthStep(ref reader);
            // The 66 elements are 10 ints, 19 DateTimes, 1 bool, 4 decimals and 32 strings. Any
            // other count throws before a value is read, but the count alone cannot detect two
            // elements exchanged.
            if (reader.ReadArrayHeader() != 66)
            {
                throw new Exception();
            }
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            int aclLastUser = reader.ReadInt32();
            // ACLLastDate opens a run of DateTimes, interrupted only by Content, that must each be
            // 64-bit integers; a nil at any of them throws.
            DateTime aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            DateTime bookkeepingDate = DateTime.FromBinary(reader.ReadInt64());
            string content = reader.ReadString();
            // Date, DebtCollectionDate, DebtCollectionExecution and DueDate all decode the same
            // way, so reordering them on the sending side would not throw.
            DateTime date = DateTime.FromBinary(reader.ReadInt64());
            DateTime debtCollectionDate = DateTime.FromBinary(reader.ReadInt64());
            DateTime debtCollectionExecution = DateTime.FromBinary(reader.ReadInt64());
            DateTime dueDate = DateTime.FromBinary(reader.ReadInt64());
            int invoiceRun = reader.ReadInt32();
            int invoiceType = reader.ReadInt32();
            // IsExportable is the only bool and must be a true or false marker.
            bool isExportable = reader.ReadBoolean();
            string material = reader.ReadString();
            string note = reader.ReadString();
            string number = reader.ReadString();
            int patientCharge = reader.ReadInt32();
            int patientClass = reader.ReadInt32();
            // PatientDateOfBirth goes through FromBinary, so a missing birth date has to be sent
            // as some 64-bit value; a 0 yields DateTime.MinValue.
            DateTime patientDateOfBirth = DateTime.FromBinary(reader.ReadInt64());
            int patientGender = reader.ReadInt32();
            string patientGivenname = reader.ReadString();
            string patientMiddlename = reader.ReadString();
            string patientNameAtBirth = reader.ReadString();
            string patientPrefix = reader.ReadString();
            string patientSuffix = reader.ReadString();
            string patientSurname = reader.ReadString();
            // PayedAmount is delegated to NativeDecimalFormatter, which expects the decimal's
            // binary form rather than a MessagePack number.
            decimal payedAmount = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            DateTime paymentDate = DateTime.FromBinary(reader.ReadInt64());
            // Performer follows PaymentDate as an int.
            int performer = reader.ReadInt32();
            string recipientCity = reader.ReadString();
            string recipientCountry = reader.ReadString();
            string recipientName = reader.ReadString();
            string recipientPostalCode = reader.ReadString();
            string recipientRegion = reader.ReadString();
            string recipientStreet = reader.ReadString();
            string reductionNote = reader.ReadString();
            // Each reminder is read as charge, date, execution, and the pattern repeats for
            // reminders 2 and 3; the three groups share types, so a mixed-up group would decode
            // without error.
            decimal reminder1Charge = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            DateTime reminder1Date = DateTime.FromBinary(reader.ReadInt64());
            DateTime reminder1Execution = DateTime.FromBinary(reader.ReadInt64());
            decimal reminder2Charge = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            DateTime reminder2Date = DateTime.FromBinary(reader.ReadInt64());
            DateTime reminder2Execution = DateTime.FromBinary(reader.ReadInt64());
            decimal reminder3Charge = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            DateTime reminder3Date = DateTime.FromBinary(reader.ReadInt64());
            DateTime reminder3Execution = DateTime.FromBinary(reader.ReadInt64());
            // ReminderDate and ReminderExecution have no charge before them, unlike the three
            // numbered reminders.
            DateTime reminderDate = DateTime.FromBinary(reader.ReadInt64());
            DateTime reminderExecution = DateTime.FromBinary(reader.ReadInt64());
            // SendDate ends the run of reminder dates before the six sender strings.
            DateTime sendDate = DateTime.FromBinary(reader.ReadInt64());
            string senderCity = reader.ReadString();
            string senderCountry = reader.ReadString();
            string senderName = reader.ReadString();
            string senderPostalCode = reader.ReadString();
            string senderRegion = reader.ReadString();
            string senderStreet = reader.ReadString();
            string submitterName = reader.ReadString();
            // TarifCatalog is an int sitting between a string and a DateTime, so a shift of one
            // position in this area throws here.
            int tarifCatalog = reader.ReadInt32();
            DateTime tarifFrom = DateTime.FromBinary(reader.ReadInt64());
            string tarifMeaning = reader.ReadString();
            // TarifUntil comes after TarifMeaning, not directly after TarifFrom, matching the
            // declared field order.
            DateTime tarifUntil = DateTime.FromBinary(reader.ReadInt64());
            string tarifValue = reader.ReadString();
            // The last seven elements are all strings, and none of them is checked for content.
            string template = reader.ReadString();
            string templateDebtCollection = reader.ReadString();
            string templateReminder = reader.ReadString();
            string templateReminder1 = reader.ReadString();
            string templateReminder2 = reader.ReadString();
            string templateReminder3 = reader.ReadString();
            // Restores the depth raised by DepthStep; reached only after all 66 reads succeeded.
            reader.Depth--;
            return new Invoice()
            {
                Id = id, ACLVersion = aclVersion, ACLLastUser = aclLastUser, ACLLastDate = aclLastDate, BookkeepingDate = bookkeepingDate, Content = content, Date = date, DebtCollectionDate = debtCollectionDate, DebtCollectionExecution = debtCollectionExecution, DueDate = dueDate, InvoiceRun = invoiceRun, InvoiceType = invoiceType, IsExportable = isExportable, Material = material, Note = note, Number = number, PatientCharge = patientCharge, PatientClass = patientClass, PatientDateOfBirth = patientDateOfBirth, PatientGender = patientGender, PatientGivenname = patientGivenname, PatientMiddlename = patientMiddlename, PatientNameAtBirth = patientNameAtBirth, PatientPrefix = patientPrefix, PatientSuffix = patientSuffix, PatientSurname = patientSurname, PayedAmount = payedAmount, PaymentDate = paymentDate, Performer = performer, RecipientCity = recipientCity, RecipientCountry = recipientCountry, RecipientName = recipientName, RecipientPostalCode = recipientPostalCode, RecipientRegion = recipientRegion, RecipientStreet = recipientStreet, ReductionNote = reductionNote, Reminder1Charge = reminder1Charge, Reminder1Date = reminder1Date, Reminder1Execution = reminder1Execution, Reminder2Charge = reminder2Charge, Reminder2Date = reminder2Date, Reminder2Execution = reminder2Execution, Reminder3Charge = reminder3Charge, Reminder3Date = reminder3Date, Reminder3Execution = reminder3Execution, ReminderDate = reminderDate, ReminderExecution = reminderExecution, SendDate = sendDate, SenderCity = senderCity, SenderCountry = senderCountry, SenderName = senderName, SenderPostalCode = senderPostalCode, SenderRegion = senderRegion, SenderStreet = senderStreet, SubmitterName = submitterName, TarifCatalog = tarifCatalog, TarifFrom = tarifFrom, TarifMeaning = tarifMeaning, TarifUntil = tarifUntil, TarifValue = tarifValue, Template = template, TemplateDebtCollection = templateDebtCollection, TemplateReminder = templateReminder, TemplateReminder1 = templateReminder1, TemplateReminder2 = templateReminder2, TemplateReminder3 = templateReminder3
            };
        }
    }
}
