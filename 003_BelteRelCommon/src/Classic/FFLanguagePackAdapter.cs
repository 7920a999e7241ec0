/*
 * Wraps a COM-style language pack object, obtained late-bound from the application adapter, to
 * translate strings, lookup values, content fields and whole WinForms control trees. The pack
 * object is fetched lazily on first use and cached in a static field. Translation calls pass their
 * input through unchanged when the adapter is Disabled, when the matching flag is off, or, for
 * values and content, when the pack call throws. TranslateControls walks a control tree
 * depth-first and picks a handler by comparing each control's full runtime type name with string
 * constants.
 */
using System;

using BelteRel.Common.Enums;
using System.Windows.Forms;

namespace BelteRel.Common.Classic
{
    /// <summary>
    /// Adapter, um auf das Sprachpaket der Anwendung zuzugreifen
    /// </summary>
    public class FFLanguagePackAdapter
    {
        #region Private Fields

        /// <summary>
        /// Fallback that the ContentLCID getter returns when reading the language from the pack
        /// throws.
        /// </summary>
        private static int _defaultContentLCID = 1031; // 1031 = Deutsch

        /// <summary>
        /// Static, so one pack object is cached for all instances; it comes from the application of
        /// whichever instance first reads oleLangPack.
        /// </summary>
        private static dynamic _oleLangPack;

        private FFApplicationAdapter _ffApplication;

        /// <summary>
        /// Gates TranslateStringUnicode and therefore TranslateControls and every control helper,
        /// since they all translate through that method.
        /// </summary>
        private bool _blnTranslateUI;
        /// <summary>
        /// Consulted only by TranslateContent.
        /// </summary>
        private bool _blnTranslateContent;

        #endregion

        #region Construction

        internal FFLanguagePackAdapter(FFApplicationAdapter ffApplication, bool blnTranslateUI, bool blnTranslateContent)
        {
            _ffApplication = ffApplication;

            _blnTranslateContent = blnTranslateContent;
            _blnTranslateUI = blnTranslateUI;
        }

        #endregion

        #region Private Properties

