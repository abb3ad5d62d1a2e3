using System.Globalization;
using Telerik.SalesDashboard.DAL;
using Telerik.SalesDashboard.Services.Dto;

namespace Telerik.SalesDashboard.Services.Assemblers
{
    public class OrderDetailAssembler : Assembler<OrderDetailDto, OrderDetail>, IOrderDetailAssembler
    {
        /// <summary>
        /// Copies the scalar members; DtoKey is the key as text (OrderID,ProductID).
        /// </summary>
        public override OrderDetailDto Assemble(OrderDetail entity)
        {
            OrderDetailDto dto = new OrderDetailDto();
            dto.DtoKey = string.Format(CultureInfo.InvariantCulture, "{0},{1}", entity.OrderID, entity.ProductID);
            dto.OrderID = entity.OrderID;
            dto.ProductID = entity.ProductID;
            dto.UnitPrice = entity.UnitPrice;
            dto.Quantity = entity.Quantity;
            dto.Discount = entity.Discount;
            return dto;
        }

        public override OrderDetail Assemble(OrderDetail entity, OrderDetailDto dto)
        {
            if (entity == null)
            {
                entity = new OrderDetail();
            }
            entity.OrderID = dto.OrderID;
            entity.ProductID = dto.ProductID;
            entity.UnitPrice = dto.UnitPrice;
            entity.Quantity = dto.Quantity;
            entity.Discount = dto.Discount;
            return entity;
        }
    }
}
