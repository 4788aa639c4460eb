/*
 * Declares clock-driven animatables and a typed event listener delegate.
 */
namespace DragonBones
{
    public interface IAnimatable
    {
        void AdvanceTime(float passedTime);

        WorldClock clock { get; set; }
    }

    public delegate void ListenerDelegate<T>(string type, T eventObject);
}
