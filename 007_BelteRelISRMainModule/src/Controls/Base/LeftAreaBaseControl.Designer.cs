namespace BelteRel.ISR.MainModule.Controls.Base {
	partial class LeftAreaBaseControl {
		private System.ComponentModel.IContainer components;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer generated code

		/// <summary>
		/// Die Designer-Methode - Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// MainLeftSubArea
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "MainLeftSubArea";
			this.Size = new System.Drawing.Size(214, 500);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
