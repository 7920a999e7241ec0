/*
 * An empty subclass of List<GpcPostNode> that adds no members.
 */
using System.Collections.Generic;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls.GeoPostCode {
    class GpcPostList : List<GpcPostNode>{
        public GpcPostList()
            : base() {
        }
    }
}
