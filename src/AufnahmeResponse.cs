/*
 * Immutable record pairing a PatientResponse with a VisitID and AufnahmeNr.
 */
#nullable disable
namespace DalleFen;

using System;

public record AufnahmeResponse(PatientResponse Patient, Int32 VisitID, String AufnahmeNr);
