/*
 * Defines a generic service that exposes a repository of TEntity alongside an assembler for TDto,
 * so filters are written as expressions over entities while results come back as DTOs. TEntity :
 * class is needed because IAssembler carries the same constraint. TDto : IDtoWithKey guarantees
 * that every DTO exposes a settable string DtoKey.
 */
using System;
using System.Collections.Generic;
using Telerik.SalesDashboard.Services.Assemblers;
using Telerik.SalesDashboard.Services.Dto;
using System.Linq.Expressions;
using Telerik.SalesDashboard.Services.Repositories;

namespace Telerik.SalesDashboard.Services.Services
{
    public interface IService<TDto, TEntity>
        where TDto : IDtoWithKey
        where TEntity : class
    {
        IAssembler<TDto, TEntity> Assembler { get; }
        IRepository<TEntity> Repository { get; }
        IEnumerable<TDto> Find(Expression<Func<TEntity, bool>> filter);
        IEnumerable<TDto> GetAll();
        IEnumerable<TDto> Find(int startRowIndex, int maximumRows);
        IEnumerable<TDto> Find(string sortExpression, string filterExpression);
        IEnumerable<TDto> Find(int? startRowIndex, int? maximumRows, string sortExpression, string filterExpression);
        int Count();
        int Count(string filterExpression);
        TDto GetByKey(string dtoKey);
        string Add(TDto dto);
        void Update(TDto dto);
        void Delete(TDto dto);
    }
}
