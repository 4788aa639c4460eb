/*
 * Declares the two callbacks a pooled object receives on spawn and despawn.
 */
namespace Lean.Pool
{
    public interface IPoolable
    {
        void OnSpawn();

        void OnDespawn();
    }
}
