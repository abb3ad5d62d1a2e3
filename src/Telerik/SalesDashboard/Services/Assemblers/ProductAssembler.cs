using System.Globalization;
using Telerik.SalesDashboard.DAL;
using Telerik.SalesDashboard.Services.Dto;

namespace Telerik.SalesDashboard.Services.Assemblers
{
    public class ProductAssembler : Assembler<ProductDto, Product>, IProductAssembler
    {
        /// <summary>
        /// Copies the scalar members; DtoKey is the key as text.
        /// </summary>
        public override ProductDto Assemble(Product entity)
        {
            ProductDto dto = new ProductDto();
            dto.DtoKey = string.Format(CultureInfo.InvariantCulture, "{0}", entity.ProductID);
            dto.ProductID = entity.ProductID;
            dto.ProductName = entity.ProductName;
            dto.SupplierID = entity.SupplierID;
            dto.CategoryID = entity.CategoryID;
            dto.QuantityPerUnit = entity.QuantityPerUnit;
            dto.UnitPrice = entity.UnitPrice;
            dto.UnitsInStock = entity.UnitsInStock;
            dto.UnitsOnOrder = entity.UnitsOnOrder;
            dto.ReorderLevel = entity.ReorderLevel;
            dto.Discontinued = entity.Discontinued;
            return dto;
        }

        public override Product Assemble(Product entity, ProductDto dto)
        {
            if (entity == null)
            {
                entity = new Product();
            }
            entity.ProductID = dto.ProductID;
            entity.ProductName = dto.ProductName;
            entity.SupplierID = dto.SupplierID;
            entity.CategoryID = dto.CategoryID;
            entity.QuantityPerUnit = dto.QuantityPerUnit;
            entity.UnitPrice = dto.UnitPrice;
            entity.UnitsInStock = dto.UnitsInStock;
            entity.UnitsOnOrder = dto.UnitsOnOrder;
            entity.ReorderLevel = dto.ReorderLevel;
            entity.Discontinued = dto.Discontinued;
            return entity;
        }
    }
}
