namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// Lets the compiler emit init-only setters for records when targeting .NET Framework 4.7.2,
	/// which lacks this type.
	/// </summary>
	internal class IsExternalInit
	{
	}
}
