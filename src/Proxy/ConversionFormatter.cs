/*
 * Reads a Conversion from an 11-element MessagePack array in fixed positions and refuses to write
 * one; a nil yields null. The single decimal element is handed to MessagePack's
 * NativeDecimalFormatter, and every other element uses a direct reader call.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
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
            options.Security.DepthStep(ref reader);
            // There must be exactly 11 elements, matching the 11 reads below; a shorter or longer
            // array throws.
            if (reader.ReadArrayHeader() != 11)
            {
                throw new Exception();
            }
            int id = reader.ReadInt32();
            int aclVersion = reader.ReadInt32();
            int aclLastUser = reader.ReadInt32();
            DateTime aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            // NativeDecimalFormatter expects the decimal in its binary form, so a plain number or
            // string at this position fails to decode.
            decimal amount = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            // Billable must be a true or false marker; nil throws.
            bool billable = reader.ReadBoolean();
            DateTime importDate = DateTime.FromBinary(reader.ReadInt64());
            int importUser = reader.ReadInt32();
            int pointUnit = reader.ReadInt32();
            int tarif = reader.ReadInt32();
            string transactionCode = reader.ReadString();
            reader.Depth--;
            return new Conversion()
            {
                Id = id, ACLVersion = aclVersion, ACLLastUser = aclLastUser, ACLLastDate = aclLastDate, Amount = amount, Billable = billable, ImportDate = importDate, ImportUser = importUser, PointUnit = pointUnit, Tarif = tarif, TransactionCode = transactionCode
            };
        }
    }
}
