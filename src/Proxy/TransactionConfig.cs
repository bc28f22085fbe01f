/*
 * Defines TransactionConfig and a MessagePack formatter that can only decode it. The formatter
 * expects a 23-element array: Id and the three ACL fields first, then the remaining fields
 * alphabetically, ignoring case. Each element is read by position with the call for its C# type.
 * Nil yields null and a wrong count throws. The template fields are plain nullable strings.
 */
using System;
using DalleFen.Proxy;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    public class TransactionConfig
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public string? AdditionalCharges;
        public string? DebtCollectionTemplate;
        public DateTime ImportDate;
        public int ImportUser;
        /// <summary>
        /// InvoiceDiscount is the only decimal field and needs NativeDecimalFormatter's binary
        /// form.
        /// </summary>
        public decimal InvoiceDiscount;
        public int InvoiceRecipient;
        public int InvoiceRecipientType;
        public int InvoiceSender;
        public string? InvoiceTemplate;
        public int InvoiceType;
        public int PatientCharge;
        public int PatientClass;
        public int Performer;
        /// <summary>
        /// Reminder1Template through Reminder3Template come before ReminderTemplate in the read
        /// order, because digits sort before letters.
        /// </summary>
        public string? Reminder1Template;
        public string? Reminder2Template;
        public string? Reminder3Template;
        public string? ReminderTemplate;
        /// <summary>
        /// This field is an int, not the TarifCatalog type. This formatter does not resolve it to
        /// an object.
        /// </summary>
        public int TarifCatalog;
        public string? TarifValue;
    }

    public class TransactionConfigFormatter : IMessagePackFormatter<TransactionConfig>
    {
        /// <summary>
        /// Throws unconditionally, because this type is only decoded here.
        /// </summary>
        public void Serialize(ref MessagePackWriter writer, TransactionConfig value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of TransactionConfig unsupported");
        }
        public TransactionConfig? Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil is the only form accepted besides an array. A map or a scalar fails at
            // ReadArrayHeader.
            if (reader.TryReadNil())
            {
                return null;
            }

            // Adds one to reader.Depth and throws past the configured maximum. The decrement after
            // TarifValue restores it.
            options.Security.DepthStep(ref reader);

            var count = reader.ReadArrayHeader();
            // This is the same length as TransactionCatalog's array, so only the element types
            // distinguish the two layouts.
            if (count != 23)
                throw new Exception();

            var id = reader.ReadInt32();
            var aclVersion = reader.ReadInt32();
            var aclLastUser = reader.ReadInt32();
            // Both dates here, ACLLastDate and ImportDate, are Int64 values decoded by
            // DateTime.FromBinary, which keeps their DateTimeKind.
            var aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            var additionalCharges = reader.ReadString();
            var debtCollectionTemplate = reader.ReadString();
            var importDate = DateTime.FromBinary(reader.ReadInt64());
            var importUser = reader.ReadInt32();
            // The decimal is read through NativeDecimalFormatter on this reader, so the position
            // moves past it before invoiceRecipient.
            var invoiceDiscount = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            var invoiceRecipient = reader.ReadInt32();
            var invoiceRecipientType = reader.ReadInt32();
            var invoiceSender = reader.ReadInt32();
            var invoiceTemplate = reader.ReadString();
            var invoiceType = reader.ReadInt32();
            var patientCharge = reader.ReadInt32();
            var patientClass = reader.ReadInt32();
            var performer = reader.ReadInt32();
            var reminder1Template = reader.ReadString();
            var reminder2Template = reader.ReadString();
            var reminder3Template = reader.ReadString();
            var reminderTemplate = reader.ReadString();
            var tarifCatalog = reader.ReadInt32();
            // TarifValue is the last element. The count check guarantees nothing follows it.
            var tarifValue = reader.ReadString();

            reader.Depth--;

            // Built only after every read has succeeded.
            return new TransactionConfig
            {
                Id = id,
                ACLVersion = aclVersion,
                ACLLastUser = aclLastUser,
                ACLLastDate = aclLastDate,
                AdditionalCharges = additionalCharges,
                DebtCollectionTemplate = debtCollectionTemplate,
                ImportDate = importDate,
                ImportUser = importUser,
                InvoiceDiscount = invoiceDiscount,
                InvoiceRecipient = invoiceRecipient,
                InvoiceRecipientType = invoiceRecipientType,
                InvoiceSender = invoiceSender,
                InvoiceTemplate = invoiceTemplate,
                InvoiceType = invoiceType,
                PatientCharge = patientCharge,
                PatientClass = patientClass,
                Performer = performer,
                Reminder1Template = reminder1Template,
                Reminder2Template = reminder2Template,
                Reminder3Template = reminder3Template,
                ReminderTemplate = reminderTemplate,
                TarifCatalog = tarifCatalog,
                TarifValue = tarifValue,
            };
        }
    }
}
