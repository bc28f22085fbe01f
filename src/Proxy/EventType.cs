/*
 * Holds one EventType entry: Id, ACLVersion and the strings Meaning, Schema and Value, filled by
 * EventTypeFormatter.
 */
namespace DalleFen.Proxy
{
    public class EventType
    {
        public int Id;
        public int ACLVersion;
        public string Meaning;
        public string Schema;
        public string Value;
    }
}
