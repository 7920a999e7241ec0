/*
 * Base WinForms client area that the main control initializes with itself and a root node, and
 * that subclasses extend through virtual hooks. The IISRSubArea members are implemented explicitly
 * and forward to protected members, so subclasses change behaviour by overriding those members. It
 * can also dock a detail control with a splitter at its bottom edge and remove both again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BelteRel.ISR.MainModule.Interfaces;
using BelteRel.ISR.Common.Enums;
using DevExpress.XtraEditors;
namespace BelteRel.ISR.MainModule.Controls.Base
{
    internal class ClientAreaBaseControl : XtraUserControl, IISRSubArea
    {
        private System.ComponentModel.IContainer components;

        public ClientAreaBaseControl()
        {
            InitializeComponent();
        }

        #region laden der Daten

        protected virtual void ShowDataView()
        {
        }

        #endregion

        /// <summary>
        /// The height is a third of this area's height, capped at 250. For example, 507 gives 169
        /// and 900 gives 300, which is cut to 250. The splitter is added first, so the control
        /// added last docks outermost at the bottom, with the splitter just above it.
        /// </summary>
        protected internal virtual void ShowBottomControl(Control control)
        {

			control.Height = base.Height / 3;
			if (control.Height > 250)
			{
				control.Height = 250;
			}
			SplitterControl splitter = new SplitterControl();
			splitter.Dock = DockStyle.Bottom;
			Controls.Add(splitter);
			Controls.Add(control);
			control.Dock = DockStyle.Bottom;

        }

        /// <summary>
        /// Removes only the first SplitterControl it finds, which may not be the one added with
        /// this control if several were shown. The break also stops the loop before the collection
        /// it walks is enumerated again after a removal.
        /// </summary>
        protected internal virtual void HideBottomControl(Control control)
        {
			foreach (Control c in Controls)
			{
				if (c.GetType() == typeof(SplitterControl))
				{
					base.Controls.Remove(c);
					break;
				}
			}
			base.Controls.Remove(control);
        }

        protected internal virtual void OnFFActivated()
        {
        }

        #region Interface Implementations

        IISRMainControl _mainControl;
        public IISRMainControl MainControl
        {
            get
            {
                return _mainControl;
            }
        }

        ISRRootNode _root;
        public ISRRootNode Root
        {
            get
            {
                return _root;
            }
        }

        public ISRAreaControlType AreaType { get { return ISRAreaControlType.Client; } }

        void IISRSubArea.Initialize(IISRMainControl mainControl, ISRRootNode root)
        {
            _mainControl = mainControl;
            _root = root;
        }

        void IISRSubArea.UpdateSelectionOptions(Engine.ISRSelektionOptions options)
        {
			UpdateSelectionOptions(options);
        }

        bool IISRSubArea.ReadyForAutoExecute()
        {
            return ReadyForAutoExecute();
        }

        void IISRSubArea.OnFFActivated()
        {
            OnFFActivated();
        }

        #endregion

		protected virtual void UpdateSelectionOptions(Engine.ISRSelektionOptions options)
		{
			
		}

		/// <summary>
		/// Überschreibt die Methode, dann kann die View in der Mitte eine Zeilennummer zurückgeben hat die View keine Zeilen, 
		/// sollte sie auch null zurückgeben.
		/// </summary>
		public virtual Selection.ISRSelectionNode getSelectionNodeByRow(int iRow)
		{
			return null;
		}

        /// <summary>
        /// This member is not virtual, so a subclass cannot change what the interface member
        /// reports by overriding it.
        /// </summary>
        protected internal bool ReadyForAutoExecute()
        {
            return true;
        }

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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ClientAreaBaseControl";
            this.Size = new System.Drawing.Size(1025, 507);
            this.ResumeLayout(false);
        }

    }
}
