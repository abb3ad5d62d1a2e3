/*
 * Defines a serializable order-line record: order id, product id, price, quantity and discount,
 * plus references to the related order and product objects. Values pass untouched through virtual
 * properties, with nothing computed or checked.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
namespace Telerik.SalesDashboard.Services.Dto
{
	/// <summary>
	/// IsReference = true lets an order or product shared by several lines in one graph serialize
	/// once and be referenced afterwards.
	/// </summary>
	[KnownType(typeof(OrderDto))]
	[KnownType(typeof(ProductDto))]
    [DataContract(IsReference = true)]
    public class OrderDetailDto : IDtoWithKey
    {
        string _key;
        int _orderID;
        int _productID;
        decimal _unitPrice;
        /// <summary>
        /// short limits Quantity to -32768..32767. Casting a larger int such as 40000 in an
        /// unchecked context wraps it to -25536.
        /// </summary>
        short _quantity;
        float _discount;
        OrderDto _order;
        ProductDto _product;
        

        public OrderDetailDto()
        {
			
        }
        public OrderDetailDto(int _orderID, int _productID, decimal _unitPrice, short _quantity, float _discount, OrderDto _order, ProductDto _product)
        {
			this.OrderID = _orderID;
			this.ProductID = _productID;
			this.UnitPrice = _unitPrice;
			this.Quantity = _quantity;
			this.Discount = _discount;
			// OrderID and Order, like ProductID and Product, are stored separately and may
			// disagree.
			this.Order = _order;
			this.Product = _product;
        }

        [DataMember]
        public virtual string DtoKey
        {
            get { return this._key; }
            set { this._key = value; }
        }
        [DataMember]
        public virtual int OrderID
        {
			get { return this._orderID; }
			set { this._orderID = value; }
        }
        [DataMember]
        public virtual int ProductID
        {
			get { return this._productID; }
			set { this._productID = value; }
        }
        [DataMember]
        public virtual decimal UnitPrice
        {
			get { return this._unitPrice; }
			set { this._unitPrice = value; }
        }
        [DataMember]
        public virtual short Quantity
        {
			get { return this._quantity; }
			set { this._quantity = value; }
        }
        [DataMember]
        public virtual float Discount
        {
			get { return this._discount; }
			set { this._discount = value; }
        }
        [DataMember]
        public virtual OrderDto Order
        {
			get { return this._order; }
			set { this._order = value; }
        }
        [DataMember]
        public virtual ProductDto Product
        {
			get { return this._product; }
			set { this._product = value; }
        }
    }
}
