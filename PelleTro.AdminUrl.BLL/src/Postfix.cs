using System.Data;
using System.Collections;
using PelleTro.AdminUrl.Model;
using PelleTro.AdminUrl.DAL;
namespace PelleTro.AdminUrl.BLL
{
	/// <summary>
	/// Business layer for suffix entries; every method passes straight to one shared data-layer
	/// instance, so any rule on input lives in the data layer.
	/// </summary>
	public class Postfix
	{
		private readonly PelleTro.AdminUrl.DAL.Postfix dal=new PelleTro.AdminUrl.DAL.Postfix();
		public Postfix()
		{}

		#region  BasicMethod

	/// <summary>
	///ĐÂÔöÒ»Ìõ×îŽóID
	/// </summary>
	public int GetMaxId()
	{
	// Returns whatever the data layer reports as the highest ID.
	return dal.GetMaxId(); 
	}
	
		/// <summary>
		/// ŒÇÂŒÊÇ·ñŽæÔÚ
		/// </summary>
		public bool Exists(string name)
		{
		
			// Looks up by name, not by ID.
			return dal.Exists(name);
		}


		/// <summary>
		/// ÔöŒÓÒ»Ìõ×åÊýŸÝ
		/// </summary>
		public int Add(PelleTro.AdminUrl.Model.Postfix model)
		{
			
			return dal.Add(model);
		}
		/// <summary>
		/// žüÐÂÒ»Ìõ×åÊýŸÝ
		/// </summary>
		public void Update(PelleTro.AdminUrl.Model.Postfix model)
		{
			
			dal.Update(model);
		}

		/// <summary>
		/// ÅúÁ¿žüÐÂ
		/// </summary>
		public void Update(ArrayList strid)
		{
			// Bulk update takes an untyped ArrayList; its element type is set by the data layer.
			dal.Update(strid);
		}
		
		/// <summary>
		/// ÉŸ³þ¹Ø¹ØŒüÐÅÏ¢
		/// </summary>
		public void Delete(int ID)
		{
			
			dal.Delete(ID);
		}
		/// <summary>
		/// ÅúÁ¿ÉŸ³þ
		/// </summary>
		public void Delete(ArrayList strid)
		{
			dal.Delete(strid);
		}

		/// <summary>
		/// µÃµœÒ»žö¶ÔÏóÊµÌå
		/// </summary>
		public PelleTro.AdminUrl.Model.Postfix GetModel(int ID)
		{
			
			return dal.GetModel(ID);
		}

		/// <summary>
		/// »ñÈ¡ÂúГúÌõŒþµÄŒÇÂŒ
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}

		/// <summary>
		/// »ñµÃÊýŸÝÁÐ±íAll
		/// </summary>
		public DataSet GetAllList()
		{
			// An empty filter string is passed so that every entry is listed.
			return GetList("");
		}
		#endregion  BasicMethod
	}
}
