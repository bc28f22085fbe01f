/*
 * Decodes MessagePack arrays into flat record classes, with one formatter per record type and no
 * way back, since every Serialize throws. Each Deserialize maps a nil token to null. Otherwise it
 * steps the reader's depth through the security options and requires an array of exactly as many
 * elements as it reads. It then pulls each element by position and type, restores the depth and
 * fills a new object. Position alone ties a wire element to a field, so the read order in each
 * method is the wire contract; dates travel as Int64 values in DateTime.ToBinary form.
 */
using MessagePack;
using MessagePack.Formatters;
using System;

namespace DalleFen.Proxy
{
	/// <summary>
	/// Reads a ten-element array into an InvoiceRun: five Int32 values, four dates and one string.
	/// </summary>
	public class InvoiceRunFormatter : IMessagePackFormatter<InvoiceRun>
	{
		/// <summary>
		/// Throws for any input, including null, so this formatter works only on the read side; a
		/// graph containing an InvoiceRun cannot be written through it.
		/// </summary>
		public void Serialize(ref MessagePackWriter writer, InvoiceRun value, MessagePackSerializerOptions options)
		{
			// The thrown type is plain Exception, so callers can tell this case from the
			// message-less count errors only by its text.
			throw new Exception("serialize of InvoiceRun unsupported");
		}

		public InvoiceRun Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			// A nil token is consumed and mapped to null before any depth accounting, so a null
			// record takes no depth step and needs no matching decrement.
			if (reader.TryReadNil())
			{
				return null;
			}

			// Counts one nesting level against the options' maximum object graph depth and throws
			// if that is exceeded; the decrement after the last read must stay paired with it, or
			// later reads on the same reader would see an inflated depth.
			options.Security.DepthStep(ref reader);
			// The count must equal the ten reads below: an array of 9 or 11 elements throws before
			// any field is read, so adding a field means changing this number and the reads
			// together.
			if (reader.ReadArrayHeader() != 10)
			{
				throw new Exception();
			}

			// Each read consumes the next element and throws if its MessagePack type does not fit;
			// ReadInt32 also throws on an integer outside the Int32 range, such as 3000000000.
			var id = reader.ReadInt32();
			var aclVersion = reader.ReadInt32();
			var aclLastUser = reader.ReadInt32();
			// FromBinary splits the Int64 into ticks in the low 62 bits and the Kind in the top
			// two, so 0 becomes DateTime.MinValue with Kind Unspecified, and a value written from
			// a Local time is converted into this machine's local time zone.
			var aclLastDate = DateTime.FromBinary(reader.ReadInt64());
			var date = DateTime.FromBinary(reader.ReadInt64());
			var from = DateTime.FromBinary(reader.ReadInt64());
			// ReadString returns null for a nil element, so OneClickGuid can be null even though
			// the array itself was present.
			var oneClickGuid = reader.ReadString();
			var oneClickVersion = reader.ReadInt32();
			var performer = reader.ReadInt32();
			var until = DateTime.FromBinary(reader.ReadInt64());
			// Undoes the DepthStep above; it is reached only when every read has succeeded.
			reader.Depth--;
			// Fields are assigned from locals only after all ten reads, so a failure partway
			// through never yields a half-filled InvoiceRun.
			return new InvoiceRun()
			{
				Id = id,
				ACLVersion = aclVersion,
				ACLLastUser = aclLastUser,
				ACLLastDate = aclLastDate,
				Date = date,
				From = from,
				OneClickGuid = oneClickGuid,
				OneClickVersion = oneClickVersion,
				Performer = performer,
				Until = until
			};
		}
	}

}