        private dynamic oleLangPack
        {
            get
            {
                // Fetched only while the static cache is null, so later instances reuse the first
                // pack even if they hold a different application adapter.
                if(_oleLangPack == null)
                {
                    _oleLangPack = _ffApplication.OleApplication.LanguagePack;
                }
                return _oleLangPack;
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Liest den Objekt-Typ aus
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string GetTypeName(dynamic value)
        {
            // Returns the namespace-qualified runtime type name, or null for a null value.
            return value != null ? value.GetType().ToString() : null;
        }

        /// <summary>
        /// DevExpess XtraGrid
        /// </summary>
        /// <param name="gc"></param>
        private void translateDXPGridControl(dynamic gc)
        {
            // Type names are compared as strings, so only a main view whose exact type is the
            // plain grid view gets its columns translated; any other view type is left alone.
            string strType = gc.MainView.GetType().ToString();
            if (strType == "DevExpress.XtraGrid.Views.Grid.GridView")
            {
                dynamic gridView = gc.MainView;
                for (int i = 0; i < gridView.Columns.Count; i++)
                {
                    // Caption and tooltip of each column are replaced in place, so calling this
                    // twice feeds already translated text back into the pack.
                    gridView.Columns[i].Caption = this.TranslateStringUnicode(gridView.Columns[i].Caption);
                    gridView.Columns[i].ToolTip = this.TranslateStringUnicode(gridView.Columns[i].ToolTip);
                }
            }
        }

        /// <summary>
        /// DevExpess XtraLayoutControlItem
        /// </summary>
        /// <param name="lci"></param>
        private void translateDXLayoutControlItem(dynamic lci)
        {
            //UIDesigner-Label wird anstatt ItemText angezeigt
            if (lci.ViewInfo != null && lci.ViewInfo.LabelInfo != null)
            {
                dynamic labelInfo = lci.ViewInfo.LabelInfo;
                labelInfo.DisplayText = this.TranslateStringUnicode(labelInfo.DisplayText);
            }
        }

        /// <summary>
        /// DevExpess XtraLayoutControl
        /// </summary>
        /// <param name="lc"></param>
        private void translateDXLayoutControl(dynamic lc)
        {
            //ItemGroups durchsuchen
            foreach (dynamic item in lc.Items)
            {
                // Only groups sitting directly in Items and the items directly inside them are
                // visited; groups nested deeper are not searched.
                if(item.GetType().ToString() == "DevExpress.XtraLayout.LayoutControlGroup")
                {
                    foreach (dynamic itemChild in item.Items)
                    {
                        if(itemChild.GetType().ToString() == "DevExpress.XtraLayout.LayoutControlItem")
                        {
                            // Text is rebuilt from CustomizationFormText rather than from Text, so
                            // repeated runs translate the same source string each time.
                            itemChild.Text = this.TranslateStringUnicode(itemChild.CustomizationFormText);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DevExpess XtraRadioGroup
        /// </summary>
        /// <param name="lc"></param>
        private void translateDXRadioGroupControl(dynamic lc)
        {
            // The null check must come first because Properties is read in the same condition; an
            // empty item list skips the loop.
            if (lc != null && lc.Properties.Items.Count > 0)
            {
                foreach (dynamic item in lc.Properties.Items)
                {
                    item.Description = this.TranslateStringUnicode(item.Description);
                }
            }
        }
    
        #endregion

        #region Public Methods - Translation

        /// <summary>
        /// Übersetzt einen String
        /// </summary>
        /// <param name="strSource"></param>
        /// <returns></returns>
        public string TranslateStringUnicode(string strSource)
        {
            // Both gates must allow translation: the UI flag is checked first, then Disabled; the
            // dynamic result is cast back to string.
            if (_blnTranslateUI)
                return (string)(Disabled ? strSource : oleLangPack.TranslateStringUnicode(strSource));

            return strSource;
        }

        /// <summary>
        /// Übersetzt einen Wert
        /// </summary>
        /// <param name="tableType"></param>
        /// <param name="source"></param>
        /// <returns></returns>
        public string TranslateValue(FFGUITableType tableType, string source)
        {
            // Only Disabled is checked here, not the UI or content flags; the table type is passed
            // to the pack as its integer value.
            string result = source;
            if (!Disabled)
            {
                try
                {
                    // Any exception from the pack is swallowed, leaving result equal to source.
                    result = oleLangPack.TranslateValue((int)tableType, source);
                }
                catch
                { }
            }
            return result;
        }

        /// <summary>
        /// Übersetzt einen Inhalt
        /// </summary>
        /// <param name="table"></param>
        /// <param name="source"></param>
        /// <param name="fieldName"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public string TranslateContent(FFContentTableType table, string source, FFContentFieldNameType fieldName, string parent = "")
        {
            string result = source;
            if (!Disabled)
            {
                try
                {
                    if (_blnTranslateContent)
                    {
                        // The default empty parent selects the three-argument pack call; any other
                        // value, for example "X", is forwarded as a fourth argument.
                        if (parent != string.Empty)
                        {
                            result = oleLangPack.TranslateContent(table, source, fieldName, parent);
                        }
                        else
                        {
                            result = oleLangPack.TranslateContent(table, source, fieldName);
                        }
                    }
                    else
                    {
                        result = source;
                    }
                }
                catch
                {
                    // On any failure of the pack call the untranslated source is returned.
                    result = source;
                }
            }
            return result;
        }

        /// <summary>
        /// Übersetzt die Steuerelemente rekursiv
        /// </summary>
        /// <param name="control"></param>
        public void TranslateControls(dynamic control)
        {
            // Each recursive call repeats these guards, so toggling Disabled mid-walk stops the
            // remaining levels.
            if (Disabled)
                return;

            //Object null-Check
            if (control == null)
                return;

            if (!_blnTranslateUI)
                return;

            string ParentType = string.Empty;

            // GetType on the dynamic value yields the runtime type, not a declared one.
            Type WindowsFormType = control.GetType();

            if (WindowsFormType != null)
            {
                // Only the direct base type is inspected: class A : Form matches and gets its
                // title translated, but class B : A has base A and keeps its title.
                ParentType = WindowsFormType.BaseType.ToString();

                // The window title is translated only for controls whose direct base is one of
                // these two form types.
                if (ParentType.Equals("DevExpress.XtraEditors.XtraForm") || ParentType.Equals("System.Windows.Forms.Form"))
                {
                    control.Text = this.TranslateStringUnicode(control.Text);
                }
            }

            // Each child is first handled by the switch below and then recursed into, so nested
            // containers are translated depth-first.
            foreach (dynamic c in control.Controls)
            {
                if (c != null)
                {
                    string type = c.GetType().ToString();

                    // Matching is by exact full type name; derived types fall through to default
                    // and only get recursed into.
                    switch (type)
                    {
                        // Compared against a short name, unlike the other cases, which use full
                        // names.
                        case "Panel":
                            c.Text = this.TranslateStringUnicode(c.Text);
                            break;
                        case "System.Windows.Forms.Label":
                            c.Text = this.TranslateStringUnicode(c.Text);
                            break;
                        case "System.Windows.Forms.TextBox":
                            c.Text = this.TranslateStringUnicode(c.Text);
                            break;
                        case "DevExpress.XtraEditors.LabelControl":
                            c.Text = this.TranslateStringUnicode(c.Text);
                            break;
                        case "DevExpress.XtraEditors.GroupControl":
                            c.Text = this.TranslateStringUnicode(c.Text);
                            break;
                        case "DevExpress.XtraEditors.CheckEdit":
                            c.Text = this.TranslateStringUnicode(c.Text);
                            break;
                        case "DevExpress.XtraEditors.SimpleButton":
                            c.Text = this.TranslateStringUnicode(c.Text);
                            break;

                        // Composite controls whose visible text is not in Text are handed to the
                        // specialised helpers above.
                        case "DevExpress.XtraGrid.GridControl":
                            this.translateDXPGridControl(c);
                            break;
                        case "DevExpress.XtraLayout.LayoutControlItem":
                            this.translateDXLayoutControlItem(c);
                            break;
                        case "DevExpress.XtraLayout.LayoutControl":
                            this.translateDXLayoutControl(c);
                            break;
                        case "DevExpress.XtraEditors.RadioGroup":
                            this.translateDXRadioGroupControl(c);
                            break;
                        // These types get no text change here, but like the default case they are
                        // still recursed into below.
                        case "BelteRel.ISR.MainModule.ComponentModel.Controls.HeaderInfoTextControl":
                        case "DevExpress.XtraEditors.SplitContainerControl":
                        case "DevExpress.XtraEditors.SplitGroupPanel":
                        case "DevExpress.XtraGrid.Scrolling.HCrkScrollBar":
                        case "DevExpress.XtraGrid.Scrolling.VCrkScrollBar":
                        case "DevExpress.XtraEditors.PanelControl":
                        case "DevExpress.XtraEditors.MemoEdit":
                        case "System.Windows.Forms.Control":
                        case "DevExpress.XtraEditors.VScrollBar":
                        case "DevExpress.XtraEditors.HScrollBar":
                        case "DevExpress.XtraEditors.TextBoxMaskBox":
                            break;
                        default:
                            break;
                    }
                    // Runs for every non-null child whatever case matched, so the children of
                    // grids and layout controls are also walked.
                    this.TranslateControls(c);
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Setzt und liest die Sprache.
        /// </summary>
        public int ContentLCID
        {
            // Read failures such as an unavailable pack are swallowed and yield the default LCID.
            get
            {
                try
                {
                    return oleLangPack.ContentLCID;
                }
                catch
                {
                    return _defaultContentLCID;
                }
            }
            set
            {
                // Unlike the getter, the setter does not catch, so a failure from the pack reaches
                // the caller.
                oleLangPack.ContentLCID = value;
            }
        }

        /// <summary>
        /// Setzt und liest den Zustand des Adapters.
        /// </summary>
        public bool Disabled { get; set; }

        #endregion
    }
}
