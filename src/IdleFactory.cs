namespace AssemblyCSharp
{
	public class IdleFactory
	{
		/// <summary>
		/// The idle of the character with that name.
		/// </summary>
		public static IdleInterface GetIdle (string characterName)
		{
			if (characterName == "jimbo") {
				return new JimboIdle ();
			}
			return null;
		}
	}
}
