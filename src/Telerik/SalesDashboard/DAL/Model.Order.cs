using System;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Data.Common;
using System.Xml.Serialization;

namespace Telerik.SalesDashboard.DAL
{
	/// <summary>
	/// Plain entity for an order, keyed by OrderID; its lines refer to it by OrderID. Every property is virtual, as in
	/// Employee.
	/// </summary>
	public class Order
	{
		private int _orderID;
		
		private string _customerID;
		
		private System.Nullable<int> _employeeID;
		
		private System.Nullable<System.DateTime> _orderDate;
		
		private System.Nullable<System.DateTime> _requiredDate;
		
		private System.Nullable<System.DateTime> _shippedDate;
		
		private System.Nullable<int> _shipVia;
		
		private System.Nullable<decimal> _freight;
		
		private string _shipName;
		
		private string _shipAddress;
		
		private string _shipCity;
		
		private string _shipRegion;
		
		private string _shipPostalCode;
		
		private string _shipCountry;
		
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
		/// Gets or sets the CustomerID value.
		/// </summary>
		public virtual string CustomerID
		{
			get
			{
				return this._customerID;
			}
			set
			{
				this._customerID = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the EmployeeID value.
		/// </summary>
		public virtual System.Nullable<int> EmployeeID
		{
			get
			{
				return this._employeeID;
			}
			set
			{
				this._employeeID = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the OrderDate value.
		/// </summary>
		public virtual System.Nullable<System.DateTime> OrderDate
		{
			get
			{
				return this._orderDate;
			}
			set
			{
				this._orderDate = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the RequiredDate value.
		/// </summary>
		public virtual System.Nullable<System.DateTime> RequiredDate
		{
			get
			{
				return this._requiredDate;
			}
			set
			{
				this._requiredDate = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ShippedDate value.
		/// </summary>
		public virtual System.Nullable<System.DateTime> ShippedDate
		{
			get
			{
				return this._shippedDate;
			}
			set
			{
				this._shippedDate = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ShipVia value.
		/// </summary>
		public virtual System.Nullable<int> ShipVia
		{
			get
			{
				return this._shipVia;
			}
			set
			{
				this._shipVia = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Freight value.
		/// </summary>
		public virtual System.Nullable<decimal> Freight
		{
			get
			{
				return this._freight;
			}
			set
			{
				this._freight = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ShipName value.
		/// </summary>
		public virtual string ShipName
		{
			get
			{
				return this._shipName;
			}
			set
			{
				this._shipName = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ShipAddress value.
		/// </summary>
		public virtual string ShipAddress
		{
			get
			{
				return this._shipAddress;
			}
			set
			{
				this._shipAddress = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ShipCity value.
		/// </summary>
		public virtual string ShipCity
		{
			get
			{
				return this._shipCity;
			}
			set
			{
				this._shipCity = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ShipRegion value.
		/// </summary>
		public virtual string ShipRegion
		{
			get
			{
				return this._shipRegion;
			}
			set
			{
				this._shipRegion = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ShipPostalCode value.
		/// </summary>
		public virtual string ShipPostalCode
		{
			get
			{
				return this._shipPostalCode;
			}
			set
			{
				this._shipPostalCode = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ShipCountry value.
		/// </summary>
		public virtual string ShipCountry
		{
			get
			{
				return this._shipCountry;
			}
			set
			{
				this._shipCountry = value;
			}
		}
	}
}
