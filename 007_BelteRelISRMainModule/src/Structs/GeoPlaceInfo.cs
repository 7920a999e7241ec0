/*
 * Holds a caption and a value. ToString returns Caption, so a default instance yields null.
 */
using BelteRel.ISR.MainModule.Interfaces;
using System;

namespace BelteRel.ISR.MainModule.Structs
{
    public struct GeoPlaceInfo
    {
        public String Caption { get; set; }
        public String Value { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }
}
