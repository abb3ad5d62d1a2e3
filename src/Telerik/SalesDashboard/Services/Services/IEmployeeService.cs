/*
 * Adds employee lookups to the generic DTO service in parallel with IEmployeeRepository, but
 * returns EmployeeDto. Its List<string> regions fits the repository's IEnumerable<string>
 * unchanged.
 */
using System.Collections.Generic;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Services
{
    public interface IEmployeeService : IService<EmployeeDto, Employee> 
    {
        EmployeeDto GetEmployeeByID(int employeeID);
        List<EmployeeDto> GetRepresentatives(List<string> regions);
        List<string> GetRegions();
    }
}
