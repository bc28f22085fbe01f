// Stand-in for the server that answers IServer (the practice's system, which is not part of this
// library): it searches records held in memory instead of the server's database.
#nullable disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace DalleFen.Stubs;

public class Server : IServer
{
    private readonly PatientResponse[] Patients;
    private readonly AufnahmeResponse[] Aufnahmen;
    private readonly AuftragResponse[] Auftraege;

    public Server(IEnumerable<PatientResponse> patients, IEnumerable<AufnahmeResponse> aufnahmen, IEnumerable<AuftragResponse> auftraege)
    {
        Patients = patients.ToArray();
        Aufnahmen = aufnahmen.ToArray();
        Auftraege = auftraege.ToArray();
    }

    public IAsyncEnumerable<PatientResponse> GetPatientsAsync(PatientRequest request, CancellationToken cancellationToken = default) =>
        Yield(Patients.Where(p => Matches(p, request.GoogleSuche, request.ClinicID, request.Vorname, request.Nachname, request.Geburtsdatum)), cancellationToken);

    public IAsyncEnumerable<AufnahmeResponse> GetAufnahmenAsync(AufnahmeRequest request, CancellationToken cancellationToken = default) =>
        Yield(Aufnahmen.Where(a => Is(request.AufnahmeNr, a.AufnahmeNr)
            && Matches(a.Patient, request.GoogleSuche, request.ClinicID, request.Vorname, request.Nachname, request.Geburtsdatum)), cancellationToken);

    public IAsyncEnumerable<AuftragResponse> GetAuftraegeAsync(AuftragRequest request, CancellationToken cancellationToken = default) =>
        Yield(Auftraege.Where(o => Is(request.AuftragNr, o.AuftragNr)
            && Is(request.AufnahmeNr, o.AufnahmeNr)
            && Matches(o.Patient, request.GoogleSuche, request.ClinicID, request.Vorname, request.Nachname, request.Geburtsdatum)), cancellationToken);

    /// <summary>
    /// True when the patient meets every criterion that is set; null strings and
    /// DateTime.MinValue are unset.
    /// </summary>
    private static bool Matches(PatientResponse patient, string googleSuche, string clinicID, string vorname, string nachname, DateTime geburtsdatum) =>
        (googleSuche == null || googleSuche.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).All(word =>
            new[] { patient.Vorname, patient.Nachname, patient.Geburtsname, patient.ClinicID }
                .Any(field => field != null && field.Contains(word, StringComparison.OrdinalIgnoreCase))))
        && Is(clinicID, patient.ClinicID)
        && Is(vorname, patient.Vorname, StringComparison.OrdinalIgnoreCase)
        && Is(nachname, patient.Nachname, StringComparison.OrdinalIgnoreCase)
        && (geburtsdatum == DateTime.MinValue || geburtsdatum.Date == patient.Geburtsdatum.Date);

    /// <summary>True when the criterion is unset (null) or equals the value.</summary>
    private static bool Is(string criterion, string value, StringComparison comparison = StringComparison.Ordinal) =>
        criterion == null || string.Equals(criterion, value, comparison);

    private static async IAsyncEnumerable<T> Yield<T>(IEnumerable<T> records, [EnumeratorCancellation] CancellationToken cancellationToken)
    {
        foreach (var record in records)
        {
            cancellationToken.ThrowIfCancellationRequested();
            await Task.Yield();
            yield return record;
        }
    }
}
