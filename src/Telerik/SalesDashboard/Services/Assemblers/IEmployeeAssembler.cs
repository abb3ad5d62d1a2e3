using Telerik.SalesDashboard.DAL;
using Telerik.SalesDashboard.Services.Dto;

namespace Telerik.SalesDashboard.Services.Assemblers
{
    public interface IEmployeeAssembler : IAssembler<EmployeeDto, Employee>
    {
    }
}
