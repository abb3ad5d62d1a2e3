using System.Linq;
using Telerik.OpenAccess;

namespace Telerik.SalesDashboard.Services.Repositories
{
    /// <summary>
    /// Base of the repositories: every query runs through the unit of work it was built with.
    /// </summary>
    public class Repository<T> : IRepository<T>
        where T : class
    {
        protected IUnitOfWork unitOfWork;

        public Repository(IUnitOfWork unitOfWork)
        {
            this.unitOfWork = unitOfWork;
        }

        public IQueryable<T> GetAll()
        {
            return this.unitOfWork.GetAll<T>();
        }

        public void Add(T entity)
        {
            this.unitOfWork.Add(entity);
        }

        public void Delete(T entity)
        {
            this.unitOfWork.Delete(entity);
        }
    }
}
