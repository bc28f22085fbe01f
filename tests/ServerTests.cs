using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DalleFen;
using DalleFen.Stubs;
using Nerdbank.Streams;
using StreamJsonRpc;
using Xunit;

namespace DalleFen.Tests;

public class ServerTests
{
    /// <summary>
    /// Anna's birth date is Utc while the others are Unspecified, so the search test can check that
    /// the Kind survives the trip.
    /// </summary>
    static readonly PatientResponse Anna = new(1, "100-123-456", "Dr.", "Anna", "Maria", "Müller", null, "Schmidt",
        new DateTime(1970, 5, 17, 0, 0, 0, DateTimeKind.Utc), default, "w", "MRSA", null, "A+",
        new AdresseInfo(11, "Hauptstraße 1", "Berlin", "01067", "DE", "030 123456", null, "030 654321", "anna@example.org"));
    static readonly PatientResponse Karl = new(2, "100-123-457", null, "Karl", null, "Müller", null, null,
        new DateTime(1965, 1, 2), new DateTime(2025, 2, 3), "m", null, "verstorben", "0-",
        new AdresseInfo(12, "Gartenweg 5", "Potsdam", "14467", "DE", null, null, null, null));
    static readonly PatientResponse Jonas = new(3, "100-123-458", null, "Jonas", null, "Weber", null, null,
        new DateTime(1988, 9, 30), default, "m", null, null, "B+",
        new AdresseInfo(13, "Ringstraße 9", "Leipzig", "04109", "DE", null, null, null, null));

    /// <summary>
    /// Karl has an admission but no order, so no order search can return him.
    /// </summary>
    static readonly AufnahmeResponse[] Aufnahmen = { new(Anna, 501, "A-501"), new(Karl, 502, "A-502"), new(Jonas, 503, "A-503") };
    static readonly AuftragResponse[] Auftraege = { new(Anna, 501, "A-501", 9001, "O-9001"), new(Jonas, 503, "A-503", 9003, "O-9003") };

    /// <summary>
    /// The server target is added and listening before the client attaches; each end's
    /// FullyQualifyNames defaults to false, and the server end is returned so a test can await its
    /// Completion.
    /// </summary>
    static (IServer Client, RPCEndpoint ClientEnd, RPCEndpoint ServerEnd) Connect(bool qualifyClient = false, bool qualifyServer = false)
    {
        var (serverStream, clientStream) = FullDuplexStream.CreatePair();
        var serverEnd = RPCEndpoint.Create(serverStream, typeof(IServer).Assembly);
        serverEnd.FullyQualifyNames = qualifyServer;
        serverEnd.AddLocalRpcTarget<IServer>(new Server(new[] { Anna, Karl, Jonas }, Aufnahmen, Auftraege));
        serverEnd.StartListening();
        var clientEnd = RPCEndpoint.Create(clientStream, typeof(IServer).Assembly);
        clientEnd.FullyQualifyNames = qualifyClient;
        var client = clientEnd.Attach<IServer>();
        clientEnd.StartListening();
        return (client, clientEnd, serverEnd);
    }

    /// <summary>
    /// Drains the whole stream, so a remote error or cancellation surfaces as the exception of the
    /// returned task.
    /// </summary>
    static async Task<List<T>> ToList<T>(IAsyncEnumerable<T> items)
    {
        var list = new List<T>();
        await foreach (var item in items) list.Add(item);
        return list;
    }

    [Fact]
    public async Task PatientSearchReturnsMatchesWithEveryField()
    {
        var (client, clientEnd, _) = Connect();
        using (clientEnd)
        {
            var found = await ToList(client.GetPatientsAsync(new PatientRequest(GoogleSuche: "müller")));

            Assert.Equal(new[] { Anna, Karl }, found);
            Assert.Equal((DateTimeKind.Utc, DateTimeKind.Unspecified), (found[0].Geburtsdatum.Kind, found[1].Geburtsdatum.Kind));
        }
    }

    [Fact]
    public async Task AdmissionSearchReturnsMatchesWithEveryField()
    {
        var (client, clientEnd, _) = Connect();
        // Admission numbers compare exactly, so "A-502" picks Karl's admission only.
        using (clientEnd)
            Assert.Equal(new[] { Aufnahmen[1] }, await ToList(client.GetAufnahmenAsync(new AufnahmeRequest(AufnahmeNr: "A-502"))));
    }

    [Fact]
    public async Task OrderSearchReturnsMatchesWithEveryField()
    {
        var (client, clientEnd, _) = Connect();
        // The surname matches ignoring case and only the date part of the birth date counts, so
        // 14:00 on 1988-09-30 still finds Jonas's order 9003.
        using (clientEnd)
            Assert.Equal(new[] { Auftraege[1] }, await ToList(client.GetAuftraegeAsync(new AuftragRequest(Nachname: "weber", Geburtsdatum: new DateTime(1988, 9, 30, 14, 0, 0)))));
    }

    [Fact]
    public async Task FullyQualifiedNamesMustBeSetOnBothEnds()
    {
        var (client, clientEnd, _) = Connect(qualifyClient: true, qualifyServer: true);
        using (clientEnd)
            Assert.Equal(new[] { Jonas }, await ToList(client.GetPatientsAsync(new PatientRequest(ClinicID: "100-123-458"))));

        (client, clientEnd, _) = Connect(qualifyClient: true);
        // Only the client qualifies its names here, so the server has no method under the name the
        // client calls.
        using (clientEnd)
            await Assert.ThrowsAsync<RemoteMethodNotFoundException>(() => ToList(client.GetPatientsAsync(new PatientRequest())));
    }

    [Fact]
    public async Task CancellingAfterTheFirstResultEndsTheEnumeration()
    {
        var (client, clientEnd, _) = Connect();
        using (clientEnd)
        {
            using var cancel = new CancellationTokenSource();
            await Assert.ThrowsAnyAsync<OperationCanceledException>(async () =>
            {
                // The first result cancels the token, so asking for the next one ends the loop
                // with an OperationCanceledException or a subclass of it, which is why
                // ThrowsAnyAsync is used.
                await foreach (var patient in client.GetPatientsAsync(new PatientRequest(), cancel.Token))
                    cancel.Cancel();
            });
        }
    }

    [Fact]
    public async Task DisposingTheClientCompletesTheServer()
    {
        var (_, clientEnd, serverEnd) = Connect();
        clientEnd.Dispose();
        // The ten-second limit turns a server end that never completes into a TimeoutException
        // instead of a hung test.
        await serverEnd.Completion.WaitAsync(TimeSpan.FromSeconds(10));
    }
}
