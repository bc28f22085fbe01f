/*
 * Holds one EntryType entry: Id, ACLVersion and the strings Meaning, Schema and Value, filled by
 * EntryTypeFormatter.
 */
namespace DalleFen.Proxy
{
    public class EntryType
    {
        public int Id;
        public int ACLVersion;
        public string Meaning;
        public string Schema;
        public string Value;
    }
}
