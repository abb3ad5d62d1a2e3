/*
 * Defines a serializable data-transfer shape for a product: identifiers, stock figures, a
 * discontinued flag, its category object and its order lines. As with the other DTOs, private
 * fields sit behind virtual properties marked for data-contract serialization, and the full
 * constructor sets each one through its setter. Nothing is derived or validated, so stock counts,
 * price and ids are only as consistent as the caller makes them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Telerik.SalesDashboard.Services.Dto
{
    /// <summary>
    /// IsReference = true matters here because an order line can point back to this product,
    /// forming a cycle that reference tracking serializes without recursion.
    /// </summary>
    [DataContract(IsReference = true)]
	[KnownType(typeof(CategoryDto))]
	[KnownType(typeof(OrderDetailDto))]
    public class ProductDto : IDtoWithKey
    {
        string _key;
        int _productID;
        string _productName;
        /// <summary>
        /// Null in these nullable ids means no supplier or category value was given, distinct from
        /// id 0.
        /// </summary>
        int? _supplierID;
        int? _categoryID;
        string _quantityPerUnit;
        decimal? _unitPrice;
        /// <summary>
        /// Nullable shorts keep an unknown count apart from zero and hold values from -32768 to
        /// 32767.
        /// </summary>
        short? _unitsInStock;
        short? _unitsOnOrder;
        short? _reorderLevel;
        /// <summary>
        /// Defaults to false when built through the parameterless constructor.
        /// </summary>
        bool _discontinued;
        CategoryDto _category;
        /// <summary>
        /// Null until assigned; it is not created empty.
        /// </summary>
        IList<OrderDetailDto> _orderDetails;
        

        public ProductDto()
        {
			
        }
        public ProductDto(int _productID, string _productName, int? _supplierID, int? _categoryID, string _quantityPerUnit, decimal? _unitPrice, short? _unitsInStock, short? _unitsOnOrder, short? _reorderLevel, bool _discontinued, CategoryDto _category, IList<OrderDetailDto> _orderDetails)
        {
			this.ProductID = _productID;
			this.ProductName = _productName;
			this.SupplierID = _supplierID;
			this.CategoryID = _categoryID;
			this.QuantityPerUnit = _quantityPerUnit;
			this.UnitPrice = _unitPrice;
			this.UnitsInStock = _unitsInStock;
			this.UnitsOnOrder = _unitsOnOrder;
			this.ReorderLevel = _reorderLevel;
			this.Discontinued = _discontinued;
			// CategoryID and Category are set separately and may refer to different categories.
			this.Category = _category;
			this.OrderDetails = _orderDetails;
        }

        [DataMember]
        public virtual string DtoKey
        {
            get { return this._key; }
            set { this._key = value; }
        }
        [DataMember]
        public virtual int ProductID
        {
			get { return this._productID; }
			set { this._productID = value; }
        }
        [DataMember]
        public virtual string ProductName
        {
			get { return this._productName; }
			set { this._productName = value; }
        }
        [DataMember]
        public virtual int? SupplierID
        {
			get { return this._supplierID; }
			set { this._supplierID = value; }
        }
        [DataMember]
        public virtual int? CategoryID
        {
			get { return this._categoryID; }
			set { this._categoryID = value; }
        }
        [DataMember]
        public virtual string QuantityPerUnit
        {
			get { return this._quantityPerUnit; }
			set { this._quantityPerUnit = value; }
        }
        [DataMember]
        public virtual decimal? UnitPrice
        {
			get { return this._unitPrice; }
			set { this._unitPrice = value; }
        }
        [DataMember]
        public virtual short? UnitsInStock
        {
			get { return this._unitsInStock; }
			set { this._unitsInStock = value; }
        }
        [DataMember]
        public virtual short? UnitsOnOrder
        {
			get { return this._unitsOnOrder; }
			set { this._unitsOnOrder = value; }
        }
        [DataMember]
        public virtual short? ReorderLevel
        {
			get { return this._reorderLevel; }
			set { this._reorderLevel = value; }
        }
        [DataMember]
        public virtual bool Discontinued
        {
			get { return this._discontinued; }
			set { this._discontinued = value; }
        }
        [DataMember]
        public virtual CategoryDto Category
        {
			get { return this._category; }
			set { this._category = value; }
        }
        [DataMember]
        public virtual IList<OrderDetailDto> OrderDetails
        {
			get { return this._orderDetails; }
			set { this._orderDetails = value; }
        }
    }
}
