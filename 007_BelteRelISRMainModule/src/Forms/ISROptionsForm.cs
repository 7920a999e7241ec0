/*
 * Edits the selection settings held by an ISRRootNode. The constructor first adapts captions and
 * visibility to the root's selection kind, then loads the stored settings into the editors. Unless
 * the RunWithoutBelteRel setting is on, it then passes the form to the application's language
 * pack. Only the OK click handler writes editor values back into _root.Settings, so cancelling
 * leaves them as they were. The selection kind decides whether the division and priority bounds go
 * to the inquiry fields or the estate fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using BelteRel.ISR.MainModule.DataSet;
using BelteRel.ISR.Common.Enums;
using BelteRel.ISR.MainModule.DataSet.Divisions;
using BelteRel.ISR.MainModule.DataSet.Priorities;

namespace BelteRel.ISR.MainModule.Forms
{
  public partial class ISROptionsForm : XtraForm
  {
    #region Felder
    
    /// <summary>
    /// Supplies the settings being edited, the selection kind and the data set whose priority and
    /// division children feed the lookups.
    /// </summary>
    private ISRRootNode _root;
    #endregion

    public ISROptionsForm(ISRRootNode root)
    {
      // Must run first, because every later step sets properties on the controls it creates.
      InitializeComponent();

      _root = root;

      //GUI initialisieren
      this.InitControlsForSelectionKind(root.SelectionKind);
      this.FillControls(root.SelectionKind);

      if (!Properties.Settings.Default.RunWithoutBelteRel)
      {
        // Runs after the selection-kind captions and the loaded values are assigned, so the form
        // is handed over in its final state.
        root.FFApplication.LanguagePack.TranslateControls(this); //Übersetzung
      }
    }

    #region Ereignisse

    private void btOk_Click(object sender, EventArgs e)
    {
      //Settings zurückschreiben
      _root.Settings.BookActivityOnShortOffer = this.chkShortExposeAccounting.Checked;
      // The editor mask allows only 100 or up to two digits, so a non-empty value is in the range
      // 0 to 100.
      // An empty field keeps the stored value.
      if (txtShortOfferFrom.Text.Length > 0) _root.Settings.ShortOfferFrom = Convert.ToInt32(txtShortOfferFrom.Text);
      if (txtLongOfferFrom.Text.Length > 0) _root.Settings.LongOfferFrom = Convert.ToInt32(txtLongOfferFrom.Text);
      if (txtInListFrom.Text.Length > 0) _root.Settings.InListFrom = Convert.ToInt32(txtInListFrom.Text);
      _root.Settings.ActiveEstates = this.chkOnly.Checked;
      // For inquiries this checkbox is hidden but still loaded from the settings, so saving writes
      // back the loaded value unless it was changed before.
      _root.Settings.Zweifel = this.chkImZweifelDafuer.Checked;

      switch (_root.SelectionKind)
      {
        case ISRSelectionKind.ISRSelectionKindInquiry:
          // With no selection the EditValue is null, which the cast passes through, so the stored
          // division becomes null.
          _root.Settings.DivisionInquiry = (DSDivision)this.lueDivision.EditValue;
          // The bound is stored as a list position, not as the priority object. ItemIndex is -1
          // when nothing is selected, which keeps the stored bound. Picking the third entry stores
          // 2, and FillPriorityFrom later reads child 2 back.
          if (this.cboPrioFrom.ItemIndex >= 0) _root.Settings.InquiryMinPriority = this.cboPrioFrom.ItemIndex;
          if (this.cboPrioTill.ItemIndex >= 0) _root.Settings.InquiryMaxPriority = this.cboPrioTill.ItemIndex;
          break;
        default: 
          _root.Settings.DivisionEstate = (DSDivision) this.lueDivision.EditValue;
          if (this.cboPrioFrom.ItemIndex >= 0) _root.Settings.EstateMinPriority = this.cboPrioFrom.ItemIndex;
          if (this.cboPrioTill.ItemIndex >= 0) _root.Settings.EstateMaxPriority = this.cboPrioTill.ItemIndex;

          break;
      }

    }


    #endregion



    #region Methoden

    /// <summary>
    /// Reads each value from _root.Settings. The integer thresholds are shown as text by the masked
    /// editors.
    /// </summary>
    void FillControls(ISRSelectionKind selectionKind)
    {
      this.txtShortOfferFrom.EditValue = _root.Settings.ShortOfferFrom;
      this.txtLongOfferFrom.EditValue = _root.Settings.LongOfferFrom;
      this.txtInListFrom.EditValue = _root.Settings.InListFrom;
      this.chkShortExposeAccounting.Checked = _root.Settings.BookActivityOnShortOffer;
      this.chkOnly.Checked = _root.Settings.ActiveEstates;
      this.chkImZweifelDafuer.Checked = _root.Settings.Zweifel;
      this.FillDivisions(selectionKind);
      this.FillPriorityFrom();
      this.FillPriorityTill();
    }

    private void FillPriorityFrom()
    {
      //Datenquelle füllen
      this.cboPrioFrom.Properties.DataSource = FillPriority();

      //Standardpriorität zuweisen

      switch (_root.SelectionKind)
      {
        case ISRSelectionKind.ISRSelectionKindInquiry:
          // The stored minimum is used directly as an index into Childs(), so it must lie within
          // the number of priority children.
          this.cboPrioFrom.EditValue = _root.DataSet.Priorities.Childs()[_root.Settings.InquiryMinPriority];
          break;
        default:
          this.cboPrioFrom.EditValue = _root.DataSet.Priorities.Childs()[_root.Settings.EstateMinPriority];

          break;

      }
      
    }

    private void FillPriorityTill()
    {
      //Datenquelle füllen
      this.cboPrioTill.Properties.DataSource = FillPriority();

      //Standardpriorität zuweisen

      switch (_root.SelectionKind)
      {
        case ISRSelectionKind.ISRSelectionKindInquiry:
          this.cboPrioTill.EditValue = _root.DataSet.Priorities.Childs()[_root.Settings.InquiryMaxPriority];
          break;
        default:
          this.cboPrioTill.EditValue = _root.DataSet.Priorities.Childs()[_root.Settings.EstateMaxPriority];

          break;

      }

    }

    /// <summary>
    /// Copies the priority children in their original order, so a position in this list equals the
    /// child index used when loading and saving the bounds. Each call returns a new list, so the
    /// two lookups get separate data sources.
    /// </summary>
    private List<DSPriority> FillPriority()
    {
      List<DSPriority> prioList = new List<DSPriority>();

      foreach (BelteRel.ISR.MainModule.DataSet.DSDataNode node in _root.DataSet.Priorities.Childs())
      {
        DSPriority p = (DSPriority)node;
        prioList.Add(p);
      }

      return prioList;

    }

    /// <summary>
    /// Lists every division node. The stored DSDivision object is then selected as the EditValue,
    /// and the lookup shows its DivisionName.
    /// </summary>
    private void FillDivisions(ISRSelectionKind selectionKind)
    {
      
      List<DSDivision> divList = new List<DSDivision>();

      foreach (BelteRel.ISR.MainModule.DataSet.DSDataNode node in _root.DataSet.Divisions.Childs())
      {
        DSDivision d = (DSDivision)node;
        divList.Add(d);
      }

      this.lueDivision.Properties.DataSource = divList;

      switch (selectionKind)
      {
        case ISRSelectionKind.ISRSelectionKindInquiry :
          this.lueDivision.EditValue = _root.Settings.DivisionInquiry;
          break;
        default:
          this.lueDivision.EditValue = _root.Settings.DivisionEstate;
          break;
      }
      
    }

    /// <summary>
    /// For inquiries the group and checkbox captions name inquiries and the "Im Zweifel dafür" item
    /// is hidden. Every other kind names estates and shows that item.
    /// </summary>
    private void InitControlsForSelectionKind(ISRSelectionKind selectionKind)
    {
      switch (selectionKind)
      {
        case ISRSelectionKind.ISRSelectionKindInquiry :
          this.gcSpecificOptions.Text = "Automatische Selektion - Anfragen";
          this.chkOnly.Text = "nur aktive Anfragen";
          this.lciImZweifelDafuer.Visibility = LayoutVisibility.Never;
          break;
        default:
          this.gcSpecificOptions.Text = "Automatische Selektion - Immobilien";
          this.chkOnly.Text = "nur aktive Immobilien";
          this.lciImZweifelDafuer.Visibility = LayoutVisibility.Always;
          break;

      }

    }


    #endregion

    private void txtShortOfferFrom_EditValueChanged(object sender, EventArgs e)
    {

    }


  }









}
