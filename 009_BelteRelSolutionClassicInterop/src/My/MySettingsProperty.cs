/*
 * Exposes the shared MySettings.Default instance through one static Settings property, so project
 * settings are reached from a single place.
 */
namespace BelteRel.Solution.Classic.Interop.My
{
	using System.Diagnostics;

	[global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
	[DebuggerNonUserCode()]
	[global::Microsoft.VisualBasic.HideModuleNameAttribute()]
	internal sealed class MySettingsProperty
	{

		[global::System.ComponentModel.Design.HelpKeyword("My.Settings")]
		internal static MySettings Settings
		{
			get
			{
				return MySettings.Default;
			}
		}
	}
}
