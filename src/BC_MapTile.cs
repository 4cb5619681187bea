/*
 * One recycled map tile. When the camera gets too far past a tile on one axis, moveCamera shifts
 * the tile's grid coordinate by the full tile count on that axis. It then loads that cell's data
 * from BattleMap, returns the old obstacles to the map's pool and takes new ones for the cell.
 * Obstacles receive Update calls through the tile.
 */
using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
    /// <summary>
    /// 地块，如果玩家走出范围就会被刷新，减少渲染量
    /// </summary>
    public class BC_MapTile
    {
        public MapTile tiledata;
        public GameObject go;
        /// <summary>
        /// setData uses icon, which this class never assigns itself.
        /// </summary>
        public SpriteRenderer icon { get; set; }
        public List<BC_Obstacle> obstacles = new List<BC_Obstacle>();
        public Vector3 pos = new Vector3(0f, 0f,2000f);//地块层级必须最低
        public void initGO(GameObject go)
        {
            this.go = go;
            FC.UIFormat(this, go);
        }

        public void Update(float deltaTime)
        {
            for(int i = 0; i < obstacles.Count; i++)
            {
                obstacles[i].Update(deltaTime);
            }
        }

        public void setData(MapTile data)
        {
            tiledata = data;
            pos.x = data.px;
            pos.y = data.py;
            go.transform.localPosition = pos;
            icon.sprite = Res.getSprite("ysscene", data.table.Icon);
        }
        public void moveCamera(BattleMap battlemap, Vector3 camerapos)
        {
            int tx = tiledata.x;
            int ty = tiledata.y;
            bool changeData = false;
            // Only one axis is handled per call because of the else-if chain. With borderx 500 and
            // halfnodesize 50, a tile at px 0 moves once camera x exceeds 550, becoming cell x +
            // wcount.
            if (tiledata.px + BattleMap.borderx + BattleMap.halfnodesize < camerapos.x)
            {
                changeData = true;
                tx += BattleMap.wcount;
            }
            else if (tiledata.px - BattleMap.borderx - BattleMap.halfnodesize > camerapos.x)
            {
                changeData = true;
                tx -= BattleMap.wcount;
            }
            else if (tiledata.py + BattleMap.bordery + BattleMap.halfnodesize < camerapos.y)
            {
                changeData = true;
                ty += BattleMap.hcount;
            }
            else if (tiledata.py - BattleMap.bordery - BattleMap.halfnodesize > camerapos.y)
            {
                changeData = true;
                ty -= BattleMap.hcount;
            }
            if (changeData)
            {
                // setData runs first because addObstacles reads the new tiledata; the old
                // obstacles are recycled before new ones are taken.
                setData(battlemap.getTileData(tx, ty));
                removeObstacles(battlemap);
                //障碍物回收
                addObstacles(battlemap);
            }
        }

        public void addObstacles(BattleMap battlemap)
        {
            for (int i = 0; i < tiledata.obstacle.Count; i++)
            {
                BC_Obstacle ao = battlemap.getObstacle(tiledata.obstacle[i].table);
                // Obstacle offsets in the cell data are relative to the tile's px and py.
                ao.setPosition(tiledata.px + tiledata.obstacle[i].x, tiledata.py + tiledata.obstacle[i].y);
                ao.mo = tiledata.obstacle[i];
                ao.mt = this;
                obstacles.Add(ao);
            }
        }
        public void removeObstacles(BattleMap battlemap)
        {
            for (int i = 0; i < obstacles.Count; i++)
            {
                battlemap.recycleObstacle(obstacles[i]);
            }
            obstacles.Clear();
        }
        public void destroyObstacles(BC_Obstacle obstacle)
        {
            for (int i = 0; i < obstacles.Count; i++)
            {
                if (obstacles[i] == obstacle)
                {
                    // Removing the record from tiledata keeps this obstacle from being re-added
                    // when the cell is loaded again.
                    tiledata.obstacle.Remove(obstacle.mo);
                    obstacles.Remove(obstacle);
                }
            }
        }

        /// <summary>
        /// Linear search by GameObject; returns null when the collider belongs to none of this
        /// tile's obstacles.
        /// </summary>
        public BC_Obstacle getObstacle(Collider2D collision)
        {
            for (int i = 0; i < obstacles.Count; i++)
            {
                if (obstacles[i].go == collision.gameObject)
                {
                    return obstacles[i];
                }
            }
            return null;
        }

        public void destroy()
        {
            Object.Destroy(go);
            for (int i = 0; i < obstacles.Count; i++)
            {
                // Obstacles are destroyed here, not returned to the map pool.
                obstacles[i].destroy();
            }
        }
    }
}
