/*
 * Lazily creates one shared instance per T; the lock and the second null check keep concurrent
 * first calls from creating two.
 */
namespace HundredBeef
{
    public class Singleton<T> where T : new()
    {
        private static T Instance;

        private static readonly object syslock = new object();

        public static T GetInstance
        {
            get
            {
                if (Instance == null)
                {
                    lock (syslock)
                    {
                        if (Instance == null)
                        {
                            // For reference types default(T) is null, so a new T() is constructed.
                            Instance = default(T) != null ? default(T) : new T();
                        }
                    }
                }
                return Instance;
            }
        }
    }
}
