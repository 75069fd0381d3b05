/*
 * Lists the adhesion contracts of a unit and consumer that are not yet marked printed, and records
 * a print or its attendance on one contract. The two updates change a tracked entity and do not
 * save, so the caller must commit afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominio.Infra;
using Dominio.ModuloGeral.Contratos;
using Seldavio.NetCore.Infra.Base;

namespace Infra
{
    public class RepContratoAdesaoImpressao : RepositorioBase<ContratoAdesaoImpressao>, IRepContratoAdesaoImpressao
    {
        public RepContratoAdesaoImpressao(Contexto contexto) : base(contexto)
        {
        }

        public List<ContratoAdesaoImpressaoDTO> RecuperarContratosPendentesDeImpressaoCrm(long codigoUc, int codigoConsumidor)
        {
            // Any value other than Sim counts as pending, so contracts whose flag was never set
            // are listed too. The results are in Id order.
            return Recuperar()
                .Where(x => x.CodigoUc == codigoUc && x.CodigoConsumidor == codigoConsumidor && x.Impresso != EnumSimNaoNulo.Sim)
                .OrderBy(x => x.Id)
                .Select(x => new ContratoAdesaoImpressaoDTO { Id = x.Id, CodigoUc = x.CodigoUc, CodigoConsumidor = x.CodigoConsumidor })
                .ToList();
        }

        public void ConfirmarImpressaoContratoAneel(ConfirmarImpressaoContratoAneelDTO dto)
        {
            // This marks the contract as printed, which removes it from the pending list once the
            // change is saved.
            Contrato(dto.Id).Impresso = EnumSimNaoNulo.Sim;
        }

        public void AtualizarAtendimentoImpressaoContratoAneel(AtualizarAtendimentoImpressaoContratoAneelDTO dto)
        {
            Contrato(dto.Id).CodigoAtendimento = dto.CodigoAtendimento;
        }

        private ContratoAdesaoImpressao Contrato(int id)
        {
            // An unknown id throws here, so neither update goes ahead silently.
            return RecuperarPorId(id) ?? throw new Exception("Contrato de adesão não encontrado.");
        }
    }
}
