using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    /// <summary>
    /// Decodes a Conversion from a positional array of exactly 11 elements; encoding is refused.
    /// </summary>
    public class ConversionFormatter : IMessagePackFormatter<Conversion>
    {
        public void Serialize(ref MessagePackWriter writer, Conversion value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of Conversion unsupported");
        }

        public Conversion Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            // Counts one nesting level against the depth limit; it is undone after the last
            // element.
            options.Security.DepthStep(ref reader);
            // A count other than 11 throws at once.
            if (reader.ReadArrayHeader() != 11)
            {
                throw new Exception();
            }
            int p1 = reader.ReadInt32();
            int p2 = reader.ReadInt32();
            int p3 = reader.ReadInt32();
            DateTime p4 = DateTime.FromBinary(reader.ReadInt64());
            // Amount is decoded with the native decimal formatter, so the sender must write it in
            // that same encoding rather than as a float or a string.
            decimal p5 = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            bool p6 = reader.ReadBoolean();
            // ImportDate is an Int64 in DateTime.ToBinary form.
            DateTime p7 = DateTime.FromBinary(reader.ReadInt64());
            int p8 = reader.ReadInt32();
            int p9 = reader.ReadInt32();
            int p10 = reader.ReadInt32();
            string p11 = reader.ReadString();
            reader.Depth--;
            return new Conversion()
            {
                Id = p1, ACLVersion = p2, ACLLastUser = p3, ACLLastDate = p4, Amount = p5, Billable = p6, ImportDate = p7, ImportUser = p8, PointUnit = p9, Tarif = p10, TransactionCode = p11
            };
        }
    }
}
