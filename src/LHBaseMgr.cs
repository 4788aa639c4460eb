/// <summary>
/// While the stored instance is null, GetInstance creates a T with new() and then keeps returning
/// that same object.
/// </summary>
public class LHBaseMgr<T> where T:new()
{
    private static T instance = default;
    public static T GetInstance()
    {
        if(instance == null)
        {
            instance = new T();
        }
       
        return instance;
    }

}
