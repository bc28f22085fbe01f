/*
 * Positional record whose parameters all have defaults, so callers may set any subset by name.
 */
using System;

namespace DalleFen
{
	public record AufnahmeRequest(
		string GoogleSuche=null,          // z. B. "Müller"
		string AufnahmeNr=null,
		string ClinicID=null,             // z. B. "100-123-456"
		string Vorname=null,
		string Nachname=null,
		DateTime Geburtsdatum=default
	);
}
