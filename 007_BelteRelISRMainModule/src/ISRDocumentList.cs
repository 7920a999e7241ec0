/*
 * When ISRDocumentList is added to the tree, it creates one ISRDocument child per document type,
 * each with a translated caption, and hands them out by type. Selection nodes take their Document
 * from here.
 */
using System;

namespace BelteRel.ISR.MainModule
{
    /// <summary>
    /// A document kind a hit can be offered with; the grids list them by Caption.
    /// </summary>
    public class ISRDocument : ISRBaseNode
    {
        public ISRDocumentType DocumentType
        {
            // The value lives in the node's GetValue/SetValue property store, and only this
            // assembly can set it.
            get { return GetValue(() => DocumentType); }
            internal set { SetValue(() => DocumentType, value); }
        }

        public string Caption
        {
            get { return GetValue(() => Caption); }
            internal set { SetValue(() => Caption, value); }
        }
    }

    /// <summary>
    /// One ISRDocument per ISRDocumentType, in the enum's order.
    /// </summary>
    public class ISRDocumentList : ISRBaseNode
    {
        protected override void OnAdd()
        {
            base.OnAdd();
            // Nothing carries an empty caption; TranslateString is still called with it.
            addDocument(ISRDocumentType.Nothing, string.Empty);
            addDocument(ISRDocumentType.LangExpose, "Langexposé");
            addDocument(ISRDocumentType.KurzExpose, "Kurzexposé");
            addDocument(ISRDocumentType.Insertion1, "Insertion");
            addDocument(ISRDocumentType.Insertion2, "Insertion2");
            addDocument(ISRDocumentType.Insertion3, "Insertion3");
            addDocument(ISRDocumentType.Insertion4, "Insertion4");
        }

        private void addDocument(ISRDocumentType documentType, string caption)
        {
            var document = new ISRDocument();
            // The child is attached before DocumentType and Caption are set. TranslateString runs
            // on the list itself, which needs Root().
            AddChild(document);
            document.DocumentType = documentType;
            document.Caption = TranslateString(caption);
        }

        public ISRDocument GetByDocumentType(ISRDocumentType documentType)
        {
            // This is a linear search over the children. It returns null if no child has that
            // type, for example before OnAdd has run.
            return Array.Find(Childs(), a => a.DocumentType == documentType);
        }

        public new ISRDocument[] Childs()
        {
            // Reads the typed children from the data manager by this node's id, hiding the base
            // Childs.
            return DataManager.GetChilds<ISRDocument>(NodeID);
        }
    }
}
