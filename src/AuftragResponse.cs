/*
 * Immutable record holding AufnahmeResponse's three values plus an OrderID and AuftragNr.
 */
#nullable disable
namespace DalleFen;

using System;

public record AuftragResponse(PatientResponse Patient, Int32 VisitID, String AufnahmeNr, Int32 OrderID, String AuftragNr);
