using System.Collections.Generic;
using System.Linq;

namespace Telerik.SalesDashboard.Services.Assemblers
{
    /// <summary>
    /// Base of the assemblers: the list forms apply the single forms to each element; a DTO
    /// becomes a new entity.
    /// </summary>
    public abstract class Assembler<TDto, TEntity> : IAssembler<TDto, TEntity>
        where TEntity : class
    {
        public abstract TDto Assemble(TEntity entity);

        public abstract TEntity Assemble(TEntity entity, TDto dto);

        public IEnumerable<TDto> Assemble(IEnumerable<TEntity> entityList)
        {
            return entityList.Select(entity => this.Assemble(entity)).ToList();
        }

        public IEnumerable<TEntity> Assemble(IEnumerable<TDto> dtoList)
        {
            return dtoList.Select(dto => this.Assemble(null, dto)).ToList();
        }
    }
}
