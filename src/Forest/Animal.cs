/*
 * Byte enum of animals: none is 0, the four plain kinds are 1 to 4, and their gold kinds follow as
 * 5 to 8 in the same order.
 */
namespace Forest
{
    /// <summary>
    /// 森林舞会动物
    /// </summary>
    public enum Animal : byte
    {
        none = 0,
        lion = 1,
        panda = 2,
        monkey = 3,
        rabbit = 4,
        GoldenLion = 5,
        GoldPanda = 6,
        GoldMonkey = 7,
        GoldRabbit = 8,
    }
}
