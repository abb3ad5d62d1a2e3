/*
 * Extends the Order repository with date-ranged and per-employee order queries and sales totals.
 * All of them take plain int IDs and DateTime values, and they return Order entities, OrderInfo or
 * aggregated numbers. The four-argument GetOrdersByEmployee overloads are told apart only by an
 * int productID or a string categoryName.
 */
using System;
using System.Collections.Generic;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Repositories
{
    public interface IOrderRepository : IRepository<Order>
    {
        List<Order> GetOrders(DateTime startDate, DateTime endDate);
        List<Order> GetOrdersByEmployee(int employeeID);
        List<Order> GetOrdersByEmployee(int employeeID, DateTime startDate, DateTime endDate);
        List<Order> GetOrdersByEmployee(int employeeID, int productID, DateTime startDate, DateTime endDate);
        List<Order> GetOrdersByEmployee(int employeeID, string categoryName, DateTime startDate, DateTime endDate);
        List<OrderInfo> GetTop10OrderCountries(int employeeID);
        double GetEmployeeTotalOrdersPercent(int employeeID);
        /// <summary>
        /// Unlike every other employee query here, employeeID comes last, after the date range,
        /// while IOrderService takes the employee first.
        /// </summary>
        Dictionary<string,Dictionary<DateTime, double>> GetEmployeeTotalOrdersPercent(DateTime startDate, DateTime endDate, int employeeID);
        double GetEmployeeTotalOrders(int employeeID, DateTime startDate, DateTime endDate);
        double GetEmployeeQuarterTotalOrders(int employeeID, DateTime endDate);
        double GetEmployeeYearTotalOrders(int employeeID, DateTime endDate);
        Dictionary<string,double> GetEmployeesTotalOrders(DateTime startDate, DateTime endDate);
    }
}
