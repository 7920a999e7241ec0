/*
 * A FlowLayoutPanel that can tear down all its child controls in one pass, and that acts as a
 * DevExpress tooltip client with tooltips switched on but no tooltip info for any point. The
 * Dispose override calls DisposeControls only when components is set, and the constructor sets it
 * through InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using BelteRel.ISR.MainModule.ComponentModel.Controls;
using DevExpress.XtraEditors;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;
using BelteRel.ISR.Common.Enums;

namespace BelteRel.ISR.MainModule.Controls
{
	public class MyFlowLayoutPanel : FlowLayoutPanel, IToolTipControlClient
	{
        public MyFlowLayoutPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes every child that is not already disposed, then empties the collection. Nothing
        /// happens when there are no children.
        /// </summary>
        public void DisposeControls()
        {
            if (this.Controls.Count > 0)
            {
                //Clear indizierter Controls:
                var c = new Control[Controls.Count];
                // The children are copied first because disposing a WinForms control removes it
                // from its parent's Controls, which would change the collection while it is being
                // walked.
                Controls.CopyTo(c, 0);
                SuspendLayout();
                foreach (Control ctl in c)
                {
                    if (ctl.IsDisposed == false)
                    {
                        // MosaicViewItemControl children get their own OwnDispose instead of the
                        // standard Dispose.
                        if (ctl is MosaicViewItemControl)
                        {
                            ((MosaicViewItemControl)ctl).OwnDispose();
                        }
                        else
                        {
                            ctl.Dispose();
                        }
                    }
                }
                Controls.Clear();
                c = null;
                GC.Collect();
                ResumeLayout(true);
            }
        }

        public DevExpress.Utils.ToolTipControlInfo GetObjectInfo(Point point)
        {
            // Returns null for every point, so no tooltip content is supplied even though
            // ShowToolTips reports true.
            DevExpress.Utils.ToolTipControlInfo info = null;
            return info;
        }

        public bool ShowToolTips
        {
            get
            {
                return true;
            }
        }


        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Children are only torn down on an explicit dispose, and only while components is
            // set.
            if (disposing && (components != null))
            {
                this.DisposeControls();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

        }
    }
}
