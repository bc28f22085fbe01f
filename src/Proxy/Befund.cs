/*
 * Holds one Befund record as public fields with no behaviour; BefundFormatter fills them in the
 * same order as they are declared here.
 */
using System;

namespace DalleFen.Proxy
{
    public class Befund
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public DateTime ACLFrom;
        public DateTime ACLUntil;
        public string BefundID;
        public string Befundnummer;
        public DateTime Date;
        public string Info;
        public string Inhalt;
        public string Sender;
        /// <summary>
        /// Visit holds a plain int and not an object.
        /// </summary>
        public int Visit;
    }
}
