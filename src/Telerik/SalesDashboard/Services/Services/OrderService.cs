using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.SalesDashboard.Services.Assemblers;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.Services.Repositories;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Services
{
    /// <summary>
    /// Passes the IDs of the EmployeeDto and ProductDto arguments on to the order repository.
    /// </summary>
    public class OrderService : Service<OrderDto, Order>, IOrderService
    {
        private readonly IOrderRepository repository;

        public OrderService(IOrderAssembler assembler, IOrderRepository repository) : base(assembler, repository)
        {
            this.repository = repository;
        }

        public List<OrderDto> GetOrders(DateTime startDate, DateTime endDate)
        {
            return this.Assembler.Assemble(this.repository.GetOrders(startDate, endDate)).ToList();
        }

        public List<OrderDto> GetOrdersByEmployee(EmployeeDto emp)
        {
            return this.Assembler.Assemble(this.repository.GetOrdersByEmployee(emp.EmployeeID)).ToList();
        }

        public List<OrderDto> GetOrdersByEmployee(EmployeeDto emp, DateTime startDate, DateTime endDate)
        {
            return this.Assembler.Assemble(this.repository.GetOrdersByEmployee(emp.EmployeeID, startDate, endDate)).ToList();
        }

        public List<OrderDto> GetOrdersByEmployee(EmployeeDto emp, ProductDto product, DateTime startDate, DateTime endDate)
        {
            return this.Assembler.Assemble(this.repository.GetOrdersByEmployee(emp.EmployeeID, product.ProductID, startDate, endDate)).ToList();
        }

        public List<OrderDto> GetOrdersByEmployee(EmployeeDto emp, string categoryName, DateTime startDate, DateTime endDate)
        {
            return this.Assembler.Assemble(this.repository.GetOrdersByEmployee(emp.EmployeeID, categoryName, startDate, endDate)).ToList();
        }

        public List<OrderInfo> GetTop10OrderCountries(int employeeID)
        {
            return this.repository.GetTop10OrderCountries(employeeID);
        }

        public double GetEmployeeTotalOrdersPercent(EmployeeDto emp)
        {
            return this.repository.GetEmployeeTotalOrdersPercent(emp.EmployeeID);
        }

        public Dictionary<string, Dictionary<DateTime, double>> GetEmployeeTotalOrdersPercent(EmployeeDto emp, DateTime startDate, DateTime endDate)
        {
            return this.repository.GetEmployeeTotalOrdersPercent(startDate, endDate, emp.EmployeeID);
        }

        public double GetEmployeeTotalOrders(EmployeeDto emp, DateTime startDate, DateTime endDate)
        {
            return this.repository.GetEmployeeTotalOrders(emp.EmployeeID, startDate, endDate);
        }

        public double GetEmployeeQuarterTotalOrders(EmployeeDto emp, DateTime endDate)
        {
            return this.repository.GetEmployeeQuarterTotalOrders(emp.EmployeeID, endDate);
        }

        public double GetEmployeeYearTotalOrders(EmployeeDto emp, DateTime endDate)
        {
            return this.repository.GetEmployeeYearTotalOrders(emp.EmployeeID, endDate);
        }

        public Dictionary<string, double> GetEmployeesTotalOrders(DateTime startDate, DateTime endDate)
        {
            return this.repository.GetEmployeesTotalOrders(startDate, endDate);
        }
    }
}
