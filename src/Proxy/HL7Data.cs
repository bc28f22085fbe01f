/*
 * Holds one HL7Data record as public fields only; HL7DataFormatter fills it by position.
 */
using System;

namespace DalleFen.Proxy
{
    public class HL7Data
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public string AddPatientID;
        public DateTime BirthDate;
        public string CaseNr;
        public int HL7Status;
        public string MessageType;
        public string PatientID;
        public string PatientName;
        public string RemoteIP;
        /// <summary>
        /// RemotePort is an int and RemoteIP a string; neither value is checked here.
        /// </summary>
        public int RemotePort;
        public string Sender;
        /// <summary>
        /// Timestamp is the last field and is decoded like the other DateTimes.
        /// </summary>
        public DateTime Timestamp;
    }
}
