/*
 * Builds the division list once from a text column in the std table, one division per line, and
 * marks itself loaded. Every later refresh returns at once. Divisions are matched by number, so a
 * line that repeats a number renames the existing node instead of adding another one. DeleteChilds
 * is overridden to do nothing.
 */
using BelteRel.Common.Data;
using BelteRel.Common.Tools;
using BelteRel.DAL.Dao;
using BelteRel.ISR.MainModule.DataSet.Divisions;
using System;
using System.Data;
using System.Data.SqlClient;

namespace BelteRel.ISR.MainModule.DataSet.Divisions
{

   public class DSDivisionList : DSDataList
   {
  
      bool _isLoaded = false;

      protected internal override Type GetDataNodeType()
      {
         return typeof(DSDivision);

      }
    

      protected internal override bool FullTableRefresh()
      {
         return true;
      }


      /// <summary>
      /// A linear scan over the children that returns the first division with the given number, or
      /// null if none has it.
      /// </summary>
      public DSDivision FindByDivisionNo(int divisionNo)
      {
         foreach (var node in Childs())
         {
            var currDiv = (DSDivision)node;
            if (currDiv.DivisionNo == (divisionNo))
            {
               return currDiv;
            }
         }
         return null;
      }

      public override void DeleteChilds()
      {
         
      }

      protected internal override void RefreshData()
      {        
         // After the first successful load this flag skips every later refresh, so later changes
         // to std are not read in.
         if (_isLoaded) return;

         using (var con = Root().AllocateConnection())
         {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = con;
            myCommand.CommandText = "select Abteilungen from std";
            string abteilungen = string.Empty;
            using (var dr = new FFDataReaderAdapter(myCommand.ExecuteReader()))
            {
               try
               {
                  // Only the first row of std is read; a missing row or null column gives an
                  // empty list.
                  if (dr.Read())
                  {
                     abteilungen = dr.Get("Abteilungen", (string)null) ?? string.Empty;
                  }
               }
               finally
               {
                  dr.Close();
               }
            }

            // Splitting on each character of NewLine turns a CR LF pair into an empty entry
            // between the two characters; the empty check below skips such entries and any blank
            // lines.
            var lines = abteilungen.Split(Environment.NewLine.ToCharArray());

            foreach (var abt in lines)
            {
               if (abt != string.Empty)
               {
                  // Each line must be "name,number": for "Sales,3" the node gets DivisionNo 3 and
                  // DivisionName "Sales". A line without a comma or with a non-numeric second
                  // field throws, and the list is then not marked loaded.
                  var parameters = abt.Split(',');
                  var divisionNo = Convert.ToInt32(parameters[1]);
                  var divisionText = parameters[0];
                  var nodeDiv = FindByDivisionNo(divisionNo);
                  if (nodeDiv == null)
                  {
                     nodeDiv = new DSDivision();
                     nodeDiv.DivisionNo = divisionNo;
                     nodeDiv.DivisionName = divisionText;
                     AddChild(nodeDiv);
                  }
                  else
                  {
                     nodeDiv.DivisionName = divisionText;
                  }
               }
            }
         }
         


         _isLoaded = true;
      }
   }
}
