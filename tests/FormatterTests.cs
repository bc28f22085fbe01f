/*
 * Tests the MessagePack formatters that ReflectiveResolver gathers from the Patient assembly by
 * writing positional arrays by hand and decoding them into Patient and Conversion. Bytes runs a
 * writing lambda against a fresh writer and returns the flushed bytes, and WritePatient lays out
 * the Patient array that two tests reuse. The last two tests pin edge cases: nil decodes to null,
 * a short array and serializing a Patient both throw, and the resolver refuses a type that has two
 * formatters.
 */
using System;
using System.Buffers;
using DalleFen;
using DalleFen.Proxy;
using MessagePack;
using MessagePack.Formatters;
using Xunit;

namespace DalleFen.Tests;

public class FormatterTests
{
    static readonly MessagePackSerializerOptions Options =
        MessagePackSerializerOptions.Standard.WithResolver(new ReflectiveResolver(typeof(Patient).Assembly));

    static readonly DateTime Stamp = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
    static readonly DateTime Birthday = new DateTime(1980, 12, 24, 0, 0, 0, DateTimeKind.Unspecified);

    /// <summary>
    /// The writer is passed by ref because MessagePackWriter is a struct that carries its own
    /// position; a by-value Action would write into a copy whose bytes the original's Flush would
    /// not commit.
    /// </summary>
    delegate void Write(ref MessagePackWriter writer);

    static byte[] Bytes(Write write)
    {
        var buffer = new ArrayBufferWriter<byte>();
        var writer = new MessagePackWriter(buffer);
        write(ref writer);
        // Flush commits bytes still held inside the writer to the buffer; without it WrittenMemory
        // can come back short or empty.
        writer.Flush();
        return buffer.WrittenMemory.ToArray();
    }

    /// <summary>
    /// Lays out a Patient as a positional array: the id and ACL values first, then the address id
    /// and the fields from Bloodgroup to SystemID in the order the asserts read them; count changes
    /// only the header, so a smaller count announces fewer elements than follow.
    /// </summary>
    static void WritePatient(ref MessagePackWriter w, int count = 21)
    {
        w.WriteArrayHeader(count);
        w.Write(7); w.Write(2); w.Write(3);
        // Dates go as DateTime.ToBinary longs, which keep the Kind; a 0 decodes as
        // DateTime.MinValue, which is what the DateOfDeath assert expects, and the two zeros here
        // are read by no assert.
        w.Write(Stamp.ToBinary()); w.Write(0L); w.Write(0L);
        w.Write(42);
        w.Write("A+"); w.WriteNil(); w.Write("100-123-456"); w.Write("note");
        w.Write(Birthday.ToBinary()); w.Write(0L);
        w.Write(2);
        w.Write("Anna"); w.WriteNil(); w.Write("Schmidt"); w.Write("Dr."); w.WriteNil(); w.Write("Müller"); w.Write("S1");
    }

    [Fact]
    public void PatientDecodesFromItsPositionalArray()
    {
        var p = MessagePackSerializer.Deserialize<Patient>(Bytes((ref MessagePackWriter w) => WritePatient(ref w)), Options);

        Assert.Equal((7, 2, 3, 42, 2), (p.Id, p.ACLVersion, p.ACLLastUser, p.Adresse, p.Gender));
        Assert.Equal(Stamp, p.ACLLastDate);
        Assert.Equal(DateTimeKind.Utc, p.ACLLastDate.Kind);
        Assert.Equal(Birthday, p.DateOfBirth);
        Assert.Equal(DateTimeKind.Unspecified, p.DateOfBirth.Kind);
        Assert.Equal(DateTime.MinValue, p.DateOfDeath);
        Assert.Equal(("A+", "100-123-456", "note"), (p.Bloodgroup, p.ClinicID, p.Comment));
        Assert.Equal(("Anna", "Schmidt", "Dr.", "Müller", "S1"), (p.Givenname, p.NameAtBirth, p.Prefix, p.Surname, p.SystemID));
        Assert.Null(p.Cave);
        Assert.Null(p.Middlename);
        Assert.Null(p.Suffix);
    }

    [Fact]
    public void ConversionDecodesNativeDecimalAndBoolean()
    {
        var bytes = Bytes((ref MessagePackWriter w) =>
        {
            w.WriteArrayHeader(11);
            w.Write(1); w.Write(1); w.Write(9); w.Write(Stamp.ToBinary());
            // Amount and Billable use MessagePack's own decimal and boolean encodings, so the
            // Conversion formatter must read those native forms at these two positions.
            NativeDecimalFormatter.Instance.Serialize(ref w, 1234.5678m, Options);
            w.Write(true);
            w.Write(Stamp.ToBinary()); w.Write(5); w.Write(100); w.Write(3);
            w.Write("03010");
        });

        var c = MessagePackSerializer.Deserialize<Conversion>(bytes, Options);

        Assert.Equal(1234.5678m, c.Amount);
        Assert.True(c.Billable);
        Assert.Equal(Stamp, c.ImportDate);
        Assert.Equal((5, 100, 3, "03010"), (c.ImportUser, c.PointUnit, c.Tarif, c.TransactionCode));
    }

    [Fact]
    public void FormatterRules_NilIsNull_WrongLengthThrows_SerializeRefused()
    {
        // A lone nil byte decodes as a null Patient rather than throwing.
        Assert.Null(MessagePackSerializer.Deserialize<Patient>(new byte[] { MessagePackCode.Nil }, Options));

        // The header claims 20 elements while 21 values follow; decoding is expected to reject
        // that length.
        var shortArray = Bytes((ref MessagePackWriter w) => WritePatient(ref w, 20));
        Assert.Throws<MessagePackSerializationException>(() => MessagePackSerializer.Deserialize<Patient>(shortArray, Options));

        // MessagePackSerializer wraps the formatter's exception, so the formatter's own message is
        // found on InnerException.
        var e = Assert.Throws<MessagePackSerializationException>(() => MessagePackSerializer.Serialize(new Patient(), Options));
        Assert.Equal("serialize of Patient unsupported", e.InnerException!.Message);
    }

    [Fact]
    public void ResolverGivesNullForUnknownTypes_AndRefusesTwoFormattersForOneType()
    {
        // PatientResponse has no formatter in that assembly, so the resolver answers null instead
        // of throwing.
        Assert.Null(new ReflectiveResolver(typeof(Patient).Assembly).GetFormatter<PatientResponse>());

        // The test assembly adds SecondPatientFormatter, a second formatter for Patient, and
        // construction fails with ArgumentException.
        Assert.Throws<ArgumentException>(() => new ReflectiveResolver(typeof(Patient).Assembly, typeof(SecondPatientFormatter).Assembly));
    }

    /// <summary>
    /// Its members are never called; it only has to exist in the test assembly for the resolver to
    /// find it.
    /// </summary>
    public class SecondPatientFormatter : IMessagePackFormatter<Patient>
    {
        public void Serialize(ref MessagePackWriter writer, Patient value, MessagePackSerializerOptions options) => throw new NotSupportedException();
        public Patient Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) => throw new NotSupportedException();
    }
}
