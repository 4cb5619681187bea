/*
 * Once downtime seconds (12 by default) run out, puts the item into forced absorption a single
 * time; item must be set before Update.
 */
namespace hotfix
{
    public class BC_ItemAutoGet : BCom
    {
        public BC_Item item;
        public float downtime = 12;
        bool isremove = false;
        public void formatCom()
        {
        }
        public override void Update(float deltaTime)
        {
            if (isremove) return;
            downtime -= deltaTime;
            if (downtime < 0)
            {
                isremove = true;
                item.Autoopenabsorb();
            }
        }
    }
}
