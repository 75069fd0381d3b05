// Stand-in for the maker's framework (application side): list service bases that save through IUnitOfWork.
using System;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Seldavio.NetCore.Aplicacao.Base
{
    public interface IAplicListaBase<TView> { }

    public interface IAplicListaLongBase<TView> { }

    public interface IAplicListaGuidBase<TView> { }

    public abstract class AplicListaBase<TEntity, TRep, TView> : IAplicListaBase<TView>
        where TEntity : class where TRep : IRepositorioBase<TEntity>
    {
        private readonly IUnitOfWork _unitOfWork;
        protected readonly TRep Rep;

        protected AplicListaBase(IUnitOfWork unitOfWork, TRep rep)
        {
            _unitOfWork = unitOfWork;
            Rep = rep;
        }

        protected void PersistirTransacao()
        {
            _unitOfWork.Commit();
        }
    }

    public abstract class AplicListaLongBase<TEntity, TRep, TView> : AplicListaBase<TEntity, TRep, TView>, IAplicListaLongBase<TView>
        where TEntity : class where TRep : IRepositorioBase<TEntity>
    {
        protected AplicListaLongBase(IUnitOfWork unitOfWork, TRep rep) : base(unitOfWork, rep) { }
    }

    public abstract class AplicListaGuidBase<TEntity, TRep, TView> : AplicListaBase<TEntity, TRep, TView>, IAplicListaGuidBase<TView>
        where TEntity : class where TRep : IRepositorioBase<TEntity>
    {
        protected AplicListaGuidBase(IUnitOfWork unitOfWork, TRep rep) : base(unitOfWork, rep) { }

        public void Remover(Guid id)
        {
            Rep.Remover(id);
            PersistirTransacao();
        }
    }
}
