/*
 * List of Address objects with no members of its own.
 */
using System.Collections.Generic;

namespace BelteRel.Solution.Classic.Common.Model
{
    public class Addresses : List<Address>
    {}
}
