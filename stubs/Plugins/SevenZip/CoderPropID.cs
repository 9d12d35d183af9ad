// Stand-in for the LZMA SDK (SevenZip): the ids of the coder properties that ISetCoderProperties
// takes. The project sets none.
namespace SevenZip
{
    public enum CoderPropID
    {
        DictionarySize = 0x400
    }
}
