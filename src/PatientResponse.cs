/*
 * Two positional records with no defaults: patient data, with address and contact fields grouped
 * in a nested AdresseInfo.
 */
using System;

namespace DalleFen
{
	/// <summary>
	/// As records, two instances are equal when all fields match, and the nested Adresse is
	/// compared by its own record equality.
	/// </summary>
	public record PatientResponse(
		int PatientID,
		string ClinicID,
		string Prefix,
		string Vorname,
		string Mittelname,
		string Nachname,
		string Suffix,
		string Geburtsname,
		DateTime Geburtsdatum,
		DateTime Sterbedatum,
		string Geschlecht,
		string Gefahrhinweis,
		string Bemerkung,
		string Blutgruppe,
		AdresseInfo Adresse
	);

	public record AdresseInfo(
		int AdresseID,
		string Strasse,
		string Ort,
		string PLZ,
		string Land,
		string Telefon,
		string Telefon2,
		string Fax,
		string Email
	);
}
