// Searches the stand-in server (stubs/Server.cs) through two RPCEndpoints, as a caller of IServer would.
// Usage: dotnet run --project example -- [search words]
using DalleFen;
using DalleFen.Stubs;
using Nerdbank.Streams;

// Anna and Karl share the surname Müller and Jonas does not, so a search for "müller" lists the
// first two only.
var anna = new PatientResponse(1, "100-123-456", null, "Anna", null, "Müller", null, "Schmidt", new DateTime(1970, 5, 17), default, "w", null, null, "A+",
    new AdresseInfo(11, "Hauptstraße 1", "Berlin", "10115", "DE", "030 123456", null, null, "anna@example.org"));
var karl = new PatientResponse(2, "100-123-457", null, "Karl", null, "Müller", null, null, new DateTime(1965, 1, 2), default, "m", null, null, "0-",
    new AdresseInfo(12, "Gartenweg 5", "Potsdam", "14467", "DE", "0331 98765", null, null, null));
var jonas = new PatientResponse(3, "100-123-458", "Dr.", "Jonas", null, "Weber", null, null, new DateTime(1988, 9, 30), default, "m", null, null, "B+",
    new AdresseInfo(13, "Ringstraße 9", "Leipzig", "04109", "DE", "0341 55555", null, null, "jonas@example.org"));

// Karl has an admission but no order, so the order listing never shows him.
var server = new Server(
    new[] { anna, karl, jonas },
    new[] { new AufnahmeResponse(anna, 501, "A-501"), new AufnahmeResponse(karl, 502, "A-502"), new AufnahmeResponse(jonas, 503, "A-503") },
    new[] { new AuftragResponse(anna, 501, "A-501", 9001, "O-9001"), new AuftragResponse(jonas, 503, "A-503", 9003, "O-9003") });

// Whatever one stream writes, the other reads, so both endpoints run inside this one process.
var (serverStream, clientStream) = FullDuplexStream.CreatePair();
// Targets and the proxy are set up before StartListening on each end, the same order the tests
// use.
var serverEnd = RPCEndpoint.Create(serverStream, typeof(IServer).Assembly);
serverEnd.AddLocalRpcTarget<IServer>(server);
serverEnd.StartListening();
var clientEnd = RPCEndpoint.Create(clientStream, typeof(IServer).Assembly);
var client = clientEnd.Attach<IServer>();
clientEnd.StartListening();

var term = args.Length > 0 ? string.Join(" ", args) : null;
await foreach (var p in client.GetPatientsAsync(new PatientRequest(GoogleSuche: term)))
    Console.WriteLine($"Patient {p.PatientID} {p.ClinicID}: {p.Vorname} {p.Nachname}, born {p.Geburtsdatum:yyyy-MM-dd}, {p.Adresse.Strasse}, {p.Adresse.PLZ} {p.Adresse.Ort}");
await foreach (var a in client.GetAufnahmenAsync(new AufnahmeRequest(GoogleSuche: term)))
    Console.WriteLine($"Admission {a.AufnahmeNr} (visit {a.VisitID}): {a.Patient.Vorname} {a.Patient.Nachname}");
await foreach (var o in client.GetAuftraegeAsync(new AuftragRequest(GoogleSuche: term)))
    Console.WriteLine($"Order {o.AuftragNr} (order {o.OrderID}, admission {o.AufnahmeNr}): {o.Patient.Vorname} {o.Patient.Nachname}");

// Disposing the client end closes its stream, after which the server end's Completion finishes;
// awaiting it keeps the program from exiting first.
clientEnd.Dispose();
await serverEnd.Completion;
