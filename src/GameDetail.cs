/*
 * Declares a long money field and a write-only userMoney property.
 */
using EventHandleModel;
using Tools;
using UserInterface;



public class GameDetail
{
    long i64Money;

    public long userMoney

    {
        set
        {

        }
    }

 
}
