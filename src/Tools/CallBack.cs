/*
 * Delegate types for callbacks taking zero, one or two arguments.
 */
namespace Tools
{
    public delegate void CallBack();

    public delegate void CallBackArg<T>(T arg);

    public delegate void CallBackArg<T1, T2>(T1 arg1, T2 arg2);
}
