/*
 * Declares classes made only of public fields and, for most of them, a MessagePack formatter that
 * builds an instance from a positional array. Deserialize returns null for a nil token. Otherwise
 * it steps the reader's depth through the security options and requires an array header of exactly
 * the class's field count. It then reads each element in a fixed order with the matching typed
 * read, restores the depth and assigns the fields. Int32 fields come from ReadInt32, DateTime
 * fields from an Int64 passed to DateTime.FromBinary, and strings and booleans from their own
 * readers. Serialize throws in every formatter here, so these types can be read but not written.
 */
using DalleFen;
using MessagePack;
using MessagePack.Formatters;
using System;

namespace DalleFen.Proxy
{
	/// <summary>
	/// The formatter assigns fields by name, so reordering these declarations does not change
	/// decoding; only the read order in ACLPropFormatter fixes the array layout.
	/// </summary>
	public class ACLProp
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public String LongValue;
		public String Name;
		public String Value;
	}
	/// <summary>
	/// Decodes ACLProp from a five-element array laid out as Id, ACLVersion, LongValue, Name,
	/// Value.
	/// </summary>
	public class ACLPropFormatter : IMessagePackFormatter<ACLProp>
	{
		public void Serialize(ref MessagePackWriter writer, ACLProp value, MessagePackSerializerOptions options)
		{
			// Writing an ACLProp through this formatter fails with a general Exception carrying
			// this message.
			throw new System.Exception("serialize of ACLProp unsupported");
		}

		public ACLProp Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			// A nil token is consumed and yields null, so an absent object does not raise; this
			// path takes no depth step and so needs no decrement.
			if (reader.TryReadNil())
			{
				return null;
			}

			// DepthStep raises the reader's depth and throws once the configured maximum is
			// exceeded; the matching decrement below must run before returning.
			options.Security.DepthStep(ref reader);
			var count = reader.ReadArrayHeader();
			// Any other length is rejected with a message-less Exception rather than partly read;
			// a six-element array, for example, fails here before any field is touched.
			if (count != 5)
			{
				throw new System.Exception();
			}
			// Reads are positional: for [7, 2, "L", "N", "V"] this gives Id 7, ACLVersion 2,
			// LongValue "L", Name "N", Value "V". ReadString yields null for a nil element, while
			// ReadInt32 throws on nil or on an integer outside Int32.
			var ACLPropId = reader.ReadInt32();
			var ACLPropACLVersion = reader.ReadInt32();
			var ACLPropLongValue = reader.ReadString();
			var ACLPropName = reader.ReadString();
			var ACLPropValue = reader.ReadString();
			// Undoes DepthStep so later objects in the same stream start from the depth they would
			// have had; if a read above throws, this line is never reached.
			reader.Depth--;
			return new ACLProp
			{
				Id = ACLPropId,
				ACLVersion = ACLPropACLVersion,
				LongValue = ACLPropLongValue,
				Name = ACLPropName,
				Value = ACLPropValue,
			};
		}

	}
	/// <summary>
	/// Thirty-one fields, of which six are DateTime, two Boolean, six Int32 and seventeen String,
	/// all filled by ACLUserFormatter.
	/// </summary>
	public class ACLUser
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLLastUser;
		public DateTime ACLLastDate;
		public Int32 ACLUserRole;
		public DateTime DateOfBirth;
		public String Email;
		public String Fax;
		public Int32 FontSizeFactor;
		public String Givenname;
		public String GUID;
		public Boolean IsActive;
		public Boolean IsSystemAdmin;
		public String KbvOneClickCertificatePIN;
		public String KbvOneClickPassword;
		public String KbvOneClickUsername;
		public DateTime LastLogin;
		public String LoginDomain;
		public DateTime LoginFrom;
		public DateTime LoginUntil;
		public String Mobil;
		public String Note;
		public DateTime PasswordChanged;
		public String PerformerData;
		public String Phone;
		public Int32 Physician;
		public String Pwd;
		public String Surname;
		public String Title;
		public String UserName;
		public String XXXPassword;
	}
	public class ACLUserFormatter : IMessagePackFormatter<ACLUser>
	{
		public void Serialize(ref MessagePackWriter writer, ACLUser value, MessagePackSerializerOptions options)
		{
			throw new System.Exception("serialize of ACLUser unsupported");
		}

		public ACLUser Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			var count = reader.ReadArrayHeader();
			// One element per ACLUser field; adding a field needs both a new count here and a read
			// inserted at the matching position.
			if (count != 31)
			{
				throw new System.Exception();
			}
			var ACLUserId = reader.ReadInt32();
			var ACLUserACLVersion = reader.ReadInt32();
			var ACLUserACLLastUser = reader.ReadInt32();
			// Each DateTime arrives as a 64-bit value that FromBinary splits into ticks and Kind;
			// a value with local Kind is adjusted to this machine's time zone, and a value outside
			// the valid range throws.
			var ACLUserACLLastDate = DateTime.FromBinary(reader.ReadInt64());
			var ACLUserACLUserRole = reader.ReadInt32();
			var ACLUserDateOfBirth = DateTime.FromBinary(reader.ReadInt64());
			var ACLUserEmail = reader.ReadString();
			var ACLUserFax = reader.ReadString();
			var ACLUserFontSizeFactor = reader.ReadInt32();
			var ACLUserGivenname = reader.ReadString();
			var ACLUserGUID = reader.ReadString();
			// ReadBoolean accepts only MessagePack true or false tokens; an integer 0 or 1 in this
			// slot throws.
			var ACLUserIsActive = reader.ReadBoolean();
			var ACLUserIsSystemAdmin = reader.ReadBoolean();
			var ACLUserKbvOneClickCertificatePIN = reader.ReadString();
			var ACLUserKbvOneClickPassword = reader.ReadString();
			var ACLUserKbvOneClickUsername = reader.ReadString();
			var ACLUserLastLogin = DateTime.FromBinary(reader.ReadInt64());
			var ACLUserLoginDomain = reader.ReadString();
			var ACLUserLoginFrom = DateTime.FromBinary(reader.ReadInt64());
			var ACLUserLoginUntil = DateTime.FromBinary(reader.ReadInt64());
			var ACLUserMobil = reader.ReadString();
			var ACLUserNote = reader.ReadString();
			var ACLUserPasswordChanged = DateTime.FromBinary(reader.ReadInt64());
			var ACLUserPerformerData = reader.ReadString();
			var ACLUserPhone = reader.ReadString();
			var ACLUserPhysician = reader.ReadInt32();
			var ACLUserPwd = reader.ReadString();
			var ACLUserSurname = reader.ReadString();
			var ACLUserTitle = reader.ReadString();
			var ACLUserUserName = reader.ReadString();
			// Final read of 31; the reader now sits just past the array, where the caller
			// continues.
			var ACLUserXXXPassword = reader.ReadString();
			reader.Depth--;
			// The initializer assigns by name, so its order is free; only the reads above must
			// follow the wire order.
			return new ACLUser
			{
				Id = ACLUserId,
				ACLVersion = ACLUserACLVersion,
				ACLLastUser = ACLUserACLLastUser,
				ACLLastDate = ACLUserACLLastDate,
				ACLUserRole = ACLUserACLUserRole,
				DateOfBirth = ACLUserDateOfBirth,
				Email = ACLUserEmail,
				Fax = ACLUserFax,
				FontSizeFactor = ACLUserFontSizeFactor,
				Givenname = ACLUserGivenname,
				GUID = ACLUserGUID,
				IsActive = ACLUserIsActive,
				IsSystemAdmin = ACLUserIsSystemAdmin,
				KbvOneClickCertificatePIN = ACLUserKbvOneClickCertificatePIN,
				KbvOneClickPassword = ACLUserKbvOneClickPassword,
				KbvOneClickUsername = ACLUserKbvOneClickUsername,
				LastLogin = ACLUserLastLogin,
				LoginDomain = ACLUserLoginDomain,
				LoginFrom = ACLUserLoginFrom,
				LoginUntil = ACLUserLoginUntil,
				Mobil = ACLUserMobil,
				Note = ACLUserNote,
				PasswordChanged = ACLUserPasswordChanged,
				PerformerData = ACLUserPerformerData,
				Phone = ACLUserPhone,
				Physician = ACLUserPhysician,
				Pwd = ACLUserPwd,
				Surname = ACLUserSurname,
				Title = ACLUserTitle,
				UserName = ACLUserUserName,
				XXXPassword = ACLUserXXXPassword,
			};
		}

	}
	/// <summary>
	/// Audit-style layout shared with Adresse's first four fields: Id, ACLVersion, ACLLastUser,
	/// ACLLastDate.
	/// </summary>
	public class ACLUserRight
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLLastUser;
		public DateTime ACLLastDate;
		public String Meaning;
		public String Value;
	}
	public class ACLUserRightFormatter : IMessagePackFormatter<ACLUserRight>
	{
		public void Serialize(ref MessagePackWriter writer, ACLUserRight value, MessagePackSerializerOptions options)
		{
			throw new System.Exception("serialize of ACLUserRight unsupported");
		}

		/// <summary>
		/// Expects exactly six elements: three integers, one FromBinary date, then Meaning and
		/// Value strings.
		/// </summary>
		public ACLUserRight Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			var count = reader.ReadArrayHeader();
			// For [3, 1, 9, d, "M", "V"], where d is a DateTime's 64-bit form, the reads give Id
			// 3, ACLVersion 1, ACLLastUser 9, ACLLastDate from d, Meaning "M" and Value "V"; five
			// or seven elements throw here.
			if (count != 6)
			{
				throw new System.Exception();
			}
			var ACLUserRightId = reader.ReadInt32();
			var ACLUserRightACLVersion = reader.ReadInt32();
			var ACLUserRightACLLastUser = reader.ReadInt32();
			var ACLUserRightACLLastDate = DateTime.FromBinary(reader.ReadInt64());
			var ACLUserRightMeaning = reader.ReadString();
			var ACLUserRightValue = reader.ReadString();
			reader.Depth--;
			return new ACLUserRight
			{
				Id = ACLUserRightId,
				ACLVersion = ACLUserRightACLVersion,
				ACLLastUser = ACLUserRightACLLastUser,
				ACLLastDate = ACLUserRightACLLastDate,
				Meaning = ACLUserRightMeaning,
				Value = ACLUserRightValue,
			};
		}

	}
	/// <summary>
	/// Same five-slot shape as ACLProp except that the third slot is GUID, held as a string.
	/// </summary>
	public class ACLUserRole
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public String GUID;
		public String Meaning;
		public String Value;
	}
	public class ACLUserRoleFormatter : IMessagePackFormatter<ACLUserRole>
	{
		public void Serialize(ref MessagePackWriter writer, ACLUserRole value, MessagePackSerializerOptions options)
		{
			throw new System.Exception("serialize of ACLUserRole unsupported");
		}

		public ACLUserRole Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			var count = reader.ReadArrayHeader();
			// Five elements: Id, ACLVersion, GUID, Meaning, Value.
			if (count != 5)
			{
				throw new System.Exception();
			}
			var ACLUserRoleId = reader.ReadInt32();
			var ACLUserRoleACLVersion = reader.ReadInt32();
			var ACLUserRoleGUID = reader.ReadString();
			var ACLUserRoleMeaning = reader.ReadString();
			var ACLUserRoleValue = reader.ReadString();
			reader.Depth--;
			return new ACLUserRole
			{
				Id = ACLUserRoleId,
				ACLVersion = ACLUserRoleACLVersion,
				GUID = ACLUserRoleGUID,
				Meaning = ACLUserRoleMeaning,
				Value = ACLUserRoleValue,
			};
		}

	}
	/// <summary>
	/// Both ACLUserRight and ACLUserRole are Int32 values here, not nested ACLUserRight or
	/// ACLUserRole objects.
	/// </summary>
	public class ACLUserRoleRight
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLUserRight;
		public Int32 ACLUserRole;
	}
	public class ACLUserRoleRightFormatter : IMessagePackFormatter<ACLUserRoleRight>
	{
		public void Serialize(ref MessagePackWriter writer, ACLUserRoleRight value, MessagePackSerializerOptions options)
		{
			throw new System.Exception("serialize of ACLUserRoleRight unsupported");
		}

		public ACLUserRoleRight Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			var count = reader.ReadArrayHeader();
			// Four integers; a nested array or map in the third or fourth slot makes ReadInt32
			// throw instead of being decoded as an object.
			if (count != 4)
			{
				throw new System.Exception();
			}
			var ACLUserRoleRightId = reader.ReadInt32();
			var ACLUserRoleRightACLVersion = reader.ReadInt32();
			var ACLUserRoleRightACLUserRight = reader.ReadInt32();
			var ACLUserRoleRightACLUserRole = reader.ReadInt32();
			reader.Depth--;
			return new ACLUserRoleRight
			{
				Id = ACLUserRoleRightId,
				ACLVersion = ACLUserRoleRightACLVersion,
				ACLUserRight = ACLUserRoleRightACLUserRight,
				ACLUserRole = ACLUserRoleRightACLUserRole,
			};
		}

	}
	/// <summary>
	/// Field layout identical to ActivityType.
	/// </summary>
	public class ActivityStatus
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public String Meaning;
		public String Schema;
		public String Value;
	}
	public class ActivityStatusFormatter : IMessagePackFormatter<ActivityStatus>
	{
		public void Serialize(ref MessagePackWriter writer, ActivityStatus value, MessagePackSerializerOptions options)
		{
			throw new System.Exception("serialize of ActivityStatus unsupported");
		}

		public ActivityStatus Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			// The depth step and exact-count check match every other formatter in this file.
			options.Security.DepthStep(ref reader);
			var count = reader.ReadArrayHeader();
			if (count != 5)
			{
				throw new System.Exception();
			}
			// Wire order is Id, ACLVersion, Meaning, Schema, Value, the same as
			// ActivityTypeFormatter, so one array decodes into either type.
			var ActivityStatusId = reader.ReadInt32();
			var ActivityStatusACLVersion = reader.ReadInt32();
			var ActivityStatusMeaning = reader.ReadString();
			var ActivityStatusSchema = reader.ReadString();
			var ActivityStatusValue = reader.ReadString();
			reader.Depth--;
			return new ActivityStatus
			{
				Id = ActivityStatusId,
				ACLVersion = ActivityStatusACLVersion,
				Meaning = ActivityStatusMeaning,
				Schema = ActivityStatusSchema,
				Value = ActivityStatusValue,
			};
		}

	}
	/// <summary>
	/// Same five fields as ActivityStatus, kept as a separate type with its own formatter.
	/// </summary>
	public class ActivityType
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public String Meaning;
		public String Schema;
		public String Value;
	}
	public class ActivityTypeFormatter : IMessagePackFormatter<ActivityType>
	{
		public void Serialize(ref MessagePackWriter writer, ActivityType value, MessagePackSerializerOptions options)
		{
			throw new System.Exception("serialize of ActivityType unsupported");
		}

		public ActivityType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			var count = reader.ReadArrayHeader();
			// Five elements in the order Id, ACLVersion, Meaning, Schema, Value.
			if (count != 5)
			{
				throw new System.Exception();
			}
			var ActivityTypeId = reader.ReadInt32();
			var ActivityTypeACLVersion = reader.ReadInt32();
			var ActivityTypeMeaning = reader.ReadString();
			var ActivityTypeSchema = reader.ReadString();
			var ActivityTypeValue = reader.ReadString();
			reader.Depth--;
			return new ActivityType
			{
				Id = ActivityTypeId,
				ACLVersion = ActivityTypeACLVersion,
				Meaning = ActivityTypeMeaning,
				Schema = ActivityTypeSchema,
				Value = ActivityTypeValue,
			};
		}

	}
	/// <summary>
	/// Fourteen fields: four Int32 and DateTime entries shared with ACLUserRight, two more DateTime
	/// values ACLFrom and ACLUntil, then eight strings.
	/// </summary>
	public class Adresse
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLLastUser;
		public DateTime ACLLastDate;
		public DateTime ACLFrom;
		public DateTime ACLUntil;
		public String Email;
		public String Fax;
		public String Land;
		public String Ort;
		public String PLZ;
		public String Strasse;
		public String Telefon;
		public String Telefon2;
	}
	public class AdresseFormatter : IMessagePackFormatter<Adresse>
	{
		public void Serialize(ref MessagePackWriter writer, Adresse value, MessagePackSerializerOptions options)
		{
			throw new System.Exception("serialize of Adresse unsupported");
		}

		public Adresse Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			var count = reader.ReadArrayHeader();
			// Fourteen elements; the first six are non-string slots and will not accept a string
			// element.
			if (count != 14)
			{
				throw new System.Exception();
			}
			var AdresseId = reader.ReadInt32();
			var AdresseACLVersion = reader.ReadInt32();
			var AdresseACLLastUser = reader.ReadInt32();
			// Three consecutive FromBinary dates, ACLLastDate, ACLFrom and ACLUntil, each
			// consuming one Int64 element.
			var AdresseACLLastDate = DateTime.FromBinary(reader.ReadInt64());
			var AdresseACLFrom = DateTime.FromBinary(reader.ReadInt64());
			var AdresseACLUntil = DateTime.FromBinary(reader.ReadInt64());
			// The eight string slots from Email to Telefon2 may each be nil and then become null.
			var AdresseEmail = reader.ReadString();
			var AdresseFax = reader.ReadString();
			var AdresseLand = reader.ReadString();
			var AdresseOrt = reader.ReadString();
			var AdressePLZ = reader.ReadString();
			var AdresseStrasse = reader.ReadString();
			var AdresseTelefon = reader.ReadString();
			var AdresseTelefon2 = reader.ReadString();
			reader.Depth--;
			return new Adresse
			{
				Id = AdresseId,
				ACLVersion = AdresseACLVersion,
				ACLLastUser = AdresseACLLastUser,
				ACLLastDate = AdresseACLLastDate,
				ACLFrom = AdresseACLFrom,
				ACLUntil = AdresseACLUntil,
				Email = AdresseEmail,
				Fax = AdresseFax,
				Land = AdresseLand,
				Ort = AdresseOrt,
				PLZ = AdressePLZ,
				Strasse = AdresseStrasse,
				Telefon = AdresseTelefon,
				Telefon2 = AdresseTelefon2,
			};
		}

	}
	/// <summary>
	/// Decoded by AmtlichePersonaFormatter from a 44-element array whose order is the declaration
	/// order of its members.
	/// </summary>
	public class AmtlichePersona
	{
		/// <summary>
		/// Of the 44 fields, 12 are Int32, 6 DateTime, 1 Boolean and 25 String; Patient and
		/// Kostentraeger are stored as Int32 values, not object references.
		/// </summary>
		public Int32 Id;
		public Int32 ACLVersion;
		/// <summary>
		/// AbrechnungsbereichNummer is a String, unlike the Int32 fields whose names also end in
		/// Nummer.
		/// </summary>
		public String AbrechnungsbereichNummer;
		public DateTime ACLFirstDate;
		public String Anschriftenzusatz;
		public Int32 BesonderePersonengruppeNummer;
		public String CdmVersion;
		public Int32 DmpKennzeichnungNummer;
		public Int32 GebuehrenordnungNummer;
		public DateTime Geburtsdatum;
		public Int32 GeburtsdatumFlags;
		public Int32 Geschlecht;
		public Boolean GeschlechtVonKarte;
		public String Hausnummer;
		public DateTime KarteEinlesetag;
		public String Kartentyp;
		public Int32 Kostentraeger;
		public String Kostentraegername;
		public String Krankenkassenummer;
		public String Name;
		public String Namenszusatz;
		public Int32 Patient;
		public String PLZ;
		public String Postfach;
		public String PostfachOrt;
		public String PostfachPLZ;
		public String PostfachWohnsitzLaendercode;
		/// <summary>
		/// Quartal is held as a full DateTime rather than a separate count or string.
		/// </summary>
		public DateTime Quartal;
		public Int32 RechtskreisNummer;
		public String Strasse;
		public String Titel;
		public Int32 VersichertenartNummer;
		public String VersichertennummerEGK;
		public String VersichertennummerKVK;
		public Int32 VersichertenstatusRSANummer;
		public DateTime VersicherungsschutzBeginn;
		public DateTime VersicherungsschutzEnde;
		public String Vorname;
		public String Vorsatzwort;
		public String Wohnort;
		public String WohnsitzLaendercode;
		public String WOP;
		public String XXXVersichertenstatus;
		/// <summary>
		/// Zulassungsnummer is declared last and so occupies the final, 44th array position.
		/// </summary>
		public String Zulassungsnummer;
	}
}
