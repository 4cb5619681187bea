using System.Collections.Generic;
using UnityEngine;

/// <summary>Collects the colliders that touch a bullet's trigger, for BC_Bullet to read.</summary>
public class TriggerData : MonoBehaviour
{
	public List<Collider2D> collisionList = new List<Collider2D>();

	void OnTriggerEnter2D(Collider2D other)
	{
		collisionList.Add(other);
	}

	void OnTriggerExit2D(Collider2D other)
	{
		collisionList.Remove(other);
	}
}

/// <summary>A bullet prefab's settings: what it collides with and what it does at the camera's edge.</summary>
public class BulletConfig : MonoBehaviour
{
	public bool MCamera;
	public bool MWall;
	public bool MBorder;
	public bool MWater;
	public int MType;
	public string changeName;

	public void BulletDestroy()
	{
		Destroy(gameObject);
	}
}

/// <summary>A monster prefab's size and extra value.</summary>
public class MonsterConfig : MonoBehaviour
{
	public float Size;
	public float V1;
}
