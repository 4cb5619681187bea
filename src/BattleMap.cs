using System.Collections.Generic;
using UnityEngine;

namespace hotfix
{
	/// <summary>
	/// The battle ground: an endless grid of tiles of nodesize units. wcount x hcount BC_MapTile
	/// objects around the camera are reused as it moves. Every coordinate uses Table_Map.DTile
	/// except those MapData names ("x,y,tileId|..."); a tile's obstacles come from
	/// Table_MapTile.Obstacles ("obstacleId,x,y,value|...", offsets from its centre).
	/// </summary>
	public class BattleMap
	{
		public const float nodesize = 200f;
		public static float halfnodesize = nodesize / 2;
		public static int wcount = 5;
		public static int hcount = 3;
		/// <summary>How far a tile centre may lie from the camera before it moves to the other side.</summary>
		public static float borderx = (wcount - 1) * halfnodesize;
		public static float bordery = (hcount - 1) * halfnodesize;

		Table_Map table;
		Dictionary<string, int> special = new Dictionary<string, int>();
		Dictionary<string, MapTile> tiles = new Dictionary<string, MapTile>();
		List<BC_MapTile> nodes = new List<BC_MapTile>();
		List<BC_Obstacle> pool = new List<BC_Obstacle>();
		BC_MapMask mask = new BC_MapMask();

		public void init(Table_Map table)
		{
			this.table = table;
			if (!string.IsNullOrEmpty(table.MapData))
				foreach (string s in table.MapData.Split('|'))
				{
					string[] a = s.Split(',');
					special[a[0] + "_" + a[1]] = int.Parse(a[2]);
				}
			for (int i = 0; i < wcount; i++)
				for (int j = 0; j < hcount; j++)
				{
					GameObject go = Res.getGameObject("ysscene", "maptile");
					go.transform.SetParent(FScene.root.transform);
					BC_MapTile node = new BC_MapTile();
					node.initGO(go);
					node.setData(getTileData(i - wcount / 2, j - hcount / 2));
					node.addObstacles(this);
					nodes.Add(node);
				}
			mask.initGO(FScene.w, FScene.h);
		}

		/// <summary>The data of tile (x, y), made once and kept, so a broken obstacle stays broken.</summary>
		public MapTile getTileData(int x, int y)
		{
			string key = x + "_" + y;
			MapTile t;
			if (tiles.TryGetValue(key, out t)) return t;
			t = new MapTile { x = x, y = y, px = x * nodesize, py = y * nodesize };
			int id;
			if (!special.TryGetValue(key, out id)) id = table.DTile;
			t.table = TableData.getTableData(TableNames.Table_MapTile, id) as Table_MapTile;
			if (!string.IsNullOrEmpty(t.table.Obstacles))
				foreach (string s in t.table.Obstacles.Split('|'))
				{
					string[] a = s.Split(',');
					MapObstacle o = new MapObstacle { x = float.Parse(a[1]), y = float.Parse(a[2]), value = int.Parse(a[3]) };
					o.table = TableData.getTableData(TableNames.Table_Obstacle, int.Parse(a[0])) as Table_Obstacle;
					t.obstacle.Add(o);
				}
			return tiles[key] = t;
		}

		/// <summary>An obstacle object of that row, from the pool or new.</summary>
		public BC_Obstacle getObstacle(Table_Obstacle t)
		{
			BC_Obstacle o = pool.Find(p => p.table == t);
			if (o != null)
			{
				pool.Remove(o);
				o.go.SetActive(true);
				return o;
			}
			o = new BC_Obstacle();
			o.table = t;
			GameObject go = Res.getGameObject("ysscene", t.Icon);
			go.transform.SetParent(FScene.root.transform);
			o.initGO(go);
			return o;
		}

		public void recycleObstacle(BC_Obstacle o)
		{
			o.go.SetActive(false);
			pool.Add(o);
		}

		public void Update(float deltaTime, Vector3 camerapos)
		{
			foreach (BC_MapTile n in nodes)
			{
				n.moveCamera(this, camerapos);
				n.Update(deltaTime);
			}
			mask.moveCamera(camerapos);
		}

		/// <summary>The obstacle on screen that owns this collider, or null.</summary>
		public BC_Obstacle getObstacle(Collider2D c)
		{
			foreach (BC_MapTile n in nodes)
			{
				BC_Obstacle o = n.getObstacle(c);
				if (o != null) return o;
			}
			return null;
		}

		public void destroy()
		{
			foreach (BC_MapTile n in nodes) n.destroy();
			foreach (BC_Obstacle o in pool) o.destroy();
			nodes.Clear();
			pool.Clear();
			mask.destroy();
		}
	}

	/// <summary>One tile of the ground: grid x, y, centre px, py, its row and its obstacles left.</summary>
	public class MapTile
	{
		public int x;
		public int y;
		public float px;
		public float py;
		public Table_MapTile table;
		public List<MapObstacle> obstacle = new List<MapObstacle>();
	}

	/// <summary>An obstacle of a tile: its row, offset from the tile centre and drop (RewardConfig id).</summary>
	public class MapObstacle
	{
		public Table_Obstacle table;
		public float x;
		public float y;
		public int value;
	}
}
