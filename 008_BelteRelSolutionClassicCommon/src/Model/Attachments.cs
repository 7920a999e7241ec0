/*
 * List of Attachment objects with no members of its own.
 */
using System.Collections.Generic;

namespace BelteRel.Solution.Classic.Common.Model
{
    public class Attachments : List<Attachment> { }
}
