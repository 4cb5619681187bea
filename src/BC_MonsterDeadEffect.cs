/*
 * Shows a death effect for a boss: format, called from BC_Monster.dead, loads MEffect_103Dead
 * through Res.getGameObject, parents it under FScene.root and copies the monster's local position
 * and scale. destroy removes the effect and releases both references.
 */
using UnityEngine;

namespace hotfix
{
    /// <summary>
    /// 怪物死亡效果
    /// </summary>
    public class BC_MonsterDeadEffect : BCom
    {
        /// <summary>
        /// 怪物描叙
        /// </summary>
        public BC_Monster monster;

        private GameObject effect;

        /// <summary>
        /// 初始化
        /// </summary>
        public void format(BC_Monster m)
        {
            monster = m;

            //创建动画
            effect = Res.getGameObject("ysmonster","MEffect_103Dead");
            if (effect != null)
            {
                //特效提示
                effect.transform.SetParent(FScene.root.transform);
                effect.transform.localPosition = monster.go.transform.localPosition;
                effect.transform.localScale = monster.go.transform.localScale;
            }
        }

        /// <summary>
        /// 移除
        /// </summary>
        public override void destroy()
        {
            if (effect != null)
            {
                GameObject.Destroy(effect);
            }
            effect = null;
            monster = null;
        }
    }
}
