using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using Telerik.SalesDashboard.Services.Assemblers;
using Telerik.SalesDashboard.Services.Dto;
using Telerik.SalesDashboard.Services.Repositories;

namespace Telerik.SalesDashboard.Services.Services
{
    /// <summary>
    /// Base of the services: reads through the repository, converts through the assembler. Sort
    /// and filter expressions are strings such as "UnitsInStock DESC" and "UnitsInStock &lt;= 5".
    /// </summary>
    public class Service<TDto, TEntity> : IService<TDto, TEntity>
        where TDto : IDtoWithKey
        where TEntity : class
    {
        public Service(IAssembler<TDto, TEntity> assembler, IRepository<TEntity> repository)
        {
            this.Assembler = assembler;
            this.Repository = repository;
        }

        public IAssembler<TDto, TEntity> Assembler { get; private set; }
        public IRepository<TEntity> Repository { get; private set; }

        public IEnumerable<TDto> Find(Expression<Func<TEntity, bool>> filter)
        {
            return this.Assembler.Assemble(this.Repository.GetAll().Where(filter).ToList());
        }

        public IEnumerable<TDto> GetAll()
        {
            return this.Assembler.Assemble(this.Repository.GetAll().ToList());
        }

        public IEnumerable<TDto> Find(int startRowIndex, int maximumRows)
        {
            return this.Find(startRowIndex, maximumRows, null, null);
        }

        public IEnumerable<TDto> Find(string sortExpression, string filterExpression)
        {
            return this.Find(null, null, sortExpression, filterExpression);
        }

        public IEnumerable<TDto> Find(int? startRowIndex, int? maximumRows, string sortExpression, string filterExpression)
        {
            IQueryable<TEntity> query = this.Repository.GetAll();
            if (!string.IsNullOrEmpty(filterExpression))
            {
                query = query.Where(filterExpression);
            }
            if (!string.IsNullOrEmpty(sortExpression))
            {
                query = query.OrderBy(sortExpression);
            }
            if (startRowIndex.HasValue)
            {
                query = query.Skip(startRowIndex.Value);
            }
            if (maximumRows.HasValue)
            {
                query = query.Take(maximumRows.Value);
            }
            return this.Assembler.Assemble(query.ToList());
        }

        public int Count()
        {
            return this.Repository.GetAll().Count();
        }

        public int Count(string filterExpression)
        {
            return string.IsNullOrEmpty(filterExpression) ? this.Count() : this.Repository.GetAll().Count(filterExpression);
        }

        public TDto GetByKey(string dtoKey)
        {
            return this.Assemble(this.FindByKey(dtoKey));
        }

        public string Add(TDto dto)
        {
            TEntity entity = this.Assembler.Assemble(null, dto);
            this.Repository.Add(entity);
            return this.Assembler.Assemble(entity).DtoKey;
        }

        public void Update(TDto dto)
        {
            TEntity entity = this.FindByKey(dto.DtoKey);
            if (entity != null)
            {
                this.Assembler.Assemble(entity, dto);
            }
        }

        public void Delete(TDto dto)
        {
            TEntity entity = this.FindByKey(dto.DtoKey);
            if (entity != null)
            {
                this.Repository.Delete(entity);
            }
        }

        /// <summary>
        /// The entity whose DtoKey is the given one, or null.
        /// </summary>
        protected TEntity FindByKey(string dtoKey)
        {
            return this.Repository.GetAll().AsEnumerable().FirstOrDefault(e => this.Assembler.Assemble(e).DtoKey == dtoKey);
        }

        /// <summary>
        /// The DTO of the entity, or the default (null) for none.
        /// </summary>
        protected TDto Assemble(TEntity entity)
        {
            return entity == null ? default(TDto) : this.Assembler.Assemble(entity);
        }
    }
}
