/*
 * Holds a post code and an Alort value. ToString returns PostCode, which is null for a default
 * instance.
 */
using BelteRel.ISR.MainModule.Interfaces;
using System;

namespace BelteRel.ISR.MainModule.Structs
{
    internal struct PostCodeInfo
    {
        public String PostCode { get; set; }
        public String Alort { get; set; }

        public override string ToString()
        {
            return PostCode;
        }
    }
}
