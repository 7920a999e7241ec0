// Stand-in for the Microsoft Interop Forms Toolkit's InteropToolbox: 011 only creates one per AppDomain
// (Interop/My.cs) and calls none of its members.
namespace Microsoft.InteropFormTools
{
    public class InteropToolbox
    {
    }
}
