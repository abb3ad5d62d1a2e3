using System.Collections.Generic;
using System.Linq;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Repositories
{
    public class EmployeeRepository : Repository<Employee>, IEmployeeRepository
    {
        /// <summary>
        /// The title that marks a sales representative, as OrderRepository reads it.
        /// </summary>
        private const string RepresentativeTitle = "Sales Representative";

        public EmployeeRepository(IEntitiesModelUnitOfWork unitOfWork) : base(unitOfWork) { }

        public Employee GetEmployeeByID(int employeeID)
        {
            return this.GetAll().SingleOrDefault(e => e.EmployeeID == employeeID);
        }

        /// <summary>
        /// The sales representatives working in any of the regions; all of them when no region is
        /// given.
        /// </summary>
        public List<Employee> GetRepresentatives(IEnumerable<string> regions)
        {
            var representatives = this.GetAll().Where(e => e.Title == RepresentativeTitle);
            if (regions != null && regions.Any())
            {
                representatives = representatives.Where(e => regions.Contains(e.Region));
            }
            return representatives.ToList();
        }

        /// <summary>
        /// The regions the sales representatives work in, each once, in alphabetical order.
        /// </summary>
        public List<string> GetRegions()
        {
            return this.GetAll().Where(e => e.Title == RepresentativeTitle && e.Region != null).Select(e => e.Region).Distinct().OrderBy(r => r).ToList();
        }
    }
}
