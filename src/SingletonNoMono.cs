/// <summary>
/// Creates one T lazily with its parameterless constructor, under a lock so that concurrent first
/// calls create only one.
/// </summary>
public class SingletonNoMono<T> where T : new()
{
    private static T mInstance = default(T);
    private static object _lock = new object();

    public static T Instance
    {
        get
        {
            lock (_lock)
            {
                if (mInstance == null)
                {
                    mInstance = new T();
                }
            }
            return mInstance;
        }
    }
}
