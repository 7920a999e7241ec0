/*
 * A plain list of Contract objects that adds no members of its own.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using BelteRel.Solution.Classic.DataImport.PrileLix.ModelData;

namespace BelteRel.Solution.Classic.DataImport.PrileLix.Model
{
    public class Contracts : List<Contract>
    {
    }
}
