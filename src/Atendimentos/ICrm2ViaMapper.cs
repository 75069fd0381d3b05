/*
 * Contract that builds a new Crm2Via entity from its insert DTO.
 */
using Dominio.Atendimentos;

namespace Aplicacao.Atendimentos
{
    public interface ICrm2ViaMapper
    {
        public Crm2Via Novo(InserirCrm2ViaDTO dto);
    }
}
