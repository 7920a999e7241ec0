#region Using Directives

using System.ComponentModel;
using System.Windows.Forms;
using BelteRel.ISR.MainModule.ComponentModel.Controls.Base;
using BelteRel.ISR.MainModule.DataSet.FieldTypes;

#endregion

namespace BelteRel.ISR.MainModule.ComponentModel.Controls
{
    #region GeoPositionControl
    /// <summary>
    /// Description of GeoPositionControl.
    /// </summary>
    public class GeoPositionControl : PositionBaseControl
    {
        private IContainer components;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GeoPositionControl"/> class.
        /// </summary>
        public GeoPositionControl()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }
        #endregion

        #region EditValue
        private DSFieldTypeOption _editValue;
        /// <summary>
        /// Gets or sets the value that the editor is bound to.
        /// </summary>
        public DSFieldTypeOption EditValue
        {
            get
            {
                return _editValue;
            }
            set
            {
                // Every assignment refreshes the control, even when the same option is set again.
                _editValue = value;
                UpdateControl();
            }
        }
        #endregion

        #region Component Captions...
        /// <summary>
        /// Is called from the Base Component when ever the the control Caption is requested
        /// (on resize or manual reload).
        /// </summary>
        /// <returns></returns>
        protected internal override string GetControlCaption()
        {
            // Empty caption when no option is selected.
            return null == _editValue ? string.Empty : _editValue.Description;
        }

        /// <summary>
        /// Is called from the Base Component when ever the the ToolTip is requested
        /// (on resize or manual reload).
        /// </summary>
        /// <returns></returns>
        protected internal override string GetControlToolTipCaption()
        {
            // The tooltip shows the same description as the caption, and is empty without an
            // option.
            return null == _editValue ? string.Empty : _editValue.Description;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
    #endregion
}
