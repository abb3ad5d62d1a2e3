/*
 * Names the Customer and CustomerDto assembler contract that CustomerAssembler implements.
 */
using Telerik.SalesDashboard.DAL;
using Telerik.SalesDashboard.Services.Dto;

namespace Telerik.SalesDashboard.Services.Assemblers
{
    public interface ICustomerAssembler : IAssembler<CustomerDto, Customer>
    {
    }
}
