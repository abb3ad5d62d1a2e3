using System;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Data.Common;
using System.Xml.Serialization;

namespace Telerik.SalesDashboard.DAL
{
	/// <summary>
	/// Plain entity for a product, keyed by ProductID. Every property is virtual, as in
	/// Employee.
	/// </summary>
	public class Product
	{
		private int _productID;
		
		private string _productName;
		
		private System.Nullable<int> _supplierID;
		
		private System.Nullable<int> _categoryID;
		
		private string _quantityPerUnit;
		
		private System.Nullable<decimal> _unitPrice;
		
		private System.Nullable<short> _unitsInStock;
		
		private System.Nullable<short> _unitsOnOrder;
		
		private System.Nullable<short> _reorderLevel;
		
		private bool _discontinued;
		
		/// <summary>
		/// Set by the context from CategoryID when the entity is loaded.
		/// </summary>
		private Category _category;
		
		/// <summary>
		/// Gets or sets the ProductID value.
		/// </summary>
		public virtual int ProductID
		{
			get
			{
				return this._productID;
			}
			set
			{
				this._productID = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ProductName value.
		/// </summary>
		public virtual string ProductName
		{
			get
			{
				return this._productName;
			}
			set
			{
				this._productName = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the SupplierID value.
		/// </summary>
		public virtual System.Nullable<int> SupplierID
		{
			get
			{
				return this._supplierID;
			}
			set
			{
				this._supplierID = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the CategoryID value.
		/// </summary>
		public virtual System.Nullable<int> CategoryID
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
		/// Gets or sets the QuantityPerUnit value.
		/// </summary>
		public virtual string QuantityPerUnit
		{
			get
			{
				return this._quantityPerUnit;
			}
			set
			{
				this._quantityPerUnit = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the UnitPrice value.
		/// </summary>
		public virtual System.Nullable<decimal> UnitPrice
		{
			get
			{
				return this._unitPrice;
			}
			set
			{
				this._unitPrice = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the UnitsInStock value.
		/// </summary>
		public virtual System.Nullable<short> UnitsInStock
		{
			get
			{
				return this._unitsInStock;
			}
			set
			{
				this._unitsInStock = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the UnitsOnOrder value.
		/// </summary>
		public virtual System.Nullable<short> UnitsOnOrder
		{
			get
			{
				return this._unitsOnOrder;
			}
			set
			{
				this._unitsOnOrder = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ReorderLevel value.
		/// </summary>
		public virtual System.Nullable<short> ReorderLevel
		{
			get
			{
				return this._reorderLevel;
			}
			set
			{
				this._reorderLevel = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Discontinued value.
		/// </summary>
		public virtual bool Discontinued
		{
			get
			{
				return this._discontinued;
			}
			set
			{
				this._discontinued = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Category value.
		/// </summary>
		public virtual Category Category
		{
			get
			{
				return this._category;
			}
			set
			{
				this._category = value;
			}
		}
	}
}
