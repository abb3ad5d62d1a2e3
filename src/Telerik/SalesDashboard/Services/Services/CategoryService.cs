using Telerik.SalesDashboard.Services.Assemblers;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.Services.Repositories;
using Telerik.SalesDashboard.DAL;

namespace Telerik.SalesDashboard.Services.Services
{
    public class CategoryService : Service<CategoryDto, Category>, ICategoryService
    {
        public CategoryService(ICategoryAssembler assembler, ICategoryRepository repository) : base(assembler, repository) { }
    }
}
