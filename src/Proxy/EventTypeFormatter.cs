/*
 * Reads an EventType from a five-element MessagePack array, two ints followed by three strings,
 * and refuses to write one; nil yields null.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    public class EventTypeFormatter : IMessagePackFormatter<EventType>
    {
        public void Serialize(ref MessagePackWriter writer, EventType value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of EventType unsupported");
        }

        public EventType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            options.Security.DepthStep(ref reader);
            // Exactly 5 elements are expected; any other count throws before reading.
            if (reader.ReadArrayHeader() != 5)
            {
                throw new Exception();
            }
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            // The three strings are read by position only, and each returns null when the element
            // is nil.
            string meaning = reader.ReadString();
            string schema = reader.ReadString();
            string value = reader.ReadString();
            reader.Depth--;
            return new EventType()
            {
                Id = id, ACLVersion = aclVersion, Meaning = meaning, Schema = schema, Value = value
            };
        }
    }
}
