/*
 * Declares the WCF service contract for the sales dashboard. Six entity regions repeat one pattern
 * of twelve operations each: four list reads (plain, paged, sorted and filtered, or both), a
 * single read by key, plain and filtered counts, create, update, delete, and batch forms of update
 * and delete. The Salesmen region adds eighteen reporting and lookup operations whose signatures
 * follow IOrderService, IProductService and IEmployeeService, but under distinct names.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Telerik.SalesDashboard.Services.Dto;

namespace Telerik.SalesDashboard.Services
{
    /// <summary>
    /// ServiceContract marks the interface as a WCF contract, and only members with
    /// OperationContract are exposed. WCF needs each operation name in a contract to be unique, so
    /// the overloads of IOrderService and IProductService appear here under separate names such as
    /// GetOrdersByEmployeeByPeriod.
    /// </summary>
    [ServiceContract]
    public interface ISalesDashboardService
    {
        #region  Products 

        [OperationContract]
        IEnumerable<ProductDto> ReadProducts();

        /// <summary>
        /// startIndex and pageSize line up with IService.Find(int startRowIndex, int maximumRows).
        /// The four-argument IService.Find takes nullable ints, but here both are plain ints, so a
        /// caller must always supply them.
        /// </summary>
        [OperationContract]
        IEnumerable<ProductDto> ReadProductsPaged(int startIndex, int pageSize);

        /// <summary>
        /// Sort and filter arrive as plain strings, the same shape as IService.Find(string,
        /// string). This contract does not fix their syntax, so client and implementation must
        /// agree on it.
        /// </summary>
        [OperationContract]
        IEnumerable<ProductDto> ReadProductsFiltered(string sortExpression, string filterExpression);

        [OperationContract]
        IEnumerable<ProductDto> ReadProductsPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression);

        /// <summary>
        /// Takes a string key, the same type as the DtoKey that IDtoWithKey requires of every DTO
        /// used with IService. The signature matches IService.GetByKey.
        /// </summary>
        [OperationContract]
        ProductDto ReadProduct(string dtoKey);

        [OperationContract]
        int ProductsCount();

        /// <summary>
        /// Takes only the filter and no sort expression, mirroring IService.Count(string).
        /// </summary>
        [OperationContract]
        int ProductsCountFiltered(string filterExpression);

        /// <summary>
        /// Returns a string rather than void, matching IService.Add(TDto), while the update and
        /// delete operations return nothing.
        /// </summary>
        [OperationContract]
        string CreateProduct(ProductDto product);

        [OperationContract]
        void UpdateProduct(ProductDto product);

        /// <summary>
        /// IService has only single-item Update and Delete, so the batch operations here and in the
        /// other regions have no one-call counterpart in that interface.
        /// </summary>
        [OperationContract]
        void UpdateProducts(IEnumerable<ProductDto> products);

        /// <summary>
        /// Delete receives the whole DTO rather than a key, as IService.Delete(TDto) does.
        /// </summary>
        [OperationContract]
        void DeleteProduct(ProductDto product);

        [OperationContract]
        void DeleteProducts(IEnumerable<ProductDto> products);

        #endregion

        #region  Orders 

        [OperationContract]
        IEnumerable<OrderDto> ReadOrders();

        [OperationContract]
        IEnumerable<OrderDto> ReadOrdersPaged(int startIndex, int pageSize);

        [OperationContract]
        IEnumerable<OrderDto> ReadOrdersFiltered(string sortExpression, string filterExpression);

        [OperationContract]
        IEnumerable<OrderDto> ReadOrdersPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression);

        [OperationContract]
        OrderDto ReadOrder(string dtoKey);

        [OperationContract]
        int OrdersCount();

        [OperationContract]
        int OrdersCountFiltered(string filterExpression);

        [OperationContract]
        string CreateOrder(OrderDto order);

        [OperationContract]
        void UpdateOrder(OrderDto order);

        [OperationContract]
        void UpdateOrders(IEnumerable<OrderDto> orders);

        [OperationContract]
        void DeleteOrder(OrderDto order);

        [OperationContract]
        void DeleteOrders(IEnumerable<OrderDto> orders);

        #endregion

        #region  OrderDetails 

        [OperationContract]
        IEnumerable<OrderDetailDto> ReadOrderDetails();

        [OperationContract]
        IEnumerable<OrderDetailDto> ReadOrderDetailsPaged(int startIndex, int pageSize);

        [OperationContract]
        IEnumerable<OrderDetailDto> ReadOrderDetailsFiltered(string sortExpression, string filterExpression);

        [OperationContract]
        IEnumerable<OrderDetailDto> ReadOrderDetailsPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression);

        [OperationContract]
        OrderDetailDto ReadOrderDetail(string dtoKey);

        [OperationContract]
        int OrderDetailsCount();

        [OperationContract]
        int OrderDetailsCountFiltered(string filterExpression);

        [OperationContract]
        string CreateOrderDetail(OrderDetailDto orderdetail);

        [OperationContract]
        void UpdateOrderDetail(OrderDetailDto orderdetail);

        [OperationContract]
        void UpdateOrderDetails(IEnumerable<OrderDetailDto> orderdetails);

        [OperationContract]
        void DeleteOrderDetail(OrderDetailDto orderdetail);

        [OperationContract]
        void DeleteOrderDetails(IEnumerable<OrderDetailDto> orderdetails);

        #endregion

        #region  Employees 

        [OperationContract]
        IEnumerable<EmployeeDto> ReadEmployees();

        [OperationContract]
        IEnumerable<EmployeeDto> ReadEmployeesPaged(int startIndex, int pageSize);

        [OperationContract]
        IEnumerable<EmployeeDto> ReadEmployeesFiltered(string sortExpression, string filterExpression);

        [OperationContract]
        IEnumerable<EmployeeDto> ReadEmployeesPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression);

        [OperationContract]
        EmployeeDto ReadEmployee(string dtoKey);

        [OperationContract]
        int EmployeesCount();

        [OperationContract]
        int EmployeesCountFiltered(string filterExpression);

        [OperationContract]
        string CreateEmployee(EmployeeDto employee);

        [OperationContract]
        void UpdateEmployee(EmployeeDto employee);

        [OperationContract]
        void UpdateEmployees(IEnumerable<EmployeeDto> employees);

        [OperationContract]
        void DeleteEmployee(EmployeeDto employee);

        [OperationContract]
        void DeleteEmployees(IEnumerable<EmployeeDto> employees);

        #endregion

        #region  Customers 

        [OperationContract]
        IEnumerable<CustomerDto> ReadCustomers();

        [OperationContract]
        IEnumerable<CustomerDto> ReadCustomersPaged(int startIndex, int pageSize);

        [OperationContract]
        IEnumerable<CustomerDto> ReadCustomersFiltered(string sortExpression, string filterExpression);

        [OperationContract]
        IEnumerable<CustomerDto> ReadCustomersPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression);

        [OperationContract]
        CustomerDto ReadCustomer(string dtoKey);

        [OperationContract]
        int CustomersCount();

        [OperationContract]
        int CustomersCountFiltered(string filterExpression);

        [OperationContract]
        string CreateCustomer(CustomerDto customer);

        [OperationContract]
        void UpdateCustomer(CustomerDto customer);

        [OperationContract]
        void UpdateCustomers(IEnumerable<CustomerDto> customers);

        [OperationContract]
        void DeleteCustomer(CustomerDto customer);

        [OperationContract]
        void DeleteCustomers(IEnumerable<CustomerDto> customers);

        #endregion

        #region  Categories 

        [OperationContract]
        IEnumerable<CategoryDto> ReadCategories();

        [OperationContract]
        IEnumerable<CategoryDto> ReadCategoriesPaged(int startIndex, int pageSize);

        [OperationContract]
        IEnumerable<CategoryDto> ReadCategoriesFiltered(string sortExpression, string filterExpression);

        [OperationContract]
        IEnumerable<CategoryDto> ReadCategoriesPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression);

        [OperationContract]
        CategoryDto ReadCategory(string dtoKey);

        [OperationContract]
        int CategoriesCount();

        [OperationContract]
        int CategoriesCountFiltered(string filterExpression);

        [OperationContract]
        string CreateCategory(CategoryDto category);

        [OperationContract]
        void UpdateCategory(CategoryDto category);

        [OperationContract]
        void UpdateCategories(IEnumerable<CategoryDto> categories);

        [OperationContract]
        void DeleteCategory(CategoryDto category);

        [OperationContract]
        void DeleteCategories(IEnumerable<CategoryDto> categories);

        #endregion

        #region Salesmen

        /// <summary>
        /// Some Salesmen operations take plain int IDs and others take whole DTOs. GetProductByID
        /// and GetProductsByEmployeeAndCategory take ints, while the period and order queries take
        /// an EmployeeDto.
        /// </summary>
        [OperationContract]
        ProductDto GetProductByID(int productID);

        [OperationContract]
        List<ProductDto> GetProductsByEmployeeAndCategory(int employeeID, int categoryID);

        /// <summary>
        /// Has the same parameters as IProductService.GetProductsByEmployee(EmployeeDto, DateTime,
        /// DateTime), named here with a ByPeriod suffix.
        /// </summary>
        [OperationContract]
        List<ProductDto> GetProductsByEmployeeByPeriod(EmployeeDto emp, DateTime startDate, DateTime endDate);

        [OperationContract]
        List<OrderDto> GetOrders(DateTime startDate, DateTime endDate);

        [OperationContract]
        List<OrderDto> GetOrdersByEmployee(EmployeeDto emp);

        [OperationContract]
        List<OrderDto> GetOrdersByEmployeeByPeriod(EmployeeDto emp, DateTime startDate, DateTime endDate);

        /// <summary>
        /// This operation and GetOrdersByEmployeeByCategory share the four-argument shape of the
        /// IOrderService overloads. Those overloads differ only in the second argument, a
        /// ProductDto or a string category name.
        /// </summary>
        [OperationContract]
        List<OrderDto> GetOrdersByEmployeeByProduct(EmployeeDto emp, ProductDto product, DateTime startDate, DateTime endDate);

        [OperationContract]
        List<OrderDto> GetOrdersByEmployeeByCategory(EmployeeDto emp, string categoryName, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Takes an int employeeID, not an EmployeeDto, and returns OrderInfo rather than a Dto
        /// type, which are the same names IOrderService and IOrderRepository use.
        /// </summary>
        [OperationContract]
        List<OrderInfo> GetTop10OrderCountries(int employeeID);

        [OperationContract]
        double GetEmployeeTotalOrdersPercent(EmployeeDto emp);

        /// <summary>
        /// The nested dictionary, string then DateTime to double, has the same shape as
        /// IOrderService.GetEmployeeTotalOrdersPercent(emp, startDate, endDate). On the repository
        /// side the employee moves to the last argument.
        /// </summary>
        [OperationContract]
        Dictionary<string, Dictionary<DateTime, double>> GetEmployeeTotalOrdersPercentByPeriod(EmployeeDto emp, DateTime startDate, DateTime endDate);

        [OperationContract]
        double GetEmployeeTotalOrders(EmployeeDto emp, DateTime startDate, DateTime endDate);

        /// <summary>
        /// Quarter and year totals take only an end date, so the span before it is decided by the
        /// implementation.
        /// </summary>
        [OperationContract]
        double GetEmployeeQuarterTotalOrders(EmployeeDto emp, DateTime endDate);

        [OperationContract]
        double GetEmployeeYearTotalOrders(EmployeeDto emp, DateTime endDate);

        /// <summary>
        /// Returns one double per string key for all employees at once over the given date range.
        /// </summary>
        [OperationContract]
        Dictionary<string, double> GetEmployeesTotalOrders(DateTime startDate, DateTime endDate);

        [OperationContract]
        EmployeeDto GetEmployeeByID(int employeeID);

        /// <summary>
        /// Takes a List&lt;string&gt;, which IEmployeeService accepts as is and which fits
        /// IEmployeeRepository's IEnumerable&lt;string&gt; parameter without conversion.
        /// </summary>
        [OperationContract]
        List<EmployeeDto> GetRepresentatives(List<string> regions);

        /// <summary>
        /// The region strings returned here have the element type that GetRepresentatives expects.
        /// </summary>
        [OperationContract]
        List<string> GetRegions();

        #endregion
    }
}
