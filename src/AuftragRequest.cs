/*
 * Immutable record with seven parameters, all optional, defaulting to null or DateTime.MinValue.
 */
#nullable disable
namespace DalleFen;

using System;

public record AuftragRequest(string GoogleSuche = null, string AuftragNr = null, string AufnahmeNr = null, string ClinicID = null, string Vorname = null, string Nachname = null, DateTime Geburtsdatum = default);
