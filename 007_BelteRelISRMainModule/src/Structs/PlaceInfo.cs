/*
 * Holds a caption and an Alort value. ToString returns only Caption, which is null for a default
 * instance.
 */
using BelteRel.ISR.MainModule.Interfaces;
using System;

namespace BelteRel.ISR.MainModule.Structs
{
    internal struct PlaceInfo
    {
        public String Caption { get; set; }
        public String Alort { get; set; }

        public override string ToString()
        {
            return Caption;
        }
    }
}
