/*
 * Base for bullet movement scripts: it holds the bullet and a format hook.
 */
namespace hotfix
{
    //子弹飞行椒本
    public class BC_BulletMoveBase : BCom
    {
        public BC_Bullet bullet;

        public virtual void format()
        {

        }

        public override void destroy()
        {
            bullet = null;
        }
    }
}
