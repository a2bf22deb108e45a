/*
 * Flag enums for the kinds and targets of implicit use; members combine bitwise, so a composite
 * value is the sum of its bits.
 */
using System;

namespace ElriLix.Geneva.Toutatis.Printer.Annotations
{
	[Flags]
	public enum ImplicitUseKindFlags
	{
		/// <summary>
		/// 7 is Access, Assign and InstantiatedWithFixedConstructorSignature together (1 + 2 + 4).
		/// </summary>
		Default = 7,
		Access = 1,
		Assign = 2,
		InstantiatedWithFixedConstructorSignature = 4,
		InstantiatedNoFixedConstructorSignature = 8
	}
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		Default = 1,
		Itself = 1,
		Members = 2,
		/// <summary>
		/// 3 is Itself and Members together (1 + 2).
		/// </summary>
		WithMembers = 3
	}
}
