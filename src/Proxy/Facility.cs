/*
 * Holds one Facility record as public fields only; FacilityFormatter fills every field by
 * position, in the declared order.
 */
using System;

namespace DalleFen.Proxy
{
    public class Facility
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public string BSNR;
        public string City;
        public string Country;
        /// <summary>
        /// The bool fields keep their names as they stand, digits included, and each one holds a
        /// single true or false flag.
        /// </summary>
        public bool eArztbrief7;
        public bool eAU6;
        public bool eHBA10;
        public string Email;
        public bool eMP4;
        public bool ePAStufe3;
        public bool eRezept1;
        public bool eVDGA;
        public string FacilityName;
        public string Fax;
        public bool Kartenterminal8;
        public bool KIM5;
        /// <summary>
        /// Materialen is an int that sits among the bools, so it is read with ReadInt32, and a nil
        /// there throws.
        /// </summary>
        public int Materialen;
        public int MaxDurationMinutes;
        public bool NFDM3;
        public string PersonName;
        public string PostalCode;
        public string Region;
        public string RVSAData;
        public bool SMCB9;
        public string Street;
        public string Telephone;
    }
}
