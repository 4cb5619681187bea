/*
 * Base component with a gid, an owning BGO and no-op Start, FixedUpdate, Update and destroy hooks
 * for subclasses to override.
 */
namespace hotfix
{
    public class BCom
    {
        public int gid;
        public BGO bgo { get; set; }

        public virtual void Start() { }
        public virtual void FixedUpdate(float deltaTime) { }
        public virtual void Update(float deltaTime) { }
        public virtual void destroy() { }
    }
}
