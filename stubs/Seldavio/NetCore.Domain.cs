// Stand-in for the maker's framework (domain side): unit of work and the generic repository contract.
using System.Linq;

namespace Seldavio.NetCore.Domain.Base.Interfaces
{
    public interface IUnitOfWork
    {
        void Commit();
    }

    public interface IRepositorioBase<TEntity> where TEntity : class
    {
        IQueryable<TEntity> Recuperar(params string[] includes);
        TEntity RecuperarPorId(object id);
        void Inserir(TEntity entity);
        void Remover(object id);
    }
}
