/*
 * Carries one order across a DataContract serialization boundary: its scalar fields, the linked
 * customer and employee, and its list of order details. Callers fill it either through the
 * parameterless constructor and setters, or in one call through the full constructor. DtoKey,
 * required by IDtoWithKey, is set only through its setter.
 */
using System;
using System.Runtime.Serialization;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Data.Common;
using Telerik.OpenAccess.Metadata;

namespace Telerik.SalesDashboard.Services.Dto
{
	using global::System;
    using System.Collections.Generic;
    using global::Telerik.SalesDashboard.DAL;
	using global::Telerik.SalesDashboard.Services.Dto;
    
	/// <summary>
	/// IsReference = true makes the serializer write each object once and refer back to it, so a
	/// customer or employee shared by several orders keeps one identity; the KnownType entries
	/// declare the related DTO types to the serializer.
	/// </summary>
	[DataContract(IsReference = true)]
	[KnownType(typeof(CustomerDto))]
	[KnownType(typeof(OrderDetailDto))]
	[KnownType(typeof(EmployeeDto))]
	public class OrderDto : IDtoWithKey
	{
		/// <summary>
		/// Leaves every property at its default, null or 0 for OrderID; DataContractSerializer does
		/// not run constructors when reading, so this serves code that fills the DTO by setters.
		/// </summary>
		public OrderDto()
		{
		}
		
		/// <summary>
		/// Copies each argument into its property unchecked; the OrderDetails list is kept by
		/// reference, so later changes to the caller's list show through.
		/// </summary>
		public OrderDto(int _orderID, string _customerID, System.Nullable<int> _employeeID, System.Nullable<System.DateTime> _orderDate, System.Nullable<System.DateTime> _requiredDate, System.Nullable<System.DateTime> _shippedDate, System.Nullable<int> _shipVia, System.Nullable<decimal> _freight, string _shipName, string _shipAddress, string _shipCity, string _shipRegion, string _shipPostalCode, string _shipCountry, global::Telerik.SalesDashboard.Services.Dto.CustomerDto _customer, global::Telerik.SalesDashboard.Services.Dto.EmployeeDto _employee, System.Collections.Generic.IList<global::Telerik.SalesDashboard.Services.Dto.OrderDetailDto> _orderDetails)
		{
			this.OrderID = _orderID;
			this.CustomerID = _customerID;
			this.EmployeeID = _employeeID;
			this.OrderDate = _orderDate;
			this.RequiredDate = _requiredDate;
			this.ShippedDate = _shippedDate;
			this.ShipVia = _shipVia;
			this.Freight = _freight;
			this.ShipName = _shipName;
			this.ShipAddress = _shipAddress;
			this.ShipCity = _shipCity;
			this.ShipRegion = _shipRegion;
			this.ShipPostalCode = _shipPostalCode;
			this.ShipCountry = _shipCountry;
			this.Customer = _customer;
			this.Employee = _employee;
			this.OrderDetails = _orderDetails;
		}

		/// <summary>
		/// Not a constructor argument, so it stays null until assigned, yet it is serialized like
		/// the data fields.
		/// </summary>
		[DataMember]
		public virtual string DtoKey
		{
			get;
			set;
		}
		[DataMember]
		public virtual int OrderID { get; set; }
		[DataMember]
		public virtual string CustomerID { get; set; }
		[DataMember]
		public virtual System.Nullable<int> EmployeeID { get; set; }
		[DataMember]
		public virtual System.Nullable<System.DateTime> OrderDate { get; set; }
		[DataMember]
		public virtual System.Nullable<System.DateTime> RequiredDate { get; set; }
		[DataMember]
		public virtual System.Nullable<System.DateTime> ShippedDate { get; set; }
		[DataMember]
		public virtual System.Nullable<int> ShipVia { get; set; }
		[DataMember]
		public virtual System.Nullable<decimal> Freight { get; set; }
		[DataMember]
		public virtual string ShipName { get; set; }
		[DataMember]
		public virtual string ShipAddress { get; set; }
		[DataMember]
		public virtual string ShipCity { get; set; }
		[DataMember]
		public virtual string ShipRegion { get; set; }
		[DataMember]
		public virtual string ShipPostalCode { get; set; }
		[DataMember]
		public virtual string ShipCountry { get; set; }
		[DataMember]
		public virtual global::Telerik.SalesDashboard.Services.Dto.CustomerDto Customer { get; set; }
		[DataMember]
		public virtual global::Telerik.SalesDashboard.Services.Dto.EmployeeDto Employee { get; set; }
		/// <summary>
		/// Null unless supplied, so readers must handle both a null and an empty list.
		/// </summary>
		[DataMember]
		public virtual System.Collections.Generic.IList<global::Telerik.SalesDashboard.Services.Dto.OrderDetailDto> OrderDetails { get; set; }
	}
}
