namespace BelteRel.Solution.Classic.Interop.InterfaceBelteRel.controls
{
	/// <summary>
	/// Wraps one item of the host selection list.
	/// </summary>
	public class FFSelectionApiListItem
	{
		private System.Object m_oFFSelectionApiListItem;

		public FFSelectionApiListItem(System.Object oFFSelectionApiListItem)
		{
			this.m_oFFSelectionApiListItem = oFFSelectionApiListItem;
		}
	}
}
