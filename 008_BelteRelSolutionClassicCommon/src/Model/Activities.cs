/*
 * List of Activity objects with no members of its own.
 */
using System.Collections.Generic;

namespace BelteRel.Solution.Classic.Common.Model
{
    public class Activities : List<Activity>
    {}
}
