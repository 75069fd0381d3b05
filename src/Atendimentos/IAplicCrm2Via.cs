/*
 * Contract to insert a Crm2Via record, returning an int, and to remove one by id.
 */
using Aplicacao.Atendimentos.Mapper;
using Dominio.Atendimentos;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.Atendimentos
{
    public interface IAplicCrm2Via : IAplicListaBase<Crm2ViaView>
    {
        int Inserir(InserirCrm2ViaDTO dto);
        void Remover(int id);
    }
}
