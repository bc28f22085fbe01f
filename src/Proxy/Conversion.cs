/*
 * Holds one Conversion record as public fields only; ConversionFormatter fills it by position.
 */
using System;

namespace DalleFen.Proxy
{
    public class Conversion
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        /// <summary>
        /// Amount is a decimal and is decoded by NativeDecimalFormatter, not by a plain reader
        /// call.
        /// </summary>
        public decimal Amount;
        public bool Billable;
        public DateTime ImportDate;
        public int ImportUser;
        public int PointUnit;
        public int Tarif;
        public string TransactionCode;
    }
}
