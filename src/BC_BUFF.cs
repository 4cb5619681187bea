namespace hotfix
{
	/// <summary>
	/// A timed effect on a monster or the hero: setTable gives its row and time (ms), addEffect
	/// starts it; when the time is out the component removes itself and removeEffect undoes it.
	/// </summary>
	public class BC_BUFF : BCom
	{
		public Table_Buff table;
		/// <summary>Seconds left, counted in FixedUpdate: it runs out whatever a buff's Update does.</summary>
		public float time;

		public void setTable(Table_Buff table, float bufftime)
		{
			this.table = table;
			time = bufftime * 0.001f;
		}

		public virtual void addEffect() { }

		public virtual void removeEffect() { }

		public override void FixedUpdate(float deltaTime)
		{
			time -= deltaTime;
			if (time <= 0) bgo.removeCom(this);
		}

		public override void destroy()
		{
			removeEffect();
		}

		protected BC_Monster monster
		{
			get { return bgo == null ? null : bgo.getCom<BC_Monster>(); }
		}
	}

	/// <summary>101 slow: the monster's speed falls by V1 percent.</summary>
	public class BC_Buff101 : BC_BUFF
	{
		BC_Monster m;
		float cut;

		public override void addEffect()
		{
			m = monster;
			if (m == null) return;
			cut = m.property.Speed * table.V1 * 0.01f;
			m.property.Speed -= cut;
		}

		public override void removeEffect()
		{
			if (m != null) m.property.Speed += cut;
			m = null;
		}
	}

	/// <summary>102 burn: V1 damage every V2 ms.</summary>
	public class BC_Buff102 : BC_BUFF
	{
		float tick;

		public override void addEffect()
		{
			tick = table.V2 * 0.001f;
		}

		public override void Update(float deltaTime)
		{
			BC_Monster m = monster;
			tick -= deltaTime;
			if (m != null && m.invalid == 0 && tick <= 0)
			{
				tick = table.V2 * 0.001f;
				m.property.HP -= table.V1;
				HitData hd = new HitData { type = 2, hit = true, hp = table.V1 };
				BattleManager.instance.ctrlbattle.addHPText(m.go.transform.position.x - FScene.v3.x, m.go.transform.position.y - FScene.v3.y, hd, 0);
				if (m.property.HP <= 0) m.dead();
			}
		}
	}

	/// <summary>103 freeze: the monster neither moves nor hits.</summary>
	public class BC_Buff103 : BC_BUFF
	{
		BC_Monster m;

		public override void addEffect()
		{
			m = monster;
			if (m != null) m.daze = true;
		}

		public override void removeEffect()
		{
			if (m != null) m.daze = false;
			m = null;
		}
	}

	/// <summary>104 vulnerable: the monster takes V1 percent more damage of every element.</summary>
	public class BC_Buff104 : BC_BUFF
	{
		BC_Monster m;
		float f;

		public override void addEffect()
		{
			m = monster;
			if (m == null) return;
			f = 1f + table.V1 * 0.01f;
			scale(f);
		}

		public override void removeEffect()
		{
			if (m != null) scale(1f / f);
			m = null;
		}

		void scale(float k)
		{
			BattleMonsterProperty p = m.property;
			p.Element0 *= k;
			p.Element1 *= k;
			p.Element2 *= k;
			p.Element3 *= k;
			p.Element4 *= k;
			p.Element5 *= k;
		}
	}
}
