/*
 * Pools hit-effect GameObjects so that repeated hits reuse objects instead of loading new ones.
 * BattleHitEffect keeps one HitEffectPool per effect key, and each pool holds HitEffectNodes. Each
 * node shows its object for 0.5 seconds, then hides it and marks itself reusable. Update must be
 * called with the frame time for nodes to expire, and destroy releases every object and empties
 * the pools.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    public class BattleHitEffect
    {
        /// <summary>
        /// 用来存储的击中特效，子弹击中了物体后，会把击中特效存储进去。
        /// </summary>
        static List<HitEffectPool> pool = new List<HitEffectPool>();
        /// <summary>
        /// 特效对象池的处理，击中特效使用了对象池。
        /// </summary>
        /// <param name="deltaTime"></param>
        public static void Update(float deltaTime)
        {
            for(int i=0;i<pool.Count;i++)
            {
                pool[i].Update(deltaTime);
            }
        }

        /// <summary>
        /// 特效对象池的处理，击中特效使用了对象池。
        /// </summary>
        public static void destroy()
        {
            for (int i = 0; i < pool.Count; i++)
            {
                pool[i].destroy();
            }
            // Clearing after destroying means later AddHitEffect calls start with fresh pools.
            pool.Clear();
        }

        /// <summary>
        /// Finds or creates the pool for key, then shows one effect at x, y. Pools are only removed
        /// by destroy.
        /// </summary>
        public static void AddHitEffect(string key,float x,float y)
        {
            HitEffectPool mhitEffectPool = null;
            for (int i = 0; i < pool.Count; i++)
            {
                if (pool[i].key == key)
                {
                    mhitEffectPool = pool[i];
                    break;
                }
            }
            if (mhitEffectPool == null)
            {
                mhitEffectPool = new HitEffectPool();
                mhitEffectPool.key = key;
                pool.Add(mhitEffectPool);
            }
            //根据特效池的key去存储了击中特效。
            mhitEffectPool.addHit(x, y);
        }
    }

    class HitEffectPool
    {
        /// <summary>
        /// 存储特效池的主键 如:子弹击中了 石头 ，子弹击中了草，就会存储两个特效池的主键
        /// </summary>
        public string key;
        /// <summary>
        /// Nodes are only added here, never removed individually, so the list grows to the largest
        /// number of effects of this key that were playing at the same time.
        /// </summary>
        List<HitEffectNode> pool = new List<HitEffectNode>();

        public void Update(float deltaTime)
        {
            for (int i = 0; i < pool.Count; i++)
            {
                pool[i].Update(deltaTime);
            }
        }

        public void destroy()
        {
            for (int i = 0; i < pool.Count; i++)
            {
                pool[i].destroy();
            }
            pool.Clear();
        }
        /// <summary>
        /// 根据key去存储这个key对应的特效。
        /// </summary>
        public void addHit(float x, float y)
        {
            HitEffectNode node = null;
            //增加一个特效node(判断特效池中是否存在可使用的特效)
            for (int i = 0; i < pool.Count; i++)
            {
                // The first expired node is reused. If every node is still playing, a new one is
                // created below.
                if (pool[i].canuse)
                {
                    node = pool[i];
                    break;
                }
            }
            //若没有可使用的特效，则创建一个全新的特效。
            if (node == null)
            {
                node = new HitEffectNode();
                node.create(key, x, y);
                pool.Add(node);
            }
            else
            {
                //否则，将存储在池子里的特效进行使用。
                node.play(x, y);
            }
        }

    }

    class HitEffectNode
    {
        public GameObject go;
        /// <summary>
        /// Seconds left before the node hides itself; create and play both reset it to 0.5.
        /// </summary>
        public float time = 0.5f;
        /// <summary>
        /// Becomes true once time runs out, which lets addHit reuse this node.
        /// </summary>
        public bool canuse = false;

        public void Update(float deltaTime)
        {
            // A node without an object does nothing.
            if (go == null) return;
            time -= deltaTime;
            // After expiry, time keeps falling and SetActive(false) repeats every frame until play
            // resets the node.
            if (time <= 0)
            {
                //击中特效是有时间限制的，击中后的特效在有限的时间后，被隐藏或删除。
                canuse = true;
                go.SetActive(false);
            }
        }

        public void destroy()
        {
            if (go) Object.Destroy(go);
        }

        public void create(string key, float x, float y)
        {
            // Loads the object named key from the ysbullet group. If loading fails, the node is
            // left without an object and the method stops.
            go = Res.getGameObject("ysbullet", key);
            if (go == null) return;
            canuse = false;
            time = 0.5f;
            go.transform.SetParent(FScene.root.transform);
            // Uses a fixed z of -900, the same value play uses.
            go.transform.position = new Vector3(x, y, -900f);
            go.transform.localScale = Vector3.one;
        }

        public void play(float x, float y)
        {
            if (go == null) return;
            canuse = false;
            time = 0.5f;
            go.SetActive(true);
            go.transform.position = new Vector3(x, y, -900f);
            // Restarts the Animator on the first child so that a reused effect plays from the
            // beginning; this expects the object to have at least one child.
            Animator ani = go.transform.GetChild(0).GetComponent<Animator>();
            if(ani!=null)
            {
                ani.Play(0);
            }
        }
    }
}
