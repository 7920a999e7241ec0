/*
 * Supplies translated text for forms and property-grid attributes by handing every request to the
 * host application's language pack, a COM object that is reached only through late binding. A
 * private, lazily created instance fetches that object once, after the host reports a logged-in
 * session, and every static translation method goes through that instance. The three nested
 * attributes pass category, description and display-name strings through TranslateStringUnicode.
 * TranslateControls walks a control tree and replaces captions. Any call therefore needs the host
 * reachable and logged in, or it throws.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace BelteRel.Classic
{
    public class LanguagePack
    {
        /// <summary>
        /// The boxed enum values are passed as they are to TranslateValue on the host object, so
        /// changing a number changes what is asked for. The variant codes reuse the base group's
        /// digit: 1 becomes 11, 2 becomes 21, and 4 becomes 41 to 43.
        /// </summary>
        public enum eGUITableType : int
        {
            GT_ACTIVITYTYPES = 1,
            GT_CHARACTERISTICS = 2,
            GT_CHARACTERISTICGROUPS = 3,
            GT_INPUTASSISTANCE = 4,
            GT_INPUTASSISTANCEGROUPS = 5,
            GT_ACTIVITYTYPES_NOTICE = 11,
            GT_CHARACTERISTICS_NOTICE = 21,
            GT_INPUTASSISTANCE_NOTICE = 41,
            GT_INPUTASSISTANCE_DEFAULTNOTICE = 42,
            GT_INPUTASSISTANCE_MERGETARGETS = 43
        }

        public enum eContentTableTypes : int
        {
            TB_FLDART = 1,
            TB_FLDARTOP = 2
        }

        /// <summary>
        /// Chooses the field that TranslateContent asks about, together with a table type and an
        /// optional parent string.
        /// </summary>
        public enum eContentFieldname : int
        {
            FN_KÜRZEL = 1,
            FN_BEZEXTERN = 2,
            FN_BEZKURZEXPOSE = 3,
            FN_NAME = 4,
            FN_NOTIZ = 5
        }

        /// <summary>
        /// Late-bound language-pack object from the host. It is set only in the constructor, which
        /// throws rather than leave it null.
        /// </summary>
        private object FFLanguagePack;
        /// <summary>
        /// Cached instance, which stays null until Instance first succeeds.
        /// </summary>
        private static LanguagePack myLanguagePack;

        [AttributeUsage(AttributeTargets.All)]
        public class TranslatableCategoryAttribute : CategoryAttribute
        {
            public TranslatableCategoryAttribute(string value)
                : base(value)
            { }

            /// <summary>
            /// CategoryAttribute calls this when Category is first read, so this lookup is
            /// deferred. The two attributes below translate in their constructors, so they need the
            /// host whenever reflection creates them.
            /// </summary>
            protected override string GetLocalizedString(string value)
            {
                return BelteRel.Classic.LanguagePack.TranslateStringUnicode(value);
            }
        }

        [AttributeUsage(AttributeTargets.All)]
        public class TranslatableDescriptionAttribute : DescriptionAttribute
        {
            public TranslatableDescriptionAttribute(string value)
                : base(TranslateStringUnicode(value)) { }
        }

        [AttributeUsage(AttributeTargets.All)]
        public class TranslatableDisplayNameAttribute : DisplayNameAttribute
        {
            public TranslatableDisplayNameAttribute(string value)
                : base(TranslateStringUnicode(value)) { }
        }

        private static LanguagePack Instance
        {
            get
            {
                // If the constructor throws, the field stays null, so the next access tries again
                // instead of keeping a failure.
                if (myLanguagePack == null)
                {
                    myLanguagePack = new LanguagePack();
                }
                return myLanguagePack;
            }
        }

        private LanguagePack()
        {
            try
            {
                // Gets the host's automation object by its programmatic identifier. IsLoggedIn and
                // LanguagePack are then read by name at run time, since no compile-time type for
                // the host is used.
                object objApp = Interaction.GetObject("", "BelteRel.Application");
                if (Conversions.ToBoolean(NewLateBinding.LateGet(objApp, null, "IsLoggedIn", new object[0], null, null, null)))
                {
                    this.FFLanguagePack = NewLateBinding.LateGet(objApp, null, "LanguagePack", new object[0], null, null, null);

                    if (this.FFLanguagePack == null)
                    {
                        throw new Exception("BelteRel.Application 'LanguagePack' was not initialized.");
                    }
                }
                else
                {
                    throw new Exception("You are not logged in to BelteRel.");
                }
            }
            catch (Exception ex)
            {
                // Records the error in VB's Err object, then wraps it. The login or initialization
                // message therefore becomes the InnerException of the generic one.
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                throw new Exception("An error occured in LanguagePack", ex2);
            }
        }

        public static string TranslateContent(eContentTableTypes eTable, string strSource, eContentFieldname eFieldName, string strParent = "")
        {
            // Repeats the constructor's guard; Instance has already thrown if the host could not
            // be reached.
            if (Instance.FFLanguagePack == null)
            {
                throw new Exception("BelteRel.Application 'LanguagePack' was not initialized.");
            }

            object[] Args = new object[] { eTable, strSource, eFieldName, strParent };
            object[] @object = Args;
            // With every flag true, the late binder may write by-ref arguments back into Args. The
            // assignments below copy them only into the local parameters, and the translation
            // itself comes solely from ret.
            bool[] CopyBack = new bool[] { true, true, true, true };
            object ret = NewLateBinding.LateGet(Instance.FFLanguagePack, null, "TranslateContent", @object, null, null, CopyBack);
            if (CopyBack[0])
                eTable = (eContentTableTypes)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(Args[0]), typeof(eContentTableTypes));
            if (CopyBack[1])
                strSource = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(Args[1]), typeof(string));
            if (CopyBack[2])
                eFieldName = (eContentFieldname)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(Args[2]), typeof(eContentFieldname));
            if (CopyBack[3])
                strParent = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(Args[3]), typeof(string));
            // The late-bound result is an object, so it is converted to string for the caller.
            return Conversions.ToString(ret);
        }

        public static string TranslateValue(eGUITableType eTable, string strValue)
        {
            if (Instance.FFLanguagePack == null)
            {
                throw new Exception("BelteRel.Application 'LanguagePack' was not initialized.");
            }

            object[] Args = new object[] { eTable, strValue };
            object[] @object = Args;
            bool[] CopyBack = new bool[] { true, true };
            object ret = NewLateBinding.LateGet(Instance.FFLanguagePack, null, "TranslateValue", @object, null, null, CopyBack);
            if (CopyBack[0])
                eTable = (eGUITableType)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(Args[0]), typeof(eGUITableType));
            if (CopyBack[1])
                strValue = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(Args[1]), typeof(string));
            return Conversions.ToString(ret);
        }

        public static string TranslateStringUnicode(string strSource)
        {
            if (Instance.FFLanguagePack == null)
            {
                throw new Exception("BelteRel.Application 'LanguagePack' was not initialized.");
            }

            object[] Args = new object[] { strSource };
            object[] @object = Args;
            bool[] CopyBack = new bool[] { true };
            object ret = NewLateBinding.LateGet(Instance.FFLanguagePack, null, "TranslateStringUnicode", @object, null, null, CopyBack);
            if (CopyBack[0])
                strSource = (string)Conversions.ChangeType(RuntimeHelpers.GetObjectValue(Args[0]), typeof(string));
            return Conversions.ToString(ret);
        }

        public static void TranslateControls(object oSource)
        {
            if (oSource != null)
            {
                try
                {
                    // Only a non-empty Text is translated. The try swallows any error, for example
                    // oSource lacking a Text property, so a failed caption does not stop the child
                    // walk below.
                    if (Operators.ConditionalCompareObjectNotEqual(NewLateBinding.LateGet(oSource, null, "Text", new object[0], null, null, null), "", false))
                    {
                        NewLateBinding.LateSet(oSource, null, "Text", new object[]
                        {
                        LanguagePack.TranslateStringUnicode(Conversions.ToString(NewLateBinding.LateGet(oSource, null, "Text", new object[0], null, null, null)))
                        }, null, null);
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }

                // The Controls lookup sits outside the try, so oSource must expose an enumerable
                // Controls member. Each item is cast to Control, and that cast throws for anything
                // else.
                foreach (object objControl in (IEnumerable)NewLateBinding.LateGet(oSource, null, "Controls", new object[0], null, null, null))
                {
                    Control ctlControl = (Control)objControl;
                    if (ctlControl != null)
                    {
                        // TypeName yields the short class name, and CompareString with false is a
                        // binary, case-sensitive comparison. Matching is therefore exact, so a
                        // derived class such as MyButton falls through every branch and stays
                        // untranslated.
                        string strType = Versioned.TypeName(ctlControl);
                        if (Operators.CompareString(strType, "Panel", false) == 0)
                        {
                            // The recursive call first translates the container's own Text and
                            // then visits its children.
                            TranslateControls(ctlControl);
                        }
                        else if (Operators.CompareString(strType, "CheckBox", false) == 0
                            || Operators.CompareString(strType, "Button", false) == 0
                            || Operators.CompareString(strType, "Label", false) == 0
                            || Operators.CompareString(strType, "Form", false) == 0)
                        {
                            ctlControl.Text = LanguagePack.TranslateStringUnicode(ctlControl.Text);
                        }
                        else if (Operators.CompareString(strType, "ListBox", false) == 0)
                        {
                            ctlControl.Text = LanguagePack.TranslateStringUnicode(ctlControl.Text);
                        }
                        else if (Operators.CompareString(strType, "TabPage", false) == 0
                            || Operators.CompareString(strType, "TabControl", false) == 0
                            || Operators.CompareString(strType, "GroupBox", false) == 0)
                        {
                            // A TabControl's children are its TabPages, so their titles are
                            // translated by the Text step at the top of the recursive call.
                            TranslateControls(ctlControl);
                        }
                        else if (Operators.CompareString(strType, "UltraLabel", false) == 0 || Operators.CompareString(strType, "UltraButton", false) == 0)
                        {
                            // These two types are matched by name alone, so their defining library
                            // is not referenced here.
                            ctlControl.Text = LanguagePack.TranslateStringUnicode(ctlControl.Text);
                        }
                    }
                }
            }
        }
    }
}
