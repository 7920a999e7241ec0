/*
 * A typed base for sub-nodes: T is the list type, U the parent node type and V the data object
 * type. Generic load and save cast the IPrimaryKey to V and pass it to the typed abstract
 * versions, which subclasses implement. A data object of another type throws InvalidCastException.
 */
using BelteRel.DataObjects;

namespace BelteRel.ISR.MainModule.DataSet.Generic
{
   public abstract class DSSubDataNode<T, U, V> : DataSet.DSSubDataNode
      where T : DataSet.DSDataList
      where U : DataSet.DSDataNode
      where V : IPrimaryKey
   {
      protected internal abstract void LoadFromDataObject(V dtaObj);
      protected internal abstract void SaveToDataObject(V dtaObj);

      protected internal override void LoadFromDataObject(IPrimaryKey dataObject)
      {
         // Load runs the base load before the typed one. Save below calls only the typed method
         // and does not call the base.
         base.LoadFromDataObject(dataObject);
         LoadFromDataObject((V)dataObject);
      }

      protected internal override void SaveToDataObject(IPrimaryKey dataObject)
      {
         SaveToDataObject((V)dataObject);
      }

      protected internal override System.Type GetDataNodeListType()
      {
         return typeof(T);
      }

      protected internal override System.Type GetDataObjectType()
      {
         return typeof(V);
      }

      protected override System.Type GetParentDataNodeType()
      {
         return typeof(U);
      }

      public new T DataList
      {
         get
         {
            // The list is found by searching up the parents for a T, not by reading a stored
            // reference.
            return FindParent<T>();
         }
      }

      public new U Parent()
      {
         return (U)base.Parent();
      }
   }
}
