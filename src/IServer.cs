/*
 * Declares the server contract as three queries. Each takes a request object and an optional
 * cancellation token, and streams its results back as an IAsyncEnumerable.
 */
using System.Collections.Generic;
using System.Threading;

namespace DalleFen
{
    public interface IServer
    {
        IAsyncEnumerable<PatientResponse> GetPatientsAsync(PatientRequest request, CancellationToken cancellationToken = default);
        IAsyncEnumerable<AufnahmeResponse> GetAufnahmenAsync(AufnahmeRequest request, CancellationToken cancellationToken = default);
        IAsyncEnumerable<AuftragResponse> GetAuftraegeAsync(AuftragRequest request, CancellationToken cancellationToken = default);
    }
}
