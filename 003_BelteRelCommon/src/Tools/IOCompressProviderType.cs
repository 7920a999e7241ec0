/*
 * Lists compression provider kinds; GZip, with value 0, is the only member.
 */
using System.IO.Compression;

namespace BelteRel.Common.Tools
{
    public enum IOCompressProviderType
    {
        GZip = 0
    }

}
