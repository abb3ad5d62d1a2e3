/*
 * Defines a serializable data-transfer shape for one employee record. It carries scalar fields
 * plus links to other employee objects and to orders. Each value sits in a private field behind a
 * virtual property marked for data-contract serialization, and the full constructor routes every
 * argument through those setters. No member validates, converts or derives anything, so the object
 * holds exactly what callers assign.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Telerik.SalesDashboard.Services.Dto
{
    /// <summary>
    /// IsReference = true makes the data-contract serializer write each instance once and refer
    /// back to it by id. A graph where one employee appears in another's Employee1 and in a third's
    /// Employees, or loops back to itself, therefore serializes without endless recursion. The
    /// KnownType entries let the serializer accept these types where they occur in the graph.
    /// </summary>
    [DataContract(IsReference = true)]
	[KnownType(typeof(EmployeeDto))]
	[KnownType(typeof(OrderDto))]
	[KnownType(typeof(EmployeeDto))]
    public class EmployeeDto : IDtoWithKey
    {
        string _key;
        int _employeeID;
        string _lastName;
        string _firstName;
        string _title;
        string _titleOfCourtesy;
        DateTime? _birthDate;
        DateTime? _hireDate;
        string _address;
        string _city;
        string _region;
        string _postalCode;
        string _country;
        string _homePhone;
        string _extension;
        byte[] _photo;
        string _notes;
        int? _reportsTo;
        string _photoPath;
        EmployeeDto _employee1;
        /// <summary>
        /// Both collections start as null rather than empty, and stay null unless a caller assigns
        /// them. Code reading Orders or Employees must handle null.
        /// </summary>
        IList<OrderDto> _orders;
        IList<EmployeeDto> _employees;
        

        /// <summary>
        /// Leaves every member at its default: null references, zero EmployeeID, null dates. This
        /// lets callers fill the object property by property.
        /// </summary>
        public EmployeeDto()
        {
			
        }
        /// <summary>
        /// Parameter names match the private field names and shadow them inside this body, so each
        /// right-hand side below reads the argument. Writing through this.Property sends the value
        /// through the setter; an assignment like _city = _city would only copy the parameter to
        /// itself.
        /// </summary>
        public EmployeeDto(int _employeeID, string _lastName, string _firstName, string _title, string _titleOfCourtesy, DateTime? _birthDate, DateTime? _hireDate, string _address, string _city, string _region, string _postalCode, string _country, string _homePhone, string _extension, byte[] _photo, string _notes, int? _reportsTo, string _photoPath, EmployeeDto _employee1, IList<OrderDto> _orders, IList<EmployeeDto> _employees)
        {
			this.EmployeeID = _employeeID;
			this.LastName = _lastName;
			this.FirstName = _firstName;
			this.Title = _title;
			this.TitleOfCourtesy = _titleOfCourtesy;
			this.BirthDate = _birthDate;
			this.HireDate = _hireDate;
			this.Address = _address;
			this.City = _city;
			this.Region = _region;
			this.PostalCode = _postalCode;
			this.Country = _country;
			this.HomePhone = _homePhone;
			this.Extension = _extension;
			// The array reference is stored as given, so later changes to the caller's array show
			// up in Photo.
			this.Photo = _photo;
			this.Notes = _notes;
			this.ReportsTo = _reportsTo;
			this.PhotoPath = _photoPath;
			// Employee1 and ReportsTo are assigned independently, and nothing here checks that
			// they agree.
			this.Employee1 = _employee1;
			this.Orders = _orders;
			this.Employees = _employees;
        }

        /// <summary>
        /// Serialized like the other members, but neither constructor fills it, so it stays null
        /// until set here.
        /// </summary>
        [DataMember]
        public virtual string DtoKey
        {
            get { return this._key; }
            set { this._key = value; }
        }
        [DataMember]
        public virtual int EmployeeID
        {
			get { return this._employeeID; }
			set { this._employeeID = value; }
        }
        [DataMember]
        public virtual string LastName
        {
			get { return this._lastName; }
			set { this._lastName = value; }
        }
        [DataMember]
        public virtual string FirstName
        {
			get { return this._firstName; }
			set { this._firstName = value; }
        }
        [DataMember]
        public virtual string Title
        {
			get { return this._title; }
			set { this._title = value; }
        }
        [DataMember]
        public virtual string TitleOfCourtesy
        {
			get { return this._titleOfCourtesy; }
			set { this._titleOfCourtesy = value; }
        }
        /// <summary>
        /// Null means no date was supplied, which keeps that case distinct from DateTime.MinValue.
        /// </summary>
        [DataMember]
        public virtual Nullable<System.DateTime> BirthDate
        {
			get { return this._birthDate; }
			set { this._birthDate = value; }
        }
        [DataMember]
        public virtual Nullable<System.DateTime> HireDate
        {
			get { return this._hireDate; }
			set { this._hireDate = value; }
        }
        [DataMember]
        public virtual string Address
        {
			get { return this._address; }
			set { this._address = value; }
        }
        [DataMember]
        public virtual string City
        {
			get { return this._city; }
			set { this._city = value; }
        }
        [DataMember]
        public virtual string Region
        {
			get { return this._region; }
			set { this._region = value; }
        }
        [DataMember]
        public virtual string PostalCode
        {
			get { return this._postalCode; }
			set { this._postalCode = value; }
        }
        [DataMember]
        public virtual string Country
        {
			get { return this._country; }
			set { this._country = value; }
        }
        [DataMember]
        public virtual string HomePhone
        {
			get { return this._homePhone; }
			set { this._homePhone = value; }
        }
        [DataMember]
        public virtual string Extension
        {
			get { return this._extension; }
			set { this._extension = value; }
        }
        [DataMember]
        public virtual byte[] Photo
        {
			get { return this._photo; }
			set { this._photo = value; }
        }
        [DataMember]
        public virtual string Notes
        {
			get { return this._notes; }
			set { this._notes = value; }
        }
        [DataMember]
        public virtual int? ReportsTo
        {
			get { return this._reportsTo; }
			set { this._reportsTo = value; }
        }
        [DataMember]
        public virtual string PhotoPath
        {
			get { return this._photoPath; }
			set { this._photoPath = value; }
        }
        [DataMember]
        public virtual EmployeeDto Employee1
        {
			get { return this._employee1; }
			set { this._employee1 = value; }
        }
        [DataMember]
        public virtual IList<OrderDto> Orders
        {
			get { return this._orders; }
			set { this._orders = value; }
        }
        /// <summary>
        /// The list is held by reference, so adding to the caller's list after assignment also
        /// changes what this object serializes.
        /// </summary>
        [DataMember]
        public virtual IList<EmployeeDto> Employees
        {
			get { return this._employees; }
			set { this._employees = value; }
        }
    }
}
