/*
 * Declares order-specific operations on top of the generic DTO service. They mirror
 * IOrderRepository but take EmployeeDto and ProductDto where the repository takes int IDs, and
 * they return OrderDto lists instead of Order entities. GetTop10OrderCountries is the exception
 * and keeps an int employeeID.
 */
using System;
using System.Collections.Generic;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Services
{
    public interface IOrderService : IService<OrderDto, Order> 
    {
        List<OrderDto> GetOrders(DateTime startDate, DateTime endDate);
        List<OrderDto> GetOrdersByEmployee(EmployeeDto emp);
        List<OrderDto> GetOrdersByEmployee(EmployeeDto emp, DateTime startDate, DateTime endDate);
        List<OrderDto> GetOrdersByEmployee(EmployeeDto emp, ProductDto product, DateTime startDate, DateTime endDate);
        List<OrderDto> GetOrdersByEmployee(EmployeeDto emp, string categoryName, DateTime startDate, DateTime endDate);
        List<OrderInfo> GetTop10OrderCountries(int employeeID);
        double GetEmployeeTotalOrdersPercent(EmployeeDto emp);
        /// <summary>
        /// Has the same return shape as the repository method of the same name, but the employee is
        /// the first argument here and the last argument there.
        /// </summary>
        Dictionary<string,Dictionary<DateTime, double>> GetEmployeeTotalOrdersPercent(EmployeeDto emp, DateTime startDate, DateTime endDate);
        double GetEmployeeTotalOrders(EmployeeDto emp, DateTime startDate, DateTime endDate);
        double GetEmployeeQuarterTotalOrders(EmployeeDto emp, DateTime endDate);
        double GetEmployeeYearTotalOrders(EmployeeDto emp, DateTime endDate);
        Dictionary<string,double> GetEmployeesTotalOrders(DateTime startDate, DateTime endDate);
    }
}
