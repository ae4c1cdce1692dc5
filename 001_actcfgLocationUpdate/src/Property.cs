/*
 * Defines an empty Property class with only a parameterless constructor.
 */
namespace act_cfg_LocationUpdate
{
	public class Property
	{
		public Property ()
		{
		}
	}
}
