/*
 * The states of a walker, walking or waiting, with explicit values 10 and 11.
 */
namespace BriroTia
{
    public enum WalkerState
    {
        Walk = 10,
        Wait = 11
    }
}
