using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Activation;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.OpenAccess;
using System.ServiceModel;
using Telerik.SalesDashboard.DAL;
using Telerik.SalesDashboard.Services.Services;
using Telerik.SalesDashboard.Services.Assemblers;
using Telerik.SalesDashboard.Services.Repositories;

namespace Telerik.SalesDashboard.Services
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    public class SalesDashboardService : ISalesDashboardService, IDisposable
    {
        private IEntitiesModelUnitOfWork unitOfWork;

        public IEntitiesModelUnitOfWork UnitOfWork 
        { 
            get
            {
                if (this.unitOfWork == null)
                {
                    this.unitOfWork = new EntitiesModel();
                }
                return this.unitOfWork;
            }
            set
            {
                this.unitOfWork = value;
            }
        }

        #region Services

            private IProductService productservice;

            /// <summary>
            /// Gets a new instace of the IProductService interface
            /// </summary>
            public virtual IProductService ProductService
            {
                get
                {
                    if (this.productservice == null)
                    {
                        IProductAssembler assembler = new ProductAssembler();
                        IProductRepository repository = new ProductRepository(this.UnitOfWork);
                        this.productservice = new ProductService(assembler, repository);
                    }
                    return this.productservice;
                }
            }

            /// <summary>
            /// Gets all Product entities
            /// </summary>
            /// <returns>A collection of ProductDto containing all Product entities</returns>
            public IEnumerable<ProductDto> ReadProducts()
            {
                return this.ProductService.GetAll();
            }

            /// <summary>
            /// Gets a range of Product entities from a specified startindex up untill the pagesize
            /// </summary>
            /// <param name="startIndex">The index to start from</param>
            /// <param name="pageSize">The page size</param>
            /// <returns>A collection of ProductDto containing a range of Product entities</returns>
            public IEnumerable<ProductDto> ReadProductsPaged(int startIndex, int pageSize)
            {
                return this.ProductService.Find(startIndex, pageSize);
            }

            /// <summary>
            /// Gets a sorted and filtered collection of Product entities
            /// </summary>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of ProductDto</returns>
            public IEnumerable<ProductDto> ReadProductsFiltered(string sortExpression, string filterExpression)
            {
                return this.ProductService.Find(sortExpression, filterExpression);
            }

            /// <summary>
            /// Gets a collection of Product entities which are paged, filtered and sorted
            /// </summary>
            /// <param name="startIndex">the index to start from</param>
            /// <param name="pageSize">the page size</param>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of ProductDto</returns>
            public IEnumerable<ProductDto> ReadProductsPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression)
            {
                return this.ProductService.Find(startIndex, pageSize, sortExpression, filterExpression);
            }


            /// <summary>
            /// Gets a specified instance of Product
            /// </summary>
            /// <param name="dtoKey">The unique identification of the Product</param>
            /// <returns>A ProductDto containing the requested instance, null if not found</returns>
            public ProductDto ReadProduct(string dtoKey)
            {
                return this.ProductService.GetByKey(dtoKey);
            }

            /// <summary>
            /// Gets the count of the number of Product entities
            /// </summary>
            /// <returns>A value presenting the number of Product entities</returns>
            public int ProductsCount()
            {
                return this.ProductService.Count();
            }

            /// <summary>
            /// Gets the count of the number of filtered Product entities
            /// </summary>
            /// <param name="filterExpression">The filtering expression</param>
            /// <returns>A value presenting the number of filtered Product entities</returns>
            public int ProductsCountFiltered(string filterExpression)
            {
                return this.ProductService.Count(filterExpression);
            }

            /// <summary>
            /// Adds a new instance of Product
            /// </summary>
            /// <param name="product">The ProductDto to be saved</param>
            /// <returns>The dto key of the newley added instance</returns>
            public string CreateProduct(ProductDto product)
            {
                string key = this.ProductService.Add(product);
                this.UnitOfWork.SaveChanges();
                return key;
            }

            /// <summary>
            /// Updates an existing instance of Product
            /// </summary>
            /// <param name="product">The ProductDto to be updated</param>
            public void UpdateProduct(ProductDto product)
            {
                this.ProductService.Update(product);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Updates a collection of existing instances of Product
            /// </summary>
            /// <param name="products">The ProductDto collection to be updated</param>
            public void UpdateProducts(IEnumerable<ProductDto> products)
            {
                if (products == null) { return; }

                foreach (ProductDto product in products)
                {
                    if (product == null) { continue; }
                    this.UpdateProduct(product);
                }
            }

            /// <summary>
            /// Deletes an existing instance of Product
            /// </summary>
            /// <param name="product">The ProductDto to be deleted</param>
            public void DeleteProduct(ProductDto product)
            {
                this.ProductService.Delete(product);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Deletes a collection of existing instances of Product
            /// </summary>
            /// <param name="product">The ProductDto collection to be deleted</param>
            public void DeleteProducts(IEnumerable<ProductDto> products)
            {
                if (products == null) { return; }

                foreach (ProductDto product in products)
                {
                    if (product == null) { continue; }
                    this.DeleteProduct(product);
                }
            }

  
            private IOrderService orderservice;

            /// <summary>
            /// Gets a new instace of the IOrderService interface
            /// </summary>
            public virtual IOrderService OrderService
            {
                get
                {
                    if (this.orderservice == null)
                    {
                        IOrderAssembler assembler = new OrderAssembler();
                        IOrderRepository repository = new OrderRepository(this.UnitOfWork);
                        this.orderservice = new OrderService(assembler, repository);
                    }
                    return this.orderservice;
                }
            }

            /// <summary>
            /// Gets all Order entities
            /// </summary>
            /// <returns>A collection of OrderDto containing all Order entities</returns>
            public IEnumerable<OrderDto> ReadOrders()
            {
                return this.OrderService.GetAll();
            }

            /// <summary>
            /// Gets a range of Order entities from a specified startindex up untill the pagesize
            /// </summary>
            /// <param name="startIndex">The index to start from</param>
            /// <param name="pageSize">The page size</param>
            /// <returns>A collection of OrderDto containing a range of Order entities</returns>
            public IEnumerable<OrderDto> ReadOrdersPaged(int startIndex, int pageSize)
            {
                return this.OrderService.Find(startIndex, pageSize);
            }

            /// <summary>
            /// Gets a sorted and filtered collection of Order entities
            /// </summary>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of OrderDto</returns>
            public IEnumerable<OrderDto> ReadOrdersFiltered(string sortExpression, string filterExpression)
            {
                return this.OrderService.Find(sortExpression, filterExpression);
            }

            /// <summary>
            /// Gets a collection of Order entities which are paged, filtered and sorted
            /// </summary>
            /// <param name="startIndex">the index to start from</param>
            /// <param name="pageSize">the page size</param>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of OrderDto</returns>
            public IEnumerable<OrderDto> ReadOrdersPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression)
            {
                return this.OrderService.Find(startIndex, pageSize, sortExpression, filterExpression);
            }


            /// <summary>
            /// Gets a specified instance of Order
            /// </summary>
            /// <param name="dtoKey">The unique identification of the Order</param>
            /// <returns>A OrderDto containing the requested instance, null if not found</returns>
            public OrderDto ReadOrder(string dtoKey)
            {
                return this.OrderService.GetByKey(dtoKey);
            }

            /// <summary>
            /// Gets the count of the number of Order entities
            /// </summary>
            /// <returns>A value presenting the number of Order entities</returns>
            public int OrdersCount()
            {
                return this.OrderService.Count();
            }

            /// <summary>
            /// Gets the count of the number of filtered Order entities
            /// </summary>
            /// <param name="filterExpression">The filtering expression</param>
            /// <returns>A value presenting the number of filtered Order entities</returns>
            public int OrdersCountFiltered(string filterExpression)
            {
                return this.OrderService.Count(filterExpression);
            }

            /// <summary>
            /// Adds a new instance of Order
            /// </summary>
            /// <param name="order">The OrderDto to be saved</param>
            /// <returns>The dto key of the newley added instance</returns>
            public string CreateOrder(OrderDto order)
            {
                string key = this.OrderService.Add(order);
                this.UnitOfWork.SaveChanges();
                return key;
            }

            /// <summary>
            /// Updates an existing instance of Order
            /// </summary>
            /// <param name="order">The OrderDto to be updated</param>
            public void UpdateOrder(OrderDto order)
            {
                this.OrderService.Update(order);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Updates a collection of existing instances of Order
            /// </summary>
            /// <param name="orders">The OrderDto collection to be updated</param>
            public void UpdateOrders(IEnumerable<OrderDto> orders)
            {
                if (orders == null) { return; }

                foreach (OrderDto order in orders)
                {
                    if (order == null) { continue; }
                    this.UpdateOrder(order);
                }
            }

            /// <summary>
            /// Deletes an existing instance of Order
            /// </summary>
            /// <param name="order">The OrderDto to be deleted</param>
            public void DeleteOrder(OrderDto order)
            {
                this.OrderService.Delete(order);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Deletes a collection of existing instances of Order
            /// </summary>
            /// <param name="order">The OrderDto collection to be deleted</param>
            public void DeleteOrders(IEnumerable<OrderDto> orders)
            {
                if (orders == null) { return; }

                foreach (OrderDto order in orders)
                {
                    if (order == null) { continue; }
                    this.DeleteOrder(order);
                }
            }

  
            private IOrderDetailService orderdetailservice;

            /// <summary>
            /// Gets a new instace of the IOrderDetailService interface
            /// </summary>
            public virtual IOrderDetailService OrderDetailService
            {
                get
                {
                    if (this.orderdetailservice == null)
                    {
                        IOrderDetailAssembler assembler = new OrderDetailAssembler();
                        IOrderDetailRepository repository = new OrderDetailRepository(this.UnitOfWork);
                        this.orderdetailservice = new OrderDetailService(assembler, repository);
                    }
                    return this.orderdetailservice;
                }
            }

            /// <summary>
            /// Gets all OrderDetail entities
            /// </summary>
            /// <returns>A collection of OrderDetailDto containing all OrderDetail entities</returns>
            public IEnumerable<OrderDetailDto> ReadOrderDetails()
            {
                return this.OrderDetailService.GetAll();
            }

            /// <summary>
            /// Gets a range of OrderDetail entities from a specified startindex up untill the pagesize
            /// </summary>
            /// <param name="startIndex">The index to start from</param>
            /// <param name="pageSize">The page size</param>
            /// <returns>A collection of OrderDetailDto containing a range of OrderDetail entities</returns>
            public IEnumerable<OrderDetailDto> ReadOrderDetailsPaged(int startIndex, int pageSize)
            {
                return this.OrderDetailService.Find(startIndex, pageSize);
            }

            /// <summary>
            /// Gets a sorted and filtered collection of OrderDetail entities
            /// </summary>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of OrderDetailDto</returns>
            public IEnumerable<OrderDetailDto> ReadOrderDetailsFiltered(string sortExpression, string filterExpression)
            {
                return this.OrderDetailService.Find(sortExpression, filterExpression);
            }

            /// <summary>
            /// Gets a collection of OrderDetail entities which are paged, filtered and sorted
            /// </summary>
            /// <param name="startIndex">the index to start from</param>
            /// <param name="pageSize">the page size</param>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of OrderDetailDto</returns>
            public IEnumerable<OrderDetailDto> ReadOrderDetailsPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression)
            {
                return this.OrderDetailService.Find(startIndex, pageSize, sortExpression, filterExpression);
            }


            /// <summary>
            /// Gets a specified instance of OrderDetail
            /// </summary>
            /// <param name="dtoKey">The unique identification of the OrderDetail</param>
            /// <returns>A OrderDetailDto containing the requested instance, null if not found</returns>
            public OrderDetailDto ReadOrderDetail(string dtoKey)
            {
                return this.OrderDetailService.GetByKey(dtoKey);
            }

            /// <summary>
            /// Gets the count of the number of OrderDetail entities
            /// </summary>
            /// <returns>A value presenting the number of OrderDetail entities</returns>
            public int OrderDetailsCount()
            {
                return this.OrderDetailService.Count();
            }

            /// <summary>
            /// Gets the count of the number of filtered OrderDetail entities
            /// </summary>
            /// <param name="filterExpression">The filtering expression</param>
            /// <returns>A value presenting the number of filtered OrderDetail entities</returns>
            public int OrderDetailsCountFiltered(string filterExpression)
            {
                return this.OrderDetailService.Count(filterExpression);
            }

            /// <summary>
            /// Adds a new instance of OrderDetail
            /// </summary>
            /// <param name="orderdetail">The OrderDetailDto to be saved</param>
            /// <returns>The dto key of the newley added instance</returns>
            public string CreateOrderDetail(OrderDetailDto orderdetail)
            {
                string key = this.OrderDetailService.Add(orderdetail);
                this.UnitOfWork.SaveChanges();
                return key;
            }

            /// <summary>
            /// Updates an existing instance of OrderDetail
            /// </summary>
            /// <param name="orderdetail">The OrderDetailDto to be updated</param>
            public void UpdateOrderDetail(OrderDetailDto orderdetail)
            {
                this.OrderDetailService.Update(orderdetail);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Updates a collection of existing instances of OrderDetail
            /// </summary>
            /// <param name="orderdetails">The OrderDetailDto collection to be updated</param>
            public void UpdateOrderDetails(IEnumerable<OrderDetailDto> orderdetails)
            {
                if (orderdetails == null) { return; }

                foreach (OrderDetailDto orderdetail in orderdetails)
                {
                    if (orderdetail == null) { continue; }
                    this.UpdateOrderDetail(orderdetail);
                }
            }

            /// <summary>
            /// Deletes an existing instance of OrderDetail
            /// </summary>
            /// <param name="orderdetail">The OrderDetailDto to be deleted</param>
            public void DeleteOrderDetail(OrderDetailDto orderdetail)
            {
                this.OrderDetailService.Delete(orderdetail);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Deletes a collection of existing instances of OrderDetail
            /// </summary>
            /// <param name="orderdetail">The OrderDetailDto collection to be deleted</param>
            public void DeleteOrderDetails(IEnumerable<OrderDetailDto> orderdetails)
            {
                if (orderdetails == null) { return; }

                foreach (OrderDetailDto orderdetail in orderdetails)
                {
                    if (orderdetail == null) { continue; }
                    this.DeleteOrderDetail(orderdetail);
                }
            }

  
            private IEmployeeService employeeservice;

            /// <summary>
            /// Gets a new instace of the IEmployeeService interface
            /// </summary>
            public virtual IEmployeeService EmployeeService
            {
                get
                {
                    if (this.employeeservice == null)
                    {
                        IEmployeeAssembler assembler = new EmployeeAssembler();
                        IEmployeeRepository repository = new EmployeeRepository(this.UnitOfWork);
                        this.employeeservice = new EmployeeService(assembler, repository);
                    }
                    return this.employeeservice;
                }
            }

            /// <summary>
            /// Gets all Employee entities
            /// </summary>
            /// <returns>A collection of EmployeeDto containing all Employee entities</returns>
            public IEnumerable<EmployeeDto> ReadEmployees()
            {
                return this.EmployeeService.GetAll();
            }

            /// <summary>
            /// Gets a range of Employee entities from a specified startindex up untill the pagesize
            /// </summary>
            /// <param name="startIndex">The index to start from</param>
            /// <param name="pageSize">The page size</param>
            /// <returns>A collection of EmployeeDto containing a range of Employee entities</returns>
            public IEnumerable<EmployeeDto> ReadEmployeesPaged(int startIndex, int pageSize)
            {
                return this.EmployeeService.Find(startIndex, pageSize);
            }

            /// <summary>
            /// Gets a sorted and filtered collection of Employee entities
            /// </summary>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of EmployeeDto</returns>
            public IEnumerable<EmployeeDto> ReadEmployeesFiltered(string sortExpression, string filterExpression)
            {
                return this.EmployeeService.Find(sortExpression, filterExpression);
            }

            /// <summary>
            /// Gets a collection of Employee entities which are paged, filtered and sorted
            /// </summary>
            /// <param name="startIndex">the index to start from</param>
            /// <param name="pageSize">the page size</param>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of EmployeeDto</returns>
            public IEnumerable<EmployeeDto> ReadEmployeesPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression)
            {
                return this.EmployeeService.Find(startIndex, pageSize, sortExpression, filterExpression);
            }


            /// <summary>
            /// Gets a specified instance of Employee
            /// </summary>
            /// <param name="dtoKey">The unique identification of the Employee</param>
            /// <returns>A EmployeeDto containing the requested instance, null if not found</returns>
            public EmployeeDto ReadEmployee(string dtoKey)
            {
                return this.EmployeeService.GetByKey(dtoKey);
            }

            /// <summary>
            /// Gets the count of the number of Employee entities
            /// </summary>
            /// <returns>A value presenting the number of Employee entities</returns>
            public int EmployeesCount()
            {
                return this.EmployeeService.Count();
            }

            /// <summary>
            /// Gets the count of the number of filtered Employee entities
            /// </summary>
            /// <param name="filterExpression">The filtering expression</param>
            /// <returns>A value presenting the number of filtered Employee entities</returns>
            public int EmployeesCountFiltered(string filterExpression)
            {
                return this.EmployeeService.Count(filterExpression);
            }

            /// <summary>
            /// Adds a new instance of Employee
            /// </summary>
            /// <param name="employee">The EmployeeDto to be saved</param>
            /// <returns>The dto key of the newley added instance</returns>
            public string CreateEmployee(EmployeeDto employee)
            {
                string key = this.EmployeeService.Add(employee);
                this.UnitOfWork.SaveChanges();
                return key;
            }

            /// <summary>
            /// Updates an existing instance of Employee
            /// </summary>
            /// <param name="employee">The EmployeeDto to be updated</param>
            public void UpdateEmployee(EmployeeDto employee)
            {
                this.EmployeeService.Update(employee);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Updates a collection of existing instances of Employee
            /// </summary>
            /// <param name="employees">The EmployeeDto collection to be updated</param>
            public void UpdateEmployees(IEnumerable<EmployeeDto> employees)
            {
                if (employees == null) { return; }

                foreach (EmployeeDto employee in employees)
                {
                    if (employee == null) { continue; }
                    this.UpdateEmployee(employee);
                }
            }

            /// <summary>
            /// Deletes an existing instance of Employee
            /// </summary>
            /// <param name="employee">The EmployeeDto to be deleted</param>
            public void DeleteEmployee(EmployeeDto employee)
            {
                this.EmployeeService.Delete(employee);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Deletes a collection of existing instances of Employee
            /// </summary>
            /// <param name="employee">The EmployeeDto collection to be deleted</param>
            public void DeleteEmployees(IEnumerable<EmployeeDto> employees)
            {
                if (employees == null) { return; }

                foreach (EmployeeDto employee in employees)
                {
                    if (employee == null) { continue; }
                    this.DeleteEmployee(employee);
                }
            }

  
            private ICustomerService customerservice;

            /// <summary>
            /// Gets a new instace of the ICustomerService interface
            /// </summary>
            public virtual ICustomerService CustomerService
            {
                get
                {
                    if (this.customerservice == null)
                    {
                        ICustomerAssembler assembler = new CustomerAssembler();
                        ICustomerRepository repository = new CustomerRepository(this.UnitOfWork);
                        this.customerservice = new CustomerService(assembler, repository);
                    }
                    return this.customerservice;
                }
            }

            /// <summary>
            /// Gets all Customer entities
            /// </summary>
            /// <returns>A collection of CustomerDto containing all Customer entities</returns>
            public IEnumerable<CustomerDto> ReadCustomers()
            {
                return this.CustomerService.GetAll();
            }

            /// <summary>
            /// Gets a range of Customer entities from a specified startindex up untill the pagesize
            /// </summary>
            /// <param name="startIndex">The index to start from</param>
            /// <param name="pageSize">The page size</param>
            /// <returns>A collection of CustomerDto containing a range of Customer entities</returns>
            public IEnumerable<CustomerDto> ReadCustomersPaged(int startIndex, int pageSize)
            {
                return this.CustomerService.Find(startIndex, pageSize);
            }

            /// <summary>
            /// Gets a sorted and filtered collection of Customer entities
            /// </summary>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of CustomerDto</returns>
            public IEnumerable<CustomerDto> ReadCustomersFiltered(string sortExpression, string filterExpression)
            {
                return this.CustomerService.Find(sortExpression, filterExpression);
            }

            /// <summary>
            /// Gets a collection of Customer entities which are paged, filtered and sorted
            /// </summary>
            /// <param name="startIndex">the index to start from</param>
            /// <param name="pageSize">the page size</param>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of CustomerDto</returns>
            public IEnumerable<CustomerDto> ReadCustomersPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression)
            {
                return this.CustomerService.Find(startIndex, pageSize, sortExpression, filterExpression);
            }


            /// <summary>
            /// Gets a specified instance of Customer
            /// </summary>
            /// <param name="dtoKey">The unique identification of the Customer</param>
            /// <returns>A CustomerDto containing the requested instance, null if not found</returns>
            public CustomerDto ReadCustomer(string dtoKey)
            {
                return this.CustomerService.GetByKey(dtoKey);
            }

            /// <summary>
            /// Gets the count of the number of Customer entities
            /// </summary>
            /// <returns>A value presenting the number of Customer entities</returns>
            public int CustomersCount()
            {
                return this.CustomerService.Count();
            }

            /// <summary>
            /// Gets the count of the number of filtered Customer entities
            /// </summary>
            /// <param name="filterExpression">The filtering expression</param>
            /// <returns>A value presenting the number of filtered Customer entities</returns>
            public int CustomersCountFiltered(string filterExpression)
            {
                return this.CustomerService.Count(filterExpression);
            }

            /// <summary>
            /// Adds a new instance of Customer
            /// </summary>
            /// <param name="customer">The CustomerDto to be saved</param>
            /// <returns>The dto key of the newley added instance</returns>
            public string CreateCustomer(CustomerDto customer)
            {
                string key = this.CustomerService.Add(customer);
                this.UnitOfWork.SaveChanges();
                return key;
            }

            /// <summary>
            /// Updates an existing instance of Customer
            /// </summary>
            /// <param name="customer">The CustomerDto to be updated</param>
            public void UpdateCustomer(CustomerDto customer)
            {
                this.CustomerService.Update(customer);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Updates a collection of existing instances of Customer
            /// </summary>
            /// <param name="customers">The CustomerDto collection to be updated</param>
            public void UpdateCustomers(IEnumerable<CustomerDto> customers)
            {
                if (customers == null) { return; }

                foreach (CustomerDto customer in customers)
                {
                    if (customer == null) { continue; }
                    this.UpdateCustomer(customer);
                }
            }

            /// <summary>
            /// Deletes an existing instance of Customer
            /// </summary>
            /// <param name="customer">The CustomerDto to be deleted</param>
            public void DeleteCustomer(CustomerDto customer)
            {
                this.CustomerService.Delete(customer);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Deletes a collection of existing instances of Customer
            /// </summary>
            /// <param name="customer">The CustomerDto collection to be deleted</param>
            public void DeleteCustomers(IEnumerable<CustomerDto> customers)
            {
                if (customers == null) { return; }

                foreach (CustomerDto customer in customers)
                {
                    if (customer == null) { continue; }
                    this.DeleteCustomer(customer);
                }
            }

  
            private ICategoryService categoryservice;

            /// <summary>
            /// Gets a new instace of the ICategoryService interface
            /// </summary>
            public virtual ICategoryService CategoryService
            {
                get
                {
                    if (this.categoryservice == null)
                    {
                        ICategoryAssembler assembler = new CategoryAssembler();
                        ICategoryRepository repository = new CategoryRepository(this.UnitOfWork);
                        this.categoryservice = new CategoryService(assembler, repository);
                    }
                    return this.categoryservice;
                }
            }

            /// <summary>
            /// Gets all Category entities
            /// </summary>
            /// <returns>A collection of CategoryDto containing all Category entities</returns>
            public IEnumerable<CategoryDto> ReadCategories()
            {
                return this.CategoryService.GetAll();
            }

            /// <summary>
            /// Gets a range of Category entities from a specified startindex up untill the pagesize
            /// </summary>
            /// <param name="startIndex">The index to start from</param>
            /// <param name="pageSize">The page size</param>
            /// <returns>A collection of CategoryDto containing a range of Category entities</returns>
            public IEnumerable<CategoryDto> ReadCategoriesPaged(int startIndex, int pageSize)
            {
                return this.CategoryService.Find(startIndex, pageSize);
            }

            /// <summary>
            /// Gets a sorted and filtered collection of Category entities
            /// </summary>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of CategoryDto</returns>
            public IEnumerable<CategoryDto> ReadCategoriesFiltered(string sortExpression, string filterExpression)
            {
                return this.CategoryService.Find(sortExpression, filterExpression);
            }

            /// <summary>
            /// Gets a collection of Category entities which are paged, filtered and sorted
            /// </summary>
            /// <param name="startIndex">the index to start from</param>
            /// <param name="pageSize">the page size</param>
            /// <param name="sortExpression">The sorting expression, i.e. "UnitsInStock DESC"</param>
            /// <param name="filterExpression">The predicate of the query, i.e. "UnitsInStock <= 5"</param>
            /// <returns>A filtered and sorted collection of CategoryDto</returns>
            public IEnumerable<CategoryDto> ReadCategoriesPagedAndFiltered(int startIndex, int pageSize, string sortExpression, string filterExpression)
            {
                return this.CategoryService.Find(startIndex, pageSize, sortExpression, filterExpression);
            }


            /// <summary>
            /// Gets a specified instance of Category
            /// </summary>
            /// <param name="dtoKey">The unique identification of the Category</param>
            /// <returns>A CategoryDto containing the requested instance, null if not found</returns>
            public CategoryDto ReadCategory(string dtoKey)
            {
                return this.CategoryService.GetByKey(dtoKey);
            }

            /// <summary>
            /// Gets the count of the number of Category entities
            /// </summary>
            /// <returns>A value presenting the number of Category entities</returns>
            public int CategoriesCount()
            {
                return this.CategoryService.Count();
            }

            /// <summary>
            /// Gets the count of the number of filtered Category entities
            /// </summary>
            /// <param name="filterExpression">The filtering expression</param>
            /// <returns>A value presenting the number of filtered Category entities</returns>
            public int CategoriesCountFiltered(string filterExpression)
            {
                return this.CategoryService.Count(filterExpression);
            }

            /// <summary>
            /// Adds a new instance of Category
            /// </summary>
            /// <param name="category">The CategoryDto to be saved</param>
            /// <returns>The dto key of the newley added instance</returns>
            public string CreateCategory(CategoryDto category)
            {
                string key = this.CategoryService.Add(category);
                this.UnitOfWork.SaveChanges();
                return key;
            }

            /// <summary>
            /// Updates an existing instance of Category
            /// </summary>
            /// <param name="category">The CategoryDto to be updated</param>
            public void UpdateCategory(CategoryDto category)
            {
                this.CategoryService.Update(category);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Updates a collection of existing instances of Category
            /// </summary>
            /// <param name="categories">The CategoryDto collection to be updated</param>
            public void UpdateCategories(IEnumerable<CategoryDto> categories)
            {
                if (categories == null) { return; }

                foreach (CategoryDto category in categories)
                {
                    if (category == null) { continue; }
                    this.UpdateCategory(category);
                }
            }

            /// <summary>
            /// Deletes an existing instance of Category
            /// </summary>
            /// <param name="category">The CategoryDto to be deleted</param>
            public void DeleteCategory(CategoryDto category)
            {
                this.CategoryService.Delete(category);
                this.UnitOfWork.SaveChanges();
            }

            /// <summary>
            /// Deletes a collection of existing instances of Category
            /// </summary>
            /// <param name="category">The CategoryDto collection to be deleted</param>
            public void DeleteCategories(IEnumerable<CategoryDto> categories)
            {
                if (categories == null) { return; }

                foreach (CategoryDto category in categories)
                {
                    if (category == null) { continue; }
                    this.DeleteCategory(category);
                }
            }

  
        #endregion

        public ProductDto GetProductByID(int productID)
        {
            return this.ProductService.GetProductByID(productID);
        }

        public List<ProductDto> GetProductsByEmployeeAndCategory(int employeeID, int categoryID)
        {
            return this.ProductService.GetProductsByEmployeeAndCategory(employeeID, categoryID);
        }

        public List<ProductDto> GetProductsByEmployeeByPeriod(EmployeeDto emp, DateTime startDate, DateTime endDate)
        {
            return this.ProductService.GetProductsByEmployee(emp, startDate,endDate);
        }

        public List<OrderDto> GetOrders(DateTime startDate, DateTime endDate)
        {
            return this.OrderService.GetOrders(startDate, endDate);
        }

        public List<OrderDto> GetOrdersByEmployee(EmployeeDto emp)
        {
            return this.OrderService.GetOrdersByEmployee(emp);
        }

        public List<OrderDto> GetOrdersByEmployeeByPeriod(EmployeeDto emp, DateTime startDate, DateTime endDate)
        {
            return this.OrderService.GetOrdersByEmployee(emp, startDate, endDate);
        }

        public List<OrderDto> GetOrdersByEmployeeByProduct(EmployeeDto emp, ProductDto product, DateTime startDate, DateTime endDate)
        {
            return this.OrderService.GetOrdersByEmployee(emp, product, startDate, endDate);
        }

        public List<OrderDto> GetOrdersByEmployeeByCategory(EmployeeDto emp, string categoryName, DateTime startDate, DateTime endDate)
        {
            return this.OrderService.GetOrdersByEmployee(emp, categoryName, startDate, endDate);
        }

        public List<OrderInfo> GetTop10OrderCountries(int employeeID)
        {
            return this.OrderService.GetTop10OrderCountries(employeeID);
        }

        public double GetEmployeeTotalOrdersPercent(EmployeeDto emp)
        {
            return this.OrderService.GetEmployeeTotalOrdersPercent(emp);
        }

        public Dictionary<string, Dictionary<DateTime, double>> GetEmployeeTotalOrdersPercentByPeriod(EmployeeDto emp, DateTime startDate, DateTime endDate)
        {
            return this.OrderService.GetEmployeeTotalOrdersPercent(emp, startDate, endDate);
        }

        public double GetEmployeeTotalOrders(EmployeeDto rep, DateTime startDate, DateTime endDate)
        {
            return this.OrderService.GetEmployeeTotalOrders(rep, startDate, endDate);
        }

        public double GetEmployeeQuarterTotalOrders(EmployeeDto emp, DateTime endDate)
        {
            return this.OrderService.GetEmployeeQuarterTotalOrders(emp, endDate);
        }

        public double GetEmployeeYearTotalOrders(EmployeeDto emp, DateTime endDate)
        {
            return this.OrderService.GetEmployeeYearTotalOrders(emp, endDate);
        }

        public Dictionary<string, double> GetEmployeesTotalOrders(DateTime startDate, DateTime endDate)
        {
            return this.OrderService.GetEmployeesTotalOrders(startDate, endDate);
        }

        public EmployeeDto GetEmployeeByID(int employeeID)
        {
            return this.EmployeeService.GetEmployeeByID(employeeID);
        }

        public List<EmployeeDto> GetRepresentatives(List<string> regions)
        {
            return this.EmployeeService.GetRepresentatives(regions);
        }

        public List<string> GetRegions()
        {
            return this.EmployeeService.GetRegions();
        }

        /// <summary>
        /// Disposes that unit of work; WCF calls it when it releases the per-call instance
        /// </summary>
        public void Dispose()
        {
            IDisposable disposableUow = this.unitOfWork as IDisposable;
            if (disposableUow != null) { disposableUow.Dispose(); }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes that unit of work
        /// </summary>
        ~SalesDashboardService()
        {
            IDisposable disposableUow = this.unitOfWork as IDisposable;
            if (disposableUow != null) { disposableUow.Dispose(); }
        }
    }
}
