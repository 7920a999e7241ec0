/*
 * Reads additional column definitions from BelteRel.ini when the node is added and stores each
 * valid one as a child STAdditionalColumn. The keys ADDITIONAL_COL1, ADDITIONAL_COL2 and so on are
 * read in turn until one comes back empty. Typed wrappers cast the base node's children to
 * STAdditionalColumn.
 */
using BelteRel.Common.Nodes.Interfaces;
namespace BelteRel.ISR.MainModule.Settings.AdditionalColumns
{
    public class STAdditionalColumnList : STNode
    {
        protected override void OnAdd()
        {
            base.OnAdd();

            // When RunWithoutBelteRel is set, no ini file is read and the list stays empty.
            if (!Settings.RunWithoutBelteRel)
            {
                dynamic oUtil = Root().FFApplication.OleDeveloperApplication.oUtil;
                int iIndex = 0;
                string sAdditionalColumn;
                string sAdditionalColumnFilepath = System.IO.Path.Combine(Root().BelteRelPath,"BelteRel.ini");

                // The first empty key ends the loop, so with COL1 and COL3 set, COL3 is never
                // read.
                do
                {
                    iIndex++;
                    sAdditionalColumn = oUtil.IniGet("ISR", "ADDITIONAL_COL" + iIndex.ToString(), "", sAdditionalColumnFilepath);

                    if (sAdditionalColumn != string.Empty)
                    {
                        string[] sTargetAndCaption = sAdditionalColumn.Split('|');
                        // technical check (should exactly split into 2 values)
                        if (sTargetAndCaption.Length == 2)
                        {
                            // For example, "ABCField|Title" gives InqEst "ABC", Target "Field" and
                            // Caption "Title". A part before '|' that is shorter than three
                            // characters makes Substring throw.
                            string sInqEst = sTargetAndCaption[0].Substring(0, 3);
                            string sTarget = sTargetAndCaption[0].Substring(3);
                            string sCaption = sTargetAndCaption[1];

                            STAdditionalColumn oAdditionalColumn = new STAdditionalColumn();

                            oAdditionalColumn.InqEst = sInqEst;
                            oAdditionalColumn.Target = sTarget;
                            oAdditionalColumn.Caption = sCaption;

                            AddAdditionalColumn(oAdditionalColumn);
                        }
                    }
                }
                while (sAdditionalColumn != string.Empty);
            }
        }

        #region Custom functions

        public STAdditionalColumn FirstChild()
        {
            return base.FirstChild() as STAdditionalColumn;
        }

        public STAdditionalColumn LastChild()
        {
            return base.LastChild() as STAdditionalColumn;
        }

        public STAdditionalColumn[] Childs()
        {
            // The as cast yields null if the base array's runtime type is not
            // STAdditionalColumn[].
            return base.Childs() as STAdditionalColumn[];
        }

        public void AddAdditionalColumn(STAdditionalColumn column)
        {
            this.AddChild((INode)column);
        }

        #endregion
    }
}