namespace DalleFen.Proxy
{
	/// <summary>
	/// Public-field holder with five fields; PatientCharge, PlanType and RecipientType have the
	/// same shape.
	/// </summary>
	public class InvoiceType
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public string Meaning;
		public string Schema;
		public string Value;
	}
	/// <summary>
	/// Reads two Int32 values followed by the strings Meaning, Schema and Value.
	/// </summary>
	public class InvoiceTypeFormatter : IMessagePackFormatter<InvoiceType>
	{
		public void Serialize(ref MessagePackWriter writer, InvoiceType value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of InvoiceType unsupported");
		}

		public InvoiceType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Four formatters in this file accept the same five-element Int32, Int32, string,
			// string, string layout, so neither the count nor the reads can tell these record
			// types apart; the formatter chosen for the expected type decides what the array
			// means.
			if (reader.ReadArrayHeader() != 5)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			// All three strings share one type, so a sender that swapped two of them would go
			// undetected here.
			var Meaning = reader.ReadString();
			var Schema = reader.ReadString();
			var Value = reader.ReadString();
			reader.Depth--;
			return new InvoiceType
			{
				Id = Id,
				ACLVersion = ACLVersion,
				Meaning = Meaning,
				Schema = Schema,
				Value = Value
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Nine-field record whose ACLFrom and ACLUntil dates sit between the ACL fields and the
	/// Meaning, Schema and Value strings.
	/// </summary>
	public class KBVMuster
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLLastUser;
		public DateTime ACLLastDate;
		public DateTime ACLFrom;
		public DateTime ACLUntil;
		public string Meaning;
		public string Schema;
		public string Value;
	}
	public class KBVMusterFormatter : IMessagePackFormatter<KBVMuster>
	{
		public void Serialize(ref MessagePackWriter writer, KBVMuster value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of KBVMuster unsupported");
		}

		public KBVMuster Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Nine elements: three Int32 values, three Int64 dates and three strings.
			if (reader.ReadArrayHeader() != 9)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			var ACLLastUser = reader.ReadInt32();
			// The three dates are read back to back as integers; a date sent as a MessagePack
			// timestamp extension instead of an integer makes ReadInt64 throw.
			var ACLLastDate = DateTime.FromBinary(reader.ReadInt64());
			var ACLFrom = DateTime.FromBinary(reader.ReadInt64());
			var ACLUntil = DateTime.FromBinary(reader.ReadInt64());
			var Meaning = reader.ReadString();
			var Schema = reader.ReadString();
			var Value = reader.ReadString();
			reader.Depth--;
			return new KBVMuster
			{
				Id = Id,
				ACLVersion = ACLVersion,
				ACLLastUser = ACLLastUser,
				ACLLastDate = ACLLastDate,
				ACLFrom = ACLFrom,
				ACLUntil = ACLUntil,
				Meaning = Meaning,
				Schema = Schema,
				Value = Value
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Sixteen fields; the declaration order, with Gueltigkeit_Bis before Gueltigkeit_Von, is also
	/// the order the formatter reads them.
	/// </summary>
	public class Kostentraeger
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public bool Amtlich;
		public DateTime ExistenzBeendigungAm;
		public Int32 ExistenzBeendigungZu;
		public Int32 GebuehrenordnungNummer;
		public DateTime Gueltigkeit_Bis;
		public DateTime Gueltigkeit_Von;
		public string KostentraegerGruppe;
		public string Meaning;
		public string Ortsuchname;
		public string Suchname;
		public string UnzulaessigeKVGeltungsbereiche;
		public string UserKTABs;
		public string Value;
		public Int32 VertragsKV;
	}
	public class KostentraegerFormatter : IMessagePackFormatter<Kostentraeger>
	{
		public void Serialize(ref MessagePackWriter writer, Kostentraeger value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of Kostentraeger unsupported");
		}

		public Kostentraeger Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Sixteen elements: five Int32 values, one boolean, three dates and seven strings,
			// with the dates interleaved among the Int32 values.
			if (reader.ReadArrayHeader() != 16)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			// ReadBoolean accepts only the MessagePack true and false tokens; an integer 0 or 1 in
			// this slot throws instead of converting.
			var Amtlich = reader.ReadBoolean();
			var ExistenzBeendigungAm = DateTime.FromBinary(reader.ReadInt64());
			var ExistenzBeendigungZu = reader.ReadInt32();
			var GebuehrenordnungNummer = reader.ReadInt32();
			// Gueltigkeit_Bis comes before Gueltigkeit_Von on the wire; both are Int64 dates, so a
			// swapped pair would not throw.
			var Gueltigkeit_Bis = DateTime.FromBinary(reader.ReadInt64());
			var Gueltigkeit_Von = DateTime.FromBinary(reader.ReadInt64());
			var KostentraegerGruppe = reader.ReadString();
			var Meaning = reader.ReadString();
			var Ortsuchname = reader.ReadString();
			var Suchname = reader.ReadString();
			var UnzulaessigeKVGeltungsbereiche = reader.ReadString();
			var UserKTABs = reader.ReadString();
			var Value = reader.ReadString();
			// VertragsKV closes the array, so the last element must be an integer.
			var VertragsKV = reader.ReadInt32();
			reader.Depth--;
			return new Kostentraeger
			{
				Id = Id,
				ACLVersion = ACLVersion,
				Amtlich = Amtlich,
				ExistenzBeendigungAm = ExistenzBeendigungAm,
				ExistenzBeendigungZu = ExistenzBeendigungZu,
				GebuehrenordnungNummer = GebuehrenordnungNummer,
				Gueltigkeit_Bis = Gueltigkeit_Bis,
				Gueltigkeit_Von = Gueltigkeit_Von,
				KostentraegerGruppe = KostentraegerGruppe,
				Meaning = Meaning,
				Ortsuchname = Ortsuchname,
				Suchname = Suchname,
				UnzulaessigeKVGeltungsbereiche = UnzulaessigeKVGeltungsbereiche,
				UserKTABs = UserKTABs,
				Value = Value,
				VertragsKV = VertragsKV
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Kostentraeger here is an Int32 field, not a Kostentraeger object, so decoding this record
	/// involves no nested formatter.
	/// </summary>
	public class Krankenkassennummer
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public bool AbrechnungsIK;
		public bool Amtlich;
		public DateTime Gueltigkeit_Bis;
		public DateTime Gueltigkeit_Von;
		public Int32 Kostentraeger;
		public string Value;
	}
	public class KrankenkassennummerFormatter : IMessagePackFormatter<Krankenkassennummer>
	{
		public void Serialize(ref MessagePackWriter writer, Krankenkassennummer value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of Krankenkassennummer unsupported");
		}

		public Krankenkassennummer Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Eight elements: two Int32 values, two booleans, two dates, an Int32 and a string.
			if (reader.ReadArrayHeader() != 8)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			// AbrechnungsIK and Amtlich are adjacent booleans; if a sender swapped them, the
			// values would come out wrong with no error.
			var AbrechnungsIK = reader.ReadBoolean();
			var Amtlich = reader.ReadBoolean();
			var Gueltigkeit_Bis = DateTime.FromBinary(reader.ReadInt64());
			var Gueltigkeit_Von = DateTime.FromBinary(reader.ReadInt64());
			// Read as a plain integer; inside this method the local shadows the Kostentraeger type
			// name.
			var Kostentraeger = reader.ReadInt32();
			var Value = reader.ReadString();
			reader.Depth--;
			return new Krankenkassennummer
			{
				Id = Id,
				ACLVersion = ACLVersion,
				AbrechnungsIK = AbrechnungsIK,
				Amtlich = Amtlich,
				Gueltigkeit_Bis = Gueltigkeit_Bis,
				Gueltigkeit_Von = Gueltigkeit_Von,
				Kostentraeger = Kostentraeger,
				Value = Value
			};
		}
	}
}
namespace DalleFen.Proxy
{
	
	/// <summary>
	/// Largest record here, with 28 fields. GUID is a string rather than System.Guid, and nothing
	/// in this file parses it.
	/// </summary>
	public class Order
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLLastUser;
		public DateTime ACLLastDate;
		public DateTime ACLFrom;
		public DateTime ACLUntil;
		public string CallBackPhoneNumber;
		public string Comment;
		public string Control;
		public DateTime CreationDate;
		public DateTime DateTimeOfTransaction;
		public DateTime EffectiveDate;
		public string EnteredBy;
		public string EnteringOrganization;
		public string FillerNo;
		public string GUID;
		public string KlinischeAngaben;
		public string KlinischeFragestellung;
		public string OrderingFacilityAddress;
		public string OrderingFacilityName;
		public string OrderingFacilityPhoneNumber;
		public string PlacerNo;
		public string Priority;
		public string Provider;
		public string Status;
		public DateTime StatusDate;
		public string VerifiedBy;
		public Int32 Visit;
	}
	public class OrderFormatter : IMessagePackFormatter<Order>
	{
		public void Serialize(ref MessagePackWriter writer, Order value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of Order unsupported");
		}

		public Order Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Twenty-eight elements: four Int32 values, seven dates and seventeen strings; with so
			// many same-typed neighbours, a misordered string passes both the count check and
			// every read.
			if (reader.ReadArrayHeader() != 28)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			var ACLLastUser = reader.ReadInt32();
			var ACLLastDate = DateTime.FromBinary(reader.ReadInt64());
			var ACLFrom = DateTime.FromBinary(reader.ReadInt64());
			var ACLUntil = DateTime.FromBinary(reader.ReadInt64());
			var CallBackPhoneNumber = reader.ReadString();
			var Comment = reader.ReadString();
			var Control = reader.ReadString();
			// These three dates follow three strings with no marker on the wire; only their
			// position identifies them.
			var CreationDate = DateTime.FromBinary(reader.ReadInt64());
			var DateTimeOfTransaction = DateTime.FromBinary(reader.ReadInt64());
			var EffectiveDate = DateTime.FromBinary(reader.ReadInt64());
			var EnteredBy = reader.ReadString();
			var EnteringOrganization = reader.ReadString();
			var FillerNo = reader.ReadString();
			var GUID = reader.ReadString();
			var KlinischeAngaben = reader.ReadString();
			var KlinischeFragestellung = reader.ReadString();
			var OrderingFacilityAddress = reader.ReadString();
			var OrderingFacilityName = reader.ReadString();
			var OrderingFacilityPhoneNumber = reader.ReadString();
			var PlacerNo = reader.ReadString();
			var Priority = reader.ReadString();
			var Provider = reader.ReadString();
			var Status = reader.ReadString();
			var StatusDate = DateTime.FromBinary(reader.ReadInt64());
			var VerifiedBy = reader.ReadString();
			// Visit is the last element and is read as an Int32, so the array must end with an
			// integer.
			var Visit = reader.ReadInt32();
			reader.Depth--;
			return new Order
			{
				Id = Id,
				ACLVersion = ACLVersion,
				ACLLastUser = ACLLastUser,
				ACLLastDate = ACLLastDate,
				ACLFrom = ACLFrom,
				ACLUntil = ACLUntil,
				CallBackPhoneNumber = CallBackPhoneNumber,
				Comment = Comment,
				Control = Control,
				CreationDate = CreationDate,
				DateTimeOfTransaction = DateTimeOfTransaction,
				EffectiveDate = EffectiveDate,
				EnteredBy = EnteredBy,
				EnteringOrganization = EnteringOrganization,
				FillerNo = FillerNo,
				GUID = GUID,
				KlinischeAngaben = KlinischeAngaben,
				KlinischeFragestellung = KlinischeFragestellung,
				OrderingFacilityAddress = OrderingFacilityAddress,
				OrderingFacilityName = OrderingFacilityName,
				OrderingFacilityPhoneNumber = OrderingFacilityPhoneNumber,
				PlacerNo = PlacerNo,
				Priority = Priority,
				Provider = Provider,
				Status = Status,
				StatusDate = StatusDate,
				VerifiedBy = VerifiedBy,
				Visit = Visit
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Seven-field record that pairs the Issuer and IssuerPatID strings with an Int32 Patient
	/// field.
	/// </summary>
	public class PatID
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLLastUser;
		public DateTime ACLLastDate;
		public string Issuer;
		public string IssuerPatID;
		public Int32 Patient;
	}
	public class PatIDFormatter : IMessagePackFormatter<PatID>
	{
		public void Serialize(ref MessagePackWriter writer, PatID value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of PatID unsupported");
		}

		public PatID Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Seven elements: three Int32 values, one date, two strings and a closing Int32.
			if (reader.ReadArrayHeader() != 7)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			var ACLLastUser = reader.ReadInt32();
			var ACLLastDate = DateTime.FromBinary(reader.ReadInt64());
			var Issuer = reader.ReadString();
			var IssuerPatID = reader.ReadString();
			// Patient is read as an integer; no Patient record is decoded from it.
			var Patient = reader.ReadInt32();
			reader.Depth--;
			return new PatID
			{
				Id = Id,
				ACLVersion = ACLVersion,
				ACLLastUser = ACLLastUser,
				ACLLastDate = ACLLastDate,
				Issuer = Issuer,
				IssuerPatID = IssuerPatID,
				Patient = Patient
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Twenty-one fields. DateOfBirth and DateOfDeath are non-nullable, so they cannot hold null; a
	/// 0 on the wire becomes DateTime.MinValue.
	/// </summary>
	public class Patient
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLLastUser;
		public DateTime ACLLastDate;
		public DateTime ACLFrom;
		public DateTime ACLUntil;
		public Int32 Adresse;
		public string Bloodgroup;
		public string Cave;
		public string ClinicID;
		public string Comment;
		public DateTime DateOfBirth;
		public DateTime DateOfDeath;
		public Int32 Gender;
		public string Givenname;
		public string Middlename;
		public string NameAtBirth;
		public string Prefix;
		public string Suffix;
		public string Surname;
		public string SystemID;
	}
	public class PatientFormatter : IMessagePackFormatter<Patient>
	{
		public void Serialize(ref MessagePackWriter writer, Patient value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of Patient unsupported");
		}

		public Patient Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Twenty-one elements: five Int32 values, five dates and eleven strings.
			if (reader.ReadArrayHeader() != 21)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			var ACLLastUser = reader.ReadInt32();
			var ACLLastDate = DateTime.FromBinary(reader.ReadInt64());
			var ACLFrom = DateTime.FromBinary(reader.ReadInt64());
			var ACLUntil = DateTime.FromBinary(reader.ReadInt64());
			// Adresse is an Int32 read between the ACL dates and the strings; no nested object is
			// decoded.
			var Adresse = reader.ReadInt32();
			var Bloodgroup = reader.ReadString();
			var Cave = reader.ReadString();
			var ClinicID = reader.ReadString();
			var Comment = reader.ReadString();
			var DateOfBirth = DateTime.FromBinary(reader.ReadInt64());
			// DateOfDeath must be present as an Int64 in every record; a nil element here makes
			// ReadInt64 throw.
			var DateOfDeath = DateTime.FromBinary(reader.ReadInt64());
			// Gender is stored exactly as read, with no range check.
			var Gender = reader.ReadInt32();
			var Givenname = reader.ReadString();
			var Middlename = reader.ReadString();
			var NameAtBirth = reader.ReadString();
			var Prefix = reader.ReadString();
			var Suffix = reader.ReadString();
			var Surname = reader.ReadString();
			var SystemID = reader.ReadString();
			reader.Depth--;
			return new Patient
			{
				Id = Id,
				ACLVersion = ACLVersion,
				ACLLastUser = ACLLastUser,
				ACLLastDate = ACLLastDate,
				ACLFrom = ACLFrom,
				ACLUntil = ACLUntil,
				Adresse = Adresse,
				Bloodgroup = Bloodgroup,
				Cave = Cave,
				ClinicID = ClinicID,
				Comment = Comment,
				DateOfBirth = DateOfBirth,
				DateOfDeath = DateOfDeath,
				Gender = Gender,
				Givenname = Givenname,
				Middlename = Middlename,
				NameAtBirth = NameAtBirth,
				Prefix = Prefix,
				Suffix = Suffix,
				Surname = Surname,
				SystemID = SystemID
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Same five fields as InvoiceType, so one array decodes equally well as either type.
	/// </summary>
	public class PatientCharge
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public string Meaning;
		public string Schema;
		public string Value;
	}
	public class PatientChargeFormatter : IMessagePackFormatter<PatientCharge>
	{
		public void Serialize(ref MessagePackWriter writer, PatientCharge value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of PatientCharge unsupported");
		}

		public PatientCharge Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Order on the wire is Id, ACLVersion, Meaning, Schema, Value, matching the other
			// five-field records.
			if (reader.ReadArrayHeader() != 5)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			var Meaning = reader.ReadString();
			var Schema = reader.ReadString();
			var Value = reader.ReadString();
			reader.Depth--;
			return new PatientCharge
			{
				Id = Id,
				ACLVersion = ACLVersion,
				Meaning = Meaning,
				Schema = Schema,
				Value = Value
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// The five-field shape with DocumentMeaning added before Meaning.
	/// </summary>
	public class PatientClass
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public string DocumentMeaning;
		public string Meaning;
		public string Schema;
		public string Value;
	}
	public class PatientClassFormatter : IMessagePackFormatter<PatientClass>
	{
		public void Serialize(ref MessagePackWriter writer, PatientClass value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of PatientClass unsupported");
		}

		public PatientClass Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Six elements; this count is the only check that rejects a five-element array from
			// the shorter records.
			if (reader.ReadArrayHeader() != 6)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			// The strings arrive in the order DocumentMeaning, Meaning, Schema, Value.
			var DocumentMeaning = reader.ReadString();
			var Meaning = reader.ReadString();
			var Schema = reader.ReadString();
			var Value = reader.ReadString();
			reader.Depth--;
			return new PatientClass
			{
				Id = Id,
				ACLVersion = ACLVersion,
				DocumentMeaning = DocumentMeaning,
				Meaning = Meaning,
				Schema = Schema,
				Value = Value
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Adds four boolean flags between ACLVersion and the three strings.
	/// </summary>
	public class PatientType
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public bool Ist116b;
		public bool IstAOP;
		public bool IstASV;
		public bool IstHSA;
		public string Meaning;
		public string Schema;
		public string Value;
	}
	public class PatientTypeFormatter : IMessagePackFormatter<PatientType>
	{
		public void Serialize(ref MessagePackWriter writer, PatientType value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of PatientType unsupported");
		}

		public PatientType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Nine elements, as in KBVMuster, but here the third element is a boolean; a KBVMuster
			// array therefore throws at the first ReadBoolean instead of decoding.
			if (reader.ReadArrayHeader() != 9)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			// The flags are read in the order Ist116b, IstAOP, IstASV, IstHSA, and each must be a
			// true or false token.
			var Ist116b = reader.ReadBoolean();
			var IstAOP = reader.ReadBoolean();
			var IstASV = reader.ReadBoolean();
			var IstHSA = reader.ReadBoolean();
			var Meaning = reader.ReadString();
			var Schema = reader.ReadString();
			var Value = reader.ReadString();
			reader.Depth--;
			return new PatientType
			{
				Id = Id,
				ACLVersion = ACLVersion,
				Ist116b = Ist116b,
				IstAOP = IstAOP,
				IstASV = IstASV,
				IstHSA = IstHSA,
				Meaning = Meaning,
				Schema = Schema,
				Value = Value
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Twenty-three fields, six of them decimal; the decimals are decoded through
	/// NativeDecimalFormatter rather than a reader call.
	/// </summary>
	public class Performer
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLLastUser;
		public DateTime ACLLastDate;
		public decimal ADTPunktwert;
		public decimal ADTRate;
		public string AsvPruefnummer;
		public Int32 DaysForInvoice;
		public Int32 DebtCollectionDays;
		public bool Default;
		public Int32 Facility;
		public string Meaning;
		/// <summary>
		/// PDFHeaderLogo is read as an ordinary string, and its content is not interpreted here.
		/// </summary>
		public string PDFHeaderLogo;
		public decimal ReminderCharge1;
		public decimal ReminderCharge2;
		public decimal ReminderCharge3;
		public Int32 ReminderDays;
		public Int32 ReminderDays1;
		public Int32 ReminderDays2;
		public Int32 ReminderDays3;
		public string Schema;
		public decimal UnitCostForInvoice;
		public string Value;
	}
	public class PerformerFormatter : IMessagePackFormatter<Performer>
	{
		public void Serialize(ref MessagePackWriter writer, Performer value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of Performer unsupported");
		}

		public Performer Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Twenty-three elements: ten Int32 values, one date, one boolean, six decimals and
			// five strings.
			if (reader.ReadArrayHeader() != 23)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			var ACLLastUser = reader.ReadInt32();
			var ACLLastDate = DateTime.FromBinary(reader.ReadInt64());
			// Each decimal is delegated to NativeDecimalFormatter, which reads the decimal's
			// 16-byte native layout from a binary element, so an integer or float in this slot is
			// not converted.
			var ADTPunktwert = NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
			var ADTRate = NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
			var AsvPruefnummer = reader.ReadString();
			var DaysForInvoice = reader.ReadInt32();
			var DebtCollectionDays = reader.ReadInt32();
			// Default is read as a boolean between the Int32 values DebtCollectionDays and
			// Facility.
			var Default = reader.ReadBoolean();
			var Facility = reader.ReadInt32();
			var Meaning = reader.ReadString();
			var PDFHeaderLogo = reader.ReadString();
			var ReminderCharge1 = NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
			var ReminderCharge2 = NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
			var ReminderCharge3 = NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
			// The four day counts follow the three reminder charges as a separate block, not
			// interleaved with them.
			var ReminderDays = reader.ReadInt32();
			var ReminderDays1 = reader.ReadInt32();
			var ReminderDays2 = reader.ReadInt32();
			var ReminderDays3 = reader.ReadInt32();
			var Schema = reader.ReadString();
			// UnitCostForInvoice is the sixth decimal and, unlike the other five, comes after
			// Schema near the end of the array.
			var UnitCostForInvoice = NativeDecimalFormatter.Instance.Deserialize(ref reader, options);
			var Value = reader.ReadString();
			reader.Depth--;
			return new Performer
			{
				Id = Id,
				ACLVersion = ACLVersion,
				ACLLastUser = ACLLastUser,
				ACLLastDate = ACLLastDate,
				ADTPunktwert = ADTPunktwert,
				ADTRate = ADTRate,
				AsvPruefnummer = AsvPruefnummer,
				DaysForInvoice = DaysForInvoice,
				DebtCollectionDays = DebtCollectionDays,
				Default = Default,
				Facility = Facility,
				Meaning = Meaning,
				PDFHeaderLogo = PDFHeaderLogo,
				ReminderCharge1 = ReminderCharge1,
				ReminderCharge2 = ReminderCharge2,
				ReminderCharge3 = ReminderCharge3,
				ReminderDays = ReminderDays,
				ReminderDays1 = ReminderDays1,
				ReminderDays2 = ReminderDays2,
				ReminderDays3 = ReminderDays3,
				Schema = Schema,
				UnitCostForInvoice = UnitCostForInvoice,
				Value = Value
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Fourteen fields; Facility and Performer are Int32 values, not nested records.
	/// </summary>
	public class Physician
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLLastUser;
		public DateTime ACLLastDate;
		public string AsvTeamnumbers;
		public Int32 Facility;
		public string Firstname;
		public Int32 MaxDurationMinutes;
		public string Meaning;
		public string NameAffix;
		public Int32 Performer;
		public string PseudoLANRASV;
		public string Title;
		public string Value;
	}
	public class PhysicianFormatter : IMessagePackFormatter<Physician>
	{
		public void Serialize(ref MessagePackWriter writer, Physician value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of Physician unsupported");
		}

		public Physician Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Fourteen elements: six Int32 values, one date and seven strings, with the integers
			// scattered among the strings.
			if (reader.ReadArrayHeader() != 14)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			var ACLLastUser = reader.ReadInt32();
			var ACLLastDate = DateTime.FromBinary(reader.ReadInt64());
			var AsvTeamnumbers = reader.ReadString();
			var Facility = reader.ReadInt32();
			var Firstname = reader.ReadString();
			// MaxDurationMinutes is stored as read, with no check for zero or negative values.
			var MaxDurationMinutes = reader.ReadInt32();
			var Meaning = reader.ReadString();
			var NameAffix = reader.ReadString();
			// Inside this method, the local Performer shadows the Performer type and holds only an
			// integer.
			var Performer = reader.ReadInt32();
			var PseudoLANRASV = reader.ReadString();
			var Title = reader.ReadString();
			var Value = reader.ReadString();
			reader.Depth--;
			return new Physician
			{
				Id = Id,
				ACLVersion = ACLVersion,
				ACLLastUser = ACLLastUser,
				ACLLastDate = ACLLastDate,
				AsvTeamnumbers = AsvTeamnumbers,
				Facility = Facility,
				Firstname = Firstname,
				MaxDurationMinutes = MaxDurationMinutes,
				Meaning = Meaning,
				NameAffix = NameAffix,
				Performer = Performer,
				PseudoLANRASV = PseudoLANRASV,
				Title = Title,
				Value = Value
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Five-field shape shared with InvoiceType, PatientCharge and RecipientType.
	/// </summary>
	public class PlanType
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public string Meaning;
		public string Schema;
		public string Value;
	}
	public class PlanTypeFormatter : IMessagePackFormatter<PlanType>
	{
		public void Serialize(ref MessagePackWriter writer, PlanType value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of PlanType unsupported");
		}

		public PlanType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Rejects any length other than five before the first read.
			if (reader.ReadArrayHeader() != 5)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			var Meaning = reader.ReadString();
			var Schema = reader.ReadString();
			var Value = reader.ReadString();
			reader.Depth--;
			return new PlanType
			{
				Id = Id,
				ACLVersion = ACLVersion,
				Meaning = Meaning,
				Schema = Schema,
				Value = Value
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Twenty-five fields; the Int32 field Order shares its name with the Order class, so inside
	/// Procedure the name refers to the integer.
	/// </summary>
	public class Procedure
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public Int32 ACLLastUser;
		public DateTime ACLLastDate;
		public DateTime ACLFrom;
		public DateTime ACLUntil;
		public string BodyRegion;
		public string BodySiteModifier;
		public string Comment;
		public string DangerCode;
		public string FillerField1;
		public string FillerField2;
		public Int32 NumOfSamples;
		public DateTime ObservationDate;
		public Int32 Order;
		public string PlacerField1;
		public string PlacerField2;
		public string Priority;
		public string ProcedureCode;
		public string ProcedureCodeModifier;
		public string Reason;
		public string ServiceID;
		public Int32 SetID;
		public string SpecimenSource;
		public string UniversalServiceIdentifier;
	}
	public class ProcedureFormatter : IMessagePackFormatter<Procedure>
	{
		public void Serialize(ref MessagePackWriter writer, Procedure value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of Procedure unsupported");
		}

		public Procedure Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// Twenty-five elements: six Int32 values, four dates and fifteen strings.
			if (reader.ReadArrayHeader() != 25)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			var ACLLastUser = reader.ReadInt32();
			var ACLLastDate = DateTime.FromBinary(reader.ReadInt64());
			var ACLFrom = DateTime.FromBinary(reader.ReadInt64());
			var ACLUntil = DateTime.FromBinary(reader.ReadInt64());
			var BodyRegion = reader.ReadString();
			var BodySiteModifier = reader.ReadString();
			var Comment = reader.ReadString();
			var DangerCode = reader.ReadString();
			var FillerField1 = reader.ReadString();
			var FillerField2 = reader.ReadString();
			// NumOfSamples, ObservationDate and Order are typed differently from the strings
			// around them, so a sender that misorders them fails at one of these reads.
			var NumOfSamples = reader.ReadInt32();
			var ObservationDate = DateTime.FromBinary(reader.ReadInt64());
			// For the rest of the method, the local Order holds an integer and hides the Order
			// type.
			var Order = reader.ReadInt32();
			var PlacerField1 = reader.ReadString();
			var PlacerField2 = reader.ReadString();
			var Priority = reader.ReadString();
			var ProcedureCode = reader.ReadString();
			var ProcedureCodeModifier = reader.ReadString();
			var Reason = reader.ReadString();
			var ServiceID = reader.ReadString();
			// SetID is the last Int32 and sits between the ServiceID and SpecimenSource strings.
			var SetID = reader.ReadInt32();
			var SpecimenSource = reader.ReadString();
			var UniversalServiceIdentifier = reader.ReadString();
			reader.Depth--;
			return new Procedure
			{
				Id = Id,
				ACLVersion = ACLVersion,
				ACLLastUser = ACLLastUser,
				ACLLastDate = ACLLastDate,
				ACLFrom = ACLFrom,
				ACLUntil = ACLUntil,
				BodyRegion = BodyRegion,
				BodySiteModifier = BodySiteModifier,
				Comment = Comment,
				DangerCode = DangerCode,
				FillerField1 = FillerField1,
				FillerField2 = FillerField2,
				NumOfSamples = NumOfSamples,
				ObservationDate = ObservationDate,
				Order = Order,
				PlacerField1 = PlacerField1,
				PlacerField2 = PlacerField2,
				Priority = Priority,
				ProcedureCode = ProcedureCode,
				ProcedureCodeModifier = ProcedureCodeModifier,
				Reason = Reason,
				ServiceID = ServiceID,
				SetID = SetID,
				SpecimenSource = SpecimenSource,
				UniversalServiceIdentifier = UniversalServiceIdentifier
			};
		}
	}
}
namespace DalleFen.Proxy
{
	/// <summary>
	/// Last of the four five-field records; its layout matches InvoiceType.
	/// </summary>
	public class RecipientType
	{
		public Int32 Id;
		public Int32 ACLVersion;
		public string Meaning;
		public string Schema;
		public string Value;
	}
	public class RecipientTypeFormatter : IMessagePackFormatter<RecipientType>
	{
		public void Serialize(ref MessagePackWriter writer, RecipientType value, MessagePackSerializerOptions options)
		{
			throw new Exception("serialize of RecipientType unsupported");
		}

		public RecipientType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil())
			{
				return null;
			}

			options.Security.DepthStep(ref reader);
			// The Exception thrown here carries no message, so the expected count is recorded only
			// in this literal.
			if (reader.ReadArrayHeader() != 5)
			{
				throw new Exception();
			}

			var Id = reader.ReadInt32();
			var ACLVersion = reader.ReadInt32();
			var Meaning = reader.ReadString();
			var Schema = reader.ReadString();
			var Value = reader.ReadString();
			reader.Depth--;
			// Built only after all five reads succeed, so a failed read leaves no partial
			// RecipientType.
			return new RecipientType
			{
				Id = Id,
				ACLVersion = ACLVersion,
				Meaning = Meaning,
				Schema = Schema,
				Value = Value
			};
		}
	}
}
