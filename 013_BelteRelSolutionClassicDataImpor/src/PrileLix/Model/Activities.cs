/*
 * A generic list of Activity objects with no added members.
 */
using System.Collections.Generic;
using System.Xml.Serialization;



namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class Activities : List<Activity>
    {        
    }
}
