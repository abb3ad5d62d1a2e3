using System;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Data.Common;
using System.Xml.Serialization;

namespace Telerik.SalesDashboard.DAL
{
	/// <summary>
	/// Plain entity for a product category, keyed by CategoryID. Every property is virtual, as in
	/// Employee.
	/// </summary>
	public class Category
	{
		private int _categoryID;
		
		private string _categoryName;
		
		private string _description;
		
		/// <summary>
		/// Gets or sets the CategoryID value.
		/// </summary>
		public virtual int CategoryID
		{
			get
			{
				return this._categoryID;
			}
			set
			{
				this._categoryID = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the CategoryName value.
		/// </summary>
		public virtual string CategoryName
		{
			get
			{
				return this._categoryName;
			}
			set
			{
				this._categoryName = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Description value.
		/// </summary>
		public virtual string Description
		{
			get
			{
				return this._description;
			}
			set
			{
				this._description = value;
			}
		}
	}
}
