/*
 * Loads priority entries once from the first row of the STD table and keeps them as DSPriority
 * children. RefreshData reads the PRIORITAET text, splits it into lines of tab-separated caption
 * and default flag, and adds a node for each caption not yet present. The list then answers
 * lookups by caption or by default flag.
 */
using System;
using System.Data.SqlClient;

using BelteRel.Common.Nodes;
using BelteRel.DataObjects;
using BelteRel.DAL.Dao;
using BelteRel.Common.Data;

namespace BelteRel.ISR.MainModule.DataSet.Priorities
{
    public class DSPriorityList : DSDataList
    {
        #region Methods

        /// <summary>Returns the type of the data nodes that belong to the data segment.</summary>
        protected internal override Type GetDataNodeType()
        {
            return typeof(DSPriority);
        }


        /// <summary>
        /// Set at the end of a completed RefreshData; after that, later calls return at once and
        /// never reread the table.
        /// </summary>
        private bool _isLoaded = false;


        protected internal override bool FullTableRefresh()
        {
            return true;
        }

        /// <summary>
        /// Returns the first child whose caption equals the argument exactly, using string.Equals'
        /// case-sensitive ordinal comparison, or null.
        /// </summary>
        public DSPriority FindByPriorityCaption(string priorityCaption)
        {
            foreach (DSDataNode dataNode in this.Childs())
            {
                DSPriority actFoundPrio = (DSPriority)dataNode;
                if (actFoundPrio.PriorityCaption.Equals(priorityCaption))
                    return actFoundPrio;
            }
            return null;
        }

        /// <summary>
        /// Returns the first flagged child in child order, or null when none is flagged.
        /// </summary>
        public DSPriority GetDefaultPriority()
        {
            foreach (DSDataNode dataNode in this.Childs())
            {
                DSPriority actFoundPrio = (DSPriority)dataNode;
                if (actFoundPrio.IsDefault) 
                    return actFoundPrio;
            }
            return null;
        }

        /// <summary>
        /// The body is empty, so calling DeleteChilds leaves every child in place.
        /// </summary>
        public override void DeleteChilds()
        {
        }

        /// <summary>
        /// refreshes only the data that are linked to the node
        /// </summary>
        protected internal override void RefreshData()
        {
            if (_isLoaded)
                return;

            using (SqlConnection connection = Root().AllocateConnection())
            {
                SqlCommand cmdCheck = new SqlCommand("SELECT PRIORITAET FROM STD");
                cmdCheck.Connection = connection;
                string priorities = string.Empty; 

                using (FFDataReaderAdapter dr = new FFDataReaderAdapter(cmdCheck.ExecuteReader()))
                {
                    try
                    {                    
                        // Only the first row of STD is read; a missing row or null column gives an empty list.
                        if (dr.Read())
                        {
                            priorities = dr.Get<string>("PRIORITAET") ?? string.Empty;
                        }
                    }
                    finally
                    {
                        dr.Close();
                    }
                }

                // Splits on each character of Environment.NewLine, so where NewLine is \r\n,
                // "A\t1\r\nB\t0" yields "A\t1", "" and "B\t0"; the empty piece is skipped.
                string[] prioRows = priorities.Split(Environment.NewLine.ToCharArray());
                foreach (string prioLine in prioRows)
                {
                    if (string.IsNullOrEmpty(prioLine)) continue;
                    string[] prioSplitted = prioLine.Split('\t');  // "\t" = Tab

                    // Only the exact text "1" marks a default, so "A\t1" gives caption "A" with
                    // IsDefault true.
                    bool prioIsPreset = prioSplitted[1].Equals("1");  // zweites Feld: vorbelegt oder nicht
                    string caption = prioSplitted[0];  // caption der priorität

                    //if priority not existing, insert 
                    if (!string.IsNullOrEmpty(caption))
                    {
                        // A caption already in the list is not added again, and its IsDefault flag
                        // is not updated from the table.
                        DSPriority priorityFound = this.FindByPriorityCaption(caption);
                        if (priorityFound == null)                        
                        {
                            priorityFound = new DSPriority() 
                            {
                                IsDefault = prioIsPreset,
                                PriorityCaption = caption,
                            };


                            this.AddChild(priorityFound);
                        }
                        else
                        {
                            priorityFound.PriorityCaption = caption;
                        }
                    }                    
                }
            }


            _isLoaded = true;
        }

        #endregion
    }
}
