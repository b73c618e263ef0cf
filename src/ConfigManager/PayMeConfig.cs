/*
 * Holds a server and cash register id for ConfigStorage.PayMeConfig.
 */
namespace ConfigManager
{
	public class PayMeConfig
	{
		public string Server { get; set; }
		public string CashRegisterId { get; set; }
	}
}
