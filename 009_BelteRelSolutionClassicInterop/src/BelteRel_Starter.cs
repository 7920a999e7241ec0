/*
 * Attaches to a running BelteRel.Application, or creates one when the lookup gives null, then
 * blocks until it reports a login.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Interaction = Microsoft.VisualBasic.Interaction;
using System.Runtime.CompilerServices;

namespace BelteRel.Solution.Classic.Interop
{
	public class BelteRel_Starter
	{
		public bool StartBelteRel()
		{
			object obj = RuntimeHelpers.GetObjectValue(Interaction.GetObject("", "BelteRel.Application"));
			if (obj == null)
			{
				obj = RuntimeHelpers.GetObjectValue(Interaction.CreateObject("BelteRel.Application", ""));
			}
			// This wait has no timeout, unlike InitBelteRel, so the method only ever returns true.
			while (Operators.ConditionalCompareObjectNotEqual(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "IsLoggedIn", new object[0], null, null, null)), true, false))
			{
			}
			return true;
		}
	}
}
