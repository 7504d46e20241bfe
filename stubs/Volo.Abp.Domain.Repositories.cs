// Stand-in for the repository types of the ABP package Volo.Abp.Ddd.Domain, which the NuGet
// registry here does not serve, with an in-memory repository in place of a database: each concrete
// repository is a singleton, so its rows last as long as the application. There is no unit of
// work, so every write is stored at once and autoSave changes nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;

namespace Volo.Abp.Domain.Repositories;

public interface IRepository<TEntity> where TEntity : Entity
{
    Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate);

    Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false);

    Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false);
}

public interface IRepository<TEntity, TKey> : IRepository<TEntity> where TEntity : Entity<TKey>
{
}

public abstract class MemoryRepository<TEntity> : IRepository<TEntity>, ISingletonDependency where TEntity : Entity
{
    private readonly List<TEntity> _rows = new List<TEntity>();

    public Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate)
    {
        lock (_rows)
        {
            return Task.FromResult(_rows.Where(predicate.Compile()).ToList());
        }
    }

    public Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false)
    {
        lock (_rows)
        {
            if (IndexOf(entity) >= 0)
            {
                throw new AbpException($"A {typeof(TEntity).Name} with the same key is already stored.");
            }
            _rows.Add(entity);
        }
        return Task.FromResult(entity);
    }

    public Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false)
    {
        lock (_rows)
        {
            var index = IndexOf(entity);
            if (index < 0)
            {
                throw new AbpException($"No stored {typeof(TEntity).Name} has this key.");
            }
            _rows[index] = entity;
        }
        return Task.FromResult(entity);
    }

    private int IndexOf(TEntity entity)
    {
        return _rows.FindIndex(row => row.GetKeys().SequenceEqual(entity.GetKeys()));
    }
}
