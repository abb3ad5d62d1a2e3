using System.Collections.Generic;
using System.Linq;

namespace Telerik.SalesDashboard.Services.Assemblers
{
    /// <summary>
    /// Converts in both directions between DTOs sent to clients and ORM entities.
    /// </summary>
    public interface IAssembler<TDto, TEntity>
        where TEntity : class
    {
        /// <summary>
        /// Creates a DTO from a single entity.
        /// </summary>
        TDto Assemble(TEntity entity);

        /// <summary>
        /// Creates an entity from a DTO.
        /// </summary>
        TEntity Assemble(TEntity entity, TDto dto);

        /// <summary>
        /// Creates a list of DTOs from a list of Entities.
        /// </summary>
        IEnumerable<TDto> Assemble(IEnumerable<TEntity> entityList);

        /// <summary>
        /// Creates a list of Entities from a list of DTOs.
        /// </summary>
        IEnumerable<TEntity> Assemble(IEnumerable<TDto> dtoList);
    }
}
