using System;
using Telerik.OpenAccess;
using Telerik.OpenAccess.Metadata;
using Telerik.OpenAccess.Data.Common;
using System.Xml.Serialization;

namespace Telerik.SalesDashboard.DAL
{
	/// <summary>
	/// Plain entity for a customer, keyed by the text CustomerID that orders carry. Every property is virtual, as in
	/// Employee.
	/// </summary>
	public class Customer
	{
		private string _customerID;
		
		private string _companyName;
		
		private string _contactName;
		
		private string _contactTitle;
		
		private string _address;
		
		private string _city;
		
		private string _region;
		
		private string _postalCode;
		
		private string _country;
		
		private string _phone;
		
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
		/// Gets or sets the CompanyName value.
		/// </summary>
		public virtual string CompanyName
		{
			get
			{
				return this._companyName;
			}
			set
			{
				this._companyName = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ContactName value.
		/// </summary>
		public virtual string ContactName
		{
			get
			{
				return this._contactName;
			}
			set
			{
				this._contactName = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the ContactTitle value.
		/// </summary>
		public virtual string ContactTitle
		{
			get
			{
				return this._contactTitle;
			}
			set
			{
				this._contactTitle = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Address value.
		/// </summary>
		public virtual string Address
		{
			get
			{
				return this._address;
			}
			set
			{
				this._address = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the City value.
		/// </summary>
		public virtual string City
		{
			get
			{
				return this._city;
			}
			set
			{
				this._city = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Region value.
		/// </summary>
		public virtual string Region
		{
			get
			{
				return this._region;
			}
			set
			{
				this._region = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the PostalCode value.
		/// </summary>
		public virtual string PostalCode
		{
			get
			{
				return this._postalCode;
			}
			set
			{
				this._postalCode = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Country value.
		/// </summary>
		public virtual string Country
		{
			get
			{
				return this._country;
			}
			set
			{
				this._country = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the Phone value.
		/// </summary>
		public virtual string Phone
		{
			get
			{
				return this._phone;
			}
			set
			{
				this._phone = value;
			}
		}
	}
}
