/*
 * Narrows the tree navigation of a data node for sub-nodes by hiding the base methods and casting
 * their results. Because these are new methods, not overrides, a caller holding a plain DSDataNode
 * reference still gets the base results. A neighbour or child of another runtime type makes the
 * cast throw InvalidCastException.
 */
using BelteRel.ISR.MainModule.DataSet.Generic;

namespace BelteRel.ISR.MainModule.DataSet
{
   public abstract class DSSubDataNode : DSDataNode
   {
      protected abstract System.Type GetParentDataNodeType();

      public new DSDataNode Parent()
      {
         return (DSDataNode)base.Parent();
      }

      public new DSSubDataNode PrevSibling()
      {
         return (DSSubDataNode)base.PrevSibling();
      }

      public new DSSubDataNode NextSibling()
      {
         return (DSSubDataNode)base.NextSibling();
      }

      public new DSSubDataNode FirstChild()
      {
         return (DSSubDataNode)base.FirstChild();
      }

      public new DSSubDataNode LastChild()
      {
         return (DSSubDataNode)base.LastChild();
      }

      /// <summary>
      /// The array cast works only if the base returns an array whose runtime type is
      /// DSSubDataNode[] or a subtype; an array created as a broader type fails even when every
      /// element fits.
      /// </summary>
      public new DSSubDataNode[] Childs()
      {
         return (DSSubDataNode[])base.Childs();
      }
   }
}
