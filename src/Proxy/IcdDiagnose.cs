/*
 * Holds one IcdDiagnose record as public fields only; IcdDiagnoseFormatter fills it by position.
 */
using System;

namespace DalleFen.Proxy
{
    public class IcdDiagnose
    {
        public int Id;
        public int ACLVersion;
        public string Code;
        /// <summary>
        /// DiagnoseartInteger is the one int among the text fields after Code.
        /// </summary>
        public int DiagnoseartInteger;
        public string Diagnoseerlaeuterung;
        public string Diagnosenausnahmetatbestand;
        public string Diagnosesicherheit;
        public string Seitenlokalisation;
        public DateTime Timestamp;
        public int Visit;
    }
}
