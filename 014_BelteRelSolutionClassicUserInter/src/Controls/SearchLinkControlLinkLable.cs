/*
 * Fills the control with one borderless, transparent formatted link label and hands it to the base
 * class as CaptionControl. Mouse clicks on the label go to the base class's LinkNavigateTo_Click.
 */
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;

namespace BelteRel.Solution.Classic.UserInterface.Controls
{
  /// <summary>
  /// Zeigt im Suchformular den url als Linklabel mit der BelteRel eigenen klasstischen Suko Linklabelbedienung
  /// an
  /// </summary>
  public class SearchLinkControlLinkLable : SearchLinkControlBase
  {
    private System.ComponentModel.IContainer components;
    private UltraFormattedLinkLabel ultraFormattedLinkLabel;

    public SearchLinkControlLinkLable()
    {
      // The label is created here, so this call must come before the assignment below, or
      // CaptionControl would receive null.
      InitializeComponent();

      CaptionControl = ultraFormattedLinkLabel;
    }

    /// <summary>
    /// Passes on the sender and mouse arguments unchanged, so the base class handles the click as
    /// its own navigation click.
    /// </summary>
    private void ultraFormattedLinkLabel_MouseClick(object sender, MouseEventArgs e)
    {
      LinkNavigateTo_Click(sender, e);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      Infragistics.Win.Appearance activeLinkAppearance = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance labelAppearance = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance hotTrackLinkAppearance = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance linkAppearance = new Infragistics.Win.Appearance();
      this.ultraFormattedLinkLabel = new UltraFormattedLinkLabel();
      this.SuspendLayout();
      //
      // ultraFormattedLinkLabel
      //
      activeLinkAppearance.TextTrimming = TextTrimming.Word;
      this.ultraFormattedLinkLabel.ActiveLinkAppearance = activeLinkAppearance;
      labelAppearance.BackColor = Color.Transparent;
      labelAppearance.BackColor2 = Color.Transparent;
      labelAppearance.TextTrimming = TextTrimming.WordWithLineLimit;
      labelAppearance.TextVAlignAsString = "Middle";
      this.ultraFormattedLinkLabel.Appearance = labelAppearance;
      this.ultraFormattedLinkLabel.BorderStyle = UIElementBorderStyle.None;
      this.ultraFormattedLinkLabel.Dock = DockStyle.Fill;
      hotTrackLinkAppearance.TextTrimming = TextTrimming.Word;
      this.ultraFormattedLinkLabel.HotTrackLinkAppearance = hotTrackLinkAppearance;
      linkAppearance.TextTrimming = TextTrimming.Word;
      this.ultraFormattedLinkLabel.LinkAppearance = linkAppearance;
      this.ultraFormattedLinkLabel.Location = new Point(0, 0);
      this.ultraFormattedLinkLabel.Name = "ultraFormattedLinkLabel";
      this.ultraFormattedLinkLabel.Padding = new Size(3, 0);
      this.ultraFormattedLinkLabel.Size = new Size(150, 22);
      this.ultraFormattedLinkLabel.TabIndex = 1;
      this.ultraFormattedLinkLabel.TabStop = true;
      this.ultraFormattedLinkLabel.Value = "";
      this.ultraFormattedLinkLabel.WrapText = false;
      this.ultraFormattedLinkLabel.MouseClick += new MouseEventHandler(this.ultraFormattedLinkLabel_MouseClick);
      //
      // SearchLinkControlLinkLable
      //
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.BackColor = Color.White;
      this.Controls.Add(this.ultraFormattedLinkLabel);
      this.Name = "SearchLinkControlLinkLable";
      this.ResumeLayout(false);
    }
  }
}
