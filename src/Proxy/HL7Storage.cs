/*
 * Holds one HL7Storage record: Id, ACLVersion, an int named HL7Data and the string MessagePart.
 */
namespace DalleFen.Proxy
{
    public class HL7Storage
    {
        public int Id;
        public int ACLVersion;
        public int HL7Data;
        public string MessagePart;
    }
}
