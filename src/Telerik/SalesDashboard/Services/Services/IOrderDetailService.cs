using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Services
{
    public interface IOrderDetailService : IService<OrderDetailDto, OrderDetail>
    {
    }
}
