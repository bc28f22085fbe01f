namespace System.Runtime.CompilerServices
{
	/// <summary>
	/// Lets the compiler emit init-only setters for records when targeting netstandard2.0, which
	/// lacks this type.
	/// </summary>
	internal class IsExternalInit
	{
	}
}
