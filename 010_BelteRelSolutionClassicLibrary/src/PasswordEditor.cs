/*
 * Lets a property grid edit a secret string: PasswordEditor opens a modal dialog from
 * Settings.Dialog holding a masked text box, and PasswordStringConverter shows the stored value as
 * asterisks.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace BelteRel.Solution.Classic.Library
{
    /// <summary>
    /// Edits a string property in a masked text box.
    /// </summary>
    public class PasswordEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // A value that is not a string gives null here, so the box starts empty.
            var text = new TextBox { PasswordChar = '*', Text = value as string };
            using (Form dialog = Settings.Dialog(context?.PropertyDescriptor?.DisplayName, text))
            {
                // The height is the text box plus 30 pixels, leaving room for the OK button docked
                // below it.
                dialog.ClientSize = new System.Drawing.Size(300, text.Height + 30);
                // Closing the dialog any other way returns the old value unchanged.
                return service.ShowDialog(dialog) == DialogResult.OK ? text.Text : value;
            }
        }
    }

    /// <summary>
    /// Shows a string as one asterisk per character.
    /// </summary>
    public class PasswordStringConverter : StringConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // "abc" shows as "***"; other values and target types go to the base converter.
            if (destinationType == typeof(string) && value is string)
                return new string('*', ((string)value).Length);
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
