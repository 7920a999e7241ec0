/*
 * A division node that holds only a number and a name. It has no data object or DAO of its own:
 * those hooks return null, and loading and saving do nothing. Its values are set by DSDivisionList
 * while that list reads the division text.
 */
using BelteRel.ISR.MainModule.DataSet.Divisions;
using System;
using BelteRel.DAL.Dao;
using BelteRel.DataObjects;
using BelteRel.DAL;

namespace BelteRel.ISR.MainModule.DataSet.Divisions
{
   public class DSDivision : DSDataNode
   {
    
      public Int32 DivisionNo
      {
         get
         {
            return GetValue(() => this.DivisionNo);
         }
         internal set
         {
            SetValue(() => DivisionNo, value);
         }
      }
      public string DivisionName
      {
         get
         {
            return GetValue(() => this.DivisionName);
         }
         internal set
         {
            SetValue(() => DivisionName, value);
         }
      }


      protected internal override Type GetDataNodeListType()
      {
         return typeof(DSDivisionList);
      }

      protected internal override Type GetDataObjectType()
      {
         // Null here means no data object type, matching the empty load and save below.
         return null;
      }

      protected internal override IDao GetDaoInstance(DaoFactory daoFactory)
      {
         return null;
      }

      protected internal override void LoadFromDataObject(IPrimaryKey dataObject)
      {       
      }

      protected internal override void SaveToDataObject(IPrimaryKey dataObject)
      {
      }
     
   }
}
