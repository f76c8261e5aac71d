/*
 * Holds one URL postfix record: its ID, name and IsUse flag.
 */
namespace PelleTro.AdminUrl.Model
{
	/// <summary>
	/// 实体类Postfix：一个URL后缀
	/// </summary>
	public class Postfix
	{
		public Postfix()
		{}

		public int ID { get; set; }

		public string PostfixName { get; set; }

		public int IsUse { get; set; }
	}
}
