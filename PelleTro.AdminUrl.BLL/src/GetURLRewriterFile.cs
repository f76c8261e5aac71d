/*
 * Returns the string that URLRewriter.SearchDir.GetPostfix builds from the URLXmlDoc application
 * setting.
 */
namespace PelleTro.AdminUrl.BLL
{
	/// <summary>
	/// »ñÈ¡ÒÑŸÓ¹ýÉèÖÃµÄÆÁ±Î±à³ÌµÄÄÚÈÝ£¬
	/// </summary>
	public class GetURLRewriterFile
	{
		public GetURLRewriterFile()
		{}

		/// <summary>
		/// Õâžöº¯Êý£¬»ñÈ¡ÒÑŸÓÌáÖÆ¹ýµÄÆÁ±ÎÄÚÈÝ¡£ŸßÌåÄÚÈÝÉèÖÃ×÷ÓÃÔÚÏÂÃæµÄº¯ÊýÖÐ£¬žöÈË½¨Òé¡£ÔÚ±ðµÄÈË¿´À´ÓÖ²»Ò»ÑùÁË£¬ÄúÈÏÎªÄØŒǬ£¬À­Íýµ¶ä
		/// </summary>
		public string GetPostfix()
		{
			// The setting's value is passed on unchecked, so a missing URLXmlDoc key reaches
			// GetPostfix as null.
			return URLRewriter.SearchDir.GetPostfix(System.Configuration.ConfigurationSettings.AppSettings["URLXmlDoc"]);
		}
			
	}
}
