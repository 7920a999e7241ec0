/*
 * Base control for a sub-area that takes part in the IISRSubArea contract. Root and MainControl
 * stay null until IISRSubArea.Initialize stores them. The other interface calls are forwarded to
 * virtual hooks that do nothing by default, so derived controls override only what they need.
 */
#region Imports

using System.Windows.Forms;

using DevExpress.XtraEditors;

using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.Engine;
using BelteRel.ISR.MainModule.Interfaces;

#endregion



namespace BelteRel.ISR.MainModule.Controls.Base {
#region Class LeftAreaBaseControl
public partial class LeftAreaBaseControl : XtraUserControl, IISRSubArea {
	#region Constructor
	public LeftAreaBaseControl() : base() {
		InitializeComponent();
	}
	#endregion

	#region Members
	private ISRRootNode _root;
	private IISRMainControl _mainControl;
	#endregion

	#region Properties
	public ISRRootNode Root {
		get { return _root; }
	}
	
	public IISRMainControl MainControl {
		get { return _mainControl; }
	}
	
	/// <summary>
	/// Not virtual, so every derived control reports ftMain.
	/// </summary>
	public ISRAreaControlType AreaType {
		get { return ISRAreaControlType.ftMain; }
	}
	#endregion

	#region Helper methods
	protected virtual void UpdateSelectionOptions(ISRSelektionOptions options) { }

	/// <summary>
	/// Defaults to true, so a subclass that does not override this never holds back auto-execution.
	/// </summary>
	protected internal virtual bool ReadyForAutoExecute() { return true; }
	
	protected internal virtual void OnFFActivated() { }
	#endregion

	#region IISRSubArea Implementation
	void IISRSubArea.Initialize(IISRMainControl mainControl, ISRRootNode root) {
		_mainControl = mainControl;
		_root = root;
	}

	/// <summary>
	/// Explicit implementations keep these members off the public surface and route them to the
	/// protected hooks that subclasses override.
	/// </summary>
	void IISRSubArea.UpdateSelectionOptions(ISRSelektionOptions options) { UpdateSelectionOptions(options); }
	bool IISRSubArea.ReadyForAutoExecute() { return ReadyForAutoExecute(); }
	void IISRSubArea.OnFFActivated() { OnFFActivated(); }
	#endregion
}
#endregion
}
