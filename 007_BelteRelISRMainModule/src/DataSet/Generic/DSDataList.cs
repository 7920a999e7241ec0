/*
 * Typed layer over DSDataList: the type argument fixes which node class the list creates, and
 * results are cast to it. GetDataNode here always auto-loads without forcing a reload, and Childs
 * casts each base child into a typed array.
 */
using System;
using System.Linq;

namespace BelteRel.ISR.MainModule.DataSet.Generic
{
    public abstract class DSDataList<T> : DSDataList where T : DSDataNode
    {
        protected internal override Type GetDataNodeType()
        {
            return typeof(T);
        }

        protected internal new T GetDataNode(Guid dataNodeDsn)
        {
            return (T)base.GetDataNode(dataNodeDsn, true, false);
        }

        public new T FirstChild()
        {
            return (T)base.FirstChild();
        }
        public new T LastChild()
        {
            return (T)base.LastChild();
        }

        public new T[] Childs()
        {
            var tmpRes = new T[base.Childs().Count()];
            var i = 0;
            T item;
            foreach(var tmpItem in base.Childs())
            {
                item = (T)tmpItem;
                tmpRes[i] = item;
                i++;
            }
            return tmpRes;
        }
    }
}
