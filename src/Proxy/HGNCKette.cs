/*
 * Holds one HGNCKette record: Id, ACL values, three strings and Performer as an int.
 */
using System;

namespace DalleFen.Proxy
{
    public class HGNCKette
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public string GUID;
        /// <summary>
        /// HGNCJson is kept as a string; nothing here parses its content.
        /// </summary>
        public string HGNCJson;
        public string Meaning;
        public int Performer;
    }
}
