/*
 * Declares TakeCurrentItemDsn, a delegate type taking no arguments and returning nothing.
 */
namespace BelteRel.Solution.Classic.UserInterface.Forms.DataInput
{
    public delegate void TakeCurrentItemDsn();
}
