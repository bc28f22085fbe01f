/*
 * Holds one Invoice record as 66 public fields with no behaviour; InvoiceFormatter fills each one
 * by position, in the declared order.
 */
using System;

namespace DalleFen.Proxy
{
    public class Invoice
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public DateTime BookkeepingDate;
        public string Content;
        public DateTime Date;
        public DateTime DebtCollectionDate;
        public DateTime DebtCollectionExecution;
        public DateTime DueDate;
        /// <summary>
        /// InvoiceRun is a plain int here, not an InvoiceRun object.
        /// </summary>
        public int InvoiceRun;
        public int InvoiceType;
        public bool IsExportable;
        public string Material;
        public string Note;
        public string Number;
        /// <summary>
        /// PatientCharge, PatientClass and PatientGender are ints.
        /// </summary>
        public int PatientCharge;
        public int PatientClass;
        public DateTime PatientDateOfBirth;
        public int PatientGender;
        public string PatientGivenname;
        public string PatientMiddlename;
        public string PatientNameAtBirth;
        public string PatientPrefix;
        public string PatientSuffix;
        public string PatientSurname;
        /// <summary>
        /// PayedAmount and the three reminder charges are the only decimal fields; each is decoded
        /// by NativeDecimalFormatter.
        /// </summary>
        public decimal PayedAmount;
        public DateTime PaymentDate;
        public int Performer;
        public string RecipientCity;
        public string RecipientCountry;
        public string RecipientName;
        public string RecipientPostalCode;
        public string RecipientRegion;
        public string RecipientStreet;
        public string ReductionNote;
        /// <summary>
        /// Reminders 1 to 3 each have a charge, a date and an execution date, and ReminderDate and
        /// ReminderExecution form a further pair without a charge.
        /// </summary>
        public decimal Reminder1Charge;
        public DateTime Reminder1Date;
        public DateTime Reminder1Execution;
        public decimal Reminder2Charge;
        public DateTime Reminder2Date;
        public DateTime Reminder2Execution;
        public decimal Reminder3Charge;
        public DateTime Reminder3Date;
        public DateTime Reminder3Execution;
        public DateTime ReminderDate;
        public DateTime ReminderExecution;
        public DateTime SendDate;
        public string SenderCity;
        public string SenderCountry;
        public string SenderName;
        public string SenderPostalCode;
        public string SenderRegion;
        public string SenderStreet;
        public string SubmitterName;
        /// <summary>
        /// TarifCatalog is an int, while TarifMeaning and TarifValue are strings and TarifFrom and
        /// TarifUntil are dates.
        /// </summary>
        public int TarifCatalog;
        public DateTime TarifFrom;
        public string TarifMeaning;
        public DateTime TarifUntil;
        public string TarifValue;
        /// <summary>
        /// The six template fields are plain strings and may be null when the element was nil.
        /// </summary>
        public string Template;
        public string TemplateDebtCollection;
        public string TemplateReminder;
        public string TemplateReminder1;
        public string TemplateReminder2;
        public string TemplateReminder3;
    }
}
