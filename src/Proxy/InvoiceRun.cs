/*
 * Holds one InvoiceRun record as public fields with no behaviour: Id, ACL values, three DateTimes,
 * the OneClick values and Performer.
 */
using System;

namespace DalleFen.Proxy
{
    public class InvoiceRun
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public DateTime Date;
        public DateTime From;
        /// <summary>
        /// OneClickGuid is kept as a string, not as a Guid.
        /// </summary>
        public string OneClickGuid;
        public int OneClickVersion;
        public int Performer;
        public DateTime Until;
    }
}
