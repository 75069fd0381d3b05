// Stand-in for the maker's framework (infrastructure side): EF Core repository base and HTTP helper.
using System;
using System.Linq;
using System.Net.Http;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Seldavio.NetCore.Infra.Base
{
    public class RepositorioBase<TEntity> : IRepositorioBase<TEntity> where TEntity : class
    {
        protected readonly DbContext Contexto;

        public RepositorioBase(DbContext contexto)
        {
            Contexto = contexto;
        }

        public IQueryable<TEntity> Recuperar(params string[] includes)
        {
            IQueryable<TEntity> query = Contexto.Set<TEntity>();
            foreach (var include in includes)
                query = query.Include(include);
            return query;
        }

        public TEntity RecuperarPorId(object id)
        {
            return Contexto.Set<TEntity>().Find(id);
        }

        public void Inserir(TEntity entity)
        {
            Contexto.Set<TEntity>().Add(entity);
        }

        public void Remover(object id)
        {
            var entity = RecuperarPorId(id);
            if (entity != null)
                Contexto.Set<TEntity>().Remove(entity);
        }
    }
}

namespace Seldavio.NetCore.Infra.Base.Integracao
{
    public class HttpHelper
    {
        protected readonly IHttpContextAccessor Context;

        public HttpHelper(IHttpContextAccessor context)
        {
            Context = context;
        }

        public HttpClient CriarClientBase(string url)
        {
            return new HttpClient { BaseAddress = new Uri(url) };
        }
    }
}
