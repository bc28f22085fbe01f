using System;

namespace DalleFen
{
	/// <summary>
	/// Every criterion is optional; unset strings stay null and Geburtsdatum defaults to
	/// DateTime.MinValue.
	/// </summary>
	public record PatientRequest(
		string GoogleSuche=null,          // z. B. "Müller"
		string ClinicID=null,             // z. B. "100-123-456"
		string Vorname=null,
		string Nachname=null,
		DateTime Geburtsdatum=default
	);
}
