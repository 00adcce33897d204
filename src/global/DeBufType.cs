namespace Assets.scripts.@global
{
	/// <summary>
	/// Skill ids handed to DebufMediator.skillDeBuf by things that are not skills.
	/// </summary>
	public class DeBufType
	{
		/// <summary>
		/// A fire case of skillDeBuf that burns whoever it is given to.
		/// </summary>
		public const int HUO_TIME = 5;
	}
}
