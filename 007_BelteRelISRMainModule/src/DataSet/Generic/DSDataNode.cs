/*
 * Connects the base node's untyped load and save hooks to typed ones by casting the data object to
 * TDataObject. The list type and data object type are answered from the type parameters. Loading
 * runs the base step first, which sets IsStored from the DSN, and then the subclass reads its
 * fields.
 */
using System;
using BelteRel.DataObjects;

namespace BelteRel.ISR.MainModule.DataSet.Generic
{
    /// <summary>
    /// Typed data node: TList is the list that holds it, TDataObject the record it mirrors.
    /// </summary>
    public abstract class DSDataNode<TList, TDataObject> : DataSet.DSDataNode
        where TList : DataSet.DSDataList
        where TDataObject : IPrimaryKey
    {
        protected internal abstract void LoadFromDataObject(TDataObject dtaObj);
        protected internal abstract void SaveToDataObject(TDataObject dtaObj);

        protected internal override void LoadFromDataObject(IPrimaryKey dataObject)
        {
            base.LoadFromDataObject(dataObject);
            // A data object of any other type throws InvalidCastException here.
            LoadFromDataObject((TDataObject)dataObject);
        }

        protected internal override void SaveToDataObject(IPrimaryKey dataObject)
        {
            SaveToDataObject((TDataObject)dataObject);
        }

        protected internal override Type GetDataNodeListType()
        {
            return typeof(TList);
        }

        protected internal override Type GetDataObjectType()
        {
            return typeof(TDataObject);
        }

        public new TList DataList
        {
            get { return FindParent<TList>(); }
        }

        public new TList Parent()
        {
            return base.Parent() as TList;
        }
    }
}
