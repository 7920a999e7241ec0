using System;
using System.Collections.Generic;

namespace BelteRel.DataObjects.CRM
{
    /// <summary>
    /// The salutations offered for addresses, one per line of the basic setting STD.Anrede.
    /// </summary>
    public class SalutationList : List<string>
    {
        public SalutationList(string salutations)
            : base((salutations ?? "").Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
        }
    }
}
