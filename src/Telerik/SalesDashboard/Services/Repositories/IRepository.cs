using System.Linq;

namespace Telerik.SalesDashboard.Services.Repositories
{
    /// <summary>
    /// Reads the entities of one type from the unit of work and schedules their inserts and deletes;
    /// the unit of work's SaveChanges writes them.
    /// </summary>
    public interface IRepository<T>
        where T : class
    {
        IQueryable<T> GetAll();
        void Add(T entity);
        void Delete(T entity);
    }
}
