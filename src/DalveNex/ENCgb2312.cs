/*
 * Declares ENCgb2312 as a subclass of CP936 that adds no members.
 */
namespace DalveNex
{
    internal class ENCgb2312 : CP936
    {
        public ENCgb2312() { }
    }
}
