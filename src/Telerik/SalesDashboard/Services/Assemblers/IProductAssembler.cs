using Telerik.SalesDashboard.DAL;
using Telerik.SalesDashboard.Services.Dto;

namespace Telerik.SalesDashboard.Services.Assemblers
{
    public interface IProductAssembler : IAssembler<ProductDto, Product>
    {
    }
}
