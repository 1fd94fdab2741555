namespace AssemblyCSharp
{
	public class SuperPowerFactory
	{
		/// <summary>
		/// The super power with that name.
		/// </summary>
		public static SuperPowerAbs GetSuperPower (string powerName)
		{
			if (powerName == "KickNRun") {
				return new KickNRun ();
			}
			return null;
		}
	}
}
