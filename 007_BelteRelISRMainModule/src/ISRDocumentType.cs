/*
 * Serializable document kinds; Nothing is the first member and the default value.
 */
using System;

namespace BelteRel.ISR.MainModule
{
    [Serializable]
    public enum ISRDocumentType
    {
        Nothing,
        LangExpose,
        KurzExpose,
        Insertion1,
        Insertion2,
        Insertion3,
        Insertion4,
    }
}
