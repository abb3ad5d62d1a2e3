using System;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Data.Common;
using System.Xml.Serialization;

namespace Telerik.SalesDashboard.DAL
{
	/// <summary>
	/// Plain entity for one line of an order, keyed by OrderID and ProductID together. Every property is virtual, as in
	/// Employee.
	/// </summary>
	public class OrderDetail
	{
		private int _orderID;
		
		private int _productID;
		
		private decimal _unitPrice;
		
		private short _quantity;
		
		private float _discount;
		
		/// <summary>
		/// Set by the context from ProductID when the entity is loaded.
		/// </summary>
		private Product _product;
		
		/// <summary>
		/// Gets or sets the OrderID value.
		/// </summary>
		public virtual int OrderID
		{
			get
			{
				return this._orderID;
			}
			set
			{
				this._orderID = value;
			}
		}
		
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
		/// Gets or sets the UnitPrice value.
		/// </summary>
		public virtual decimal UnitPrice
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
		/// Gets or sets the Quantity value.
		/// </summary>
		public virtual short Quantity
		{
			get
			{
				return this._quantity;
			}
			set
			{
				this._quantity = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Discount value.
		/// </summary>
		public virtual float Discount
		{
			get
			{
				return this._discount;
			}
			set
			{
				this._discount = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Product value.
		/// </summary>
		public virtual Product Product
		{
			get
			{
				return this._product;
			}
			set
			{
				this._product = value;
			}
		}
	}
}
