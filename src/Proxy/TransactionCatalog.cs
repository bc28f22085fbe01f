/*
 * Defines TransactionCatalog and a MessagePack formatter that only reads it, from a 23-element
 * array in a fixed order. Id and the three ACL fields come first, then the rest alphabetically,
 * ignoring case. Nil yields null, a different element count throws, and writing always throws.
 */
using System;
using DalleFen.Proxy;
using MessagePack;
using MessagePack.Formatters;

namespace DalleFen.Proxy
{
    public class TransactionCatalog
    {
        public int Id;
        public int ACLVersion;
        public int ACLLastUser;
        public DateTime ACLLastDate;
        public bool Billable;
        public bool Discountable;
        public int DurationMinutes;
        /// <summary>
        /// EBMs and GoAEs each arrive as one nullable string, not as a MessagePack array.
        /// </summary>
        public string? EBMs;
        public string? GoAEs;
        public string? HGNCJson;
        public DateTime ImportDate;
        public int ImportUser;
        public bool IsAdditionalCharge;
        public string? Meaning;
        public string? OMIM_G_Code;
        public string? OMIM_G_Text;
        public string? OMIM_P_Code;
        public string? OMIM_P_Text;
        public int Performer;
        public int Points;
        public string? Schema;
        /// <summary>
        /// UnitCost is the record's only decimal field.
        /// </summary>
        public decimal UnitCost;
        public string? Value;
    }

    public class TransactionCatalogFormatter : IMessagePackFormatter<TransactionCatalog>
    {
        public void Serialize(ref MessagePackWriter writer, TransactionCatalog value, MessagePackSerializerOptions options)
        {
            throw new Exception("serialize of TransactionCatalog unsupported");
        }
        public TransactionCatalog? Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            // This is the depth guard. The decrement after Value reverses it, so nesting limits
            // stay accurate for whatever follows.
            options.Security.DepthStep(ref reader);

            var count = reader.ReadArrayHeader();
            // The header check guards only the length. An array of 23 elements with the wrong
            // types passes here and fails at the first read whose type does not match.
            if (count != 23)
                throw new Exception();

            var id = reader.ReadInt32();
            var aclVersion = reader.ReadInt32();
            var aclLastUser = reader.ReadInt32();
            // This is the Int64 from DateTime.ToBinary. For example, 0 decodes to
            // DateTime.MinValue, and ImportDate below follows the same rule.
            var aclLastDate = DateTime.FromBinary(reader.ReadInt64());
            // Billable and Discountable must be MessagePack booleans, not 0 or 1.
            var billable = reader.ReadBoolean();
            var discountable = reader.ReadBoolean();
            var durationMinutes = reader.ReadInt32();
            var ebms = reader.ReadString();
            var goAEs = reader.ReadString();
            var hgncJson = reader.ReadString();
            var importDate = DateTime.FromBinary(reader.ReadInt64());
            var importUser = reader.ReadInt32();
            var isAdditionalCharge = reader.ReadBoolean();
            var meaning = reader.ReadString();
            var omim_G_Code = reader.ReadString();
            var omim_G_Text = reader.ReadString();
            var omim_P_Code = reader.ReadString();
            var omim_P_Text = reader.ReadString();
            // Performer and Points are plain Int32 elements. They throw on nil or on values beyond
            // the int range.
            var performer = reader.ReadInt32();
            var points = reader.ReadInt32();
            var schema = reader.ReadString();
            // UnitCost is read through NativeDecimalFormatter on the same reader, between Schema
            // and Value.
            var unitCost = MessagePack.Formatters.NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
            var value = reader.ReadString();

            reader.Depth--;

            // Assigned in one initializer once all 23 reads have succeeded.
            return new TransactionCatalog
            {
                Id = id,
                ACLVersion = aclVersion,
                ACLLastUser = aclLastUser,
                ACLLastDate = aclLastDate,
                Billable = billable,
                Discountable = discountable,
                DurationMinutes = durationMinutes,
                EBMs = ebms,
                GoAEs = goAEs,
                HGNCJson = hgncJson,
                ImportDate = importDate,
                ImportUser = importUser,
                IsAdditionalCharge = isAdditionalCharge,
                Meaning = meaning,
                OMIM_G_Code = omim_G_Code,
                OMIM_G_Text = omim_G_Text,
                OMIM_P_Code = omim_P_Code,
                OMIM_P_Text = omim_P_Text,
                Performer = performer,
                Points = points,
                Schema = schema,
                UnitCost = unitCost,
                Value = value,
            };
        }
    }
}
