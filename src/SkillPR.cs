namespace hotfix
{
	public class SkillPR
	{
		/// <summary>
		/// Together with id, picks what the pr value applies to.
		/// </summary>
		public int type;
		public int id;
		/// <summary>
		/// type=1时, codetype是boss的序号（0或者1）
		/// </summary>
		public int codetype;
		public int pr;
	}
}
