// Example of the language pack (002): translates the texts given as arguments through the host's
// language pack as a string, as a field type's short name, as a characteristic and as the captions of
// a form's controls, one line of output per job. Runs in the host (with its stand-in: BELTEREL_ROOT).
using System;
using System.Linq;
using System.Windows.Forms;
using BelteRel.Classic;

namespace ClassicExample
{
    static class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("String: " + string.Join(", ", args.Select(LanguagePack.TranslateStringUnicode)));
            Console.WriteLine("Field type: " + string.Join(", ", args.Select(text => LanguagePack.TranslateContent(LanguagePack.eContentTableTypes.TB_FLDART, text, LanguagePack.eContentFieldname.FN_KÜRZEL))));
            Console.WriteLine("Characteristic: " + string.Join(", ", args.Select(text => LanguagePack.TranslateValue(LanguagePack.eGUITableType.GT_CHARACTERISTICS, text))));

            var panel = new Panel();
            panel.Controls.AddRange(args.Select(text => new Label { Text = text }).ToArray());
            using (var form = new Form { Text = args[0], Controls = { panel, new Button { Text = args[args.Length - 1] } } })
            {
                LanguagePack.TranslateControls(form);
                Console.WriteLine("Form " + form.Text + ": " + string.Join(", ", panel.Controls.Cast<Control>().Concat(form.Controls.OfType<Button>()).Select(control => control.GetType().Name + " " + control.Text)));
            }
        }
    }
}
