/*
 * Holds one HL7Status entry: Id, ACLVersion, Meaning, Schema, TimeToLive and Value.
 */
namespace DalleFen.Proxy
{
    public class HL7Status
    {
        public int Id;
        public int ACLVersion;
        public string Meaning;
        public string Schema;
        public int TimeToLive;
        public string Value;
    }
}
