/*
 * Contract for adding CrmUcAdd entries: one call takes the entity itself and another takes its
 * attachments DTO.
 */
using Dominio.ModuloGeral;
using Seldavio.NetCore.Aplicacao.Base;

namespace Aplicacao.ModuloGeral
{
    public interface IAplicCrmUcAdd : IAplicListaBase<CrmUcAddView>
    {
        void InserirCrmUcAdd(CrmUcAdd dto);
        void InserirCrmUcAddDocs(AdcionarCrmUcAddAnexosDTO dto);
    }
}
