using Dominio.Infra;
using Dominio.ModuloGeral.Contratos;
using Seldavio.NetCore.Infra.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra
{
    public class RepContratoAdesaoImpressao : RepositorioBase<ContratoAdesaoImpressao>, IRepContratoAdesaoImpressao
    {
        public RepContratoAdesaoImpressao(Contexto contexto) : base(contexto)
        {
        }

        public List<ContratoAdesaoImpressaoDTO> RecuperarContratosPendentesDeImpressaoCrm(long codigoUc, int codigoConsumidor)
        {
            throw new NotImplementedException();
        }

        public void ConfirmarImpressaoContratoAneel(ConfirmarImpressaoContratoAneelDTO dto)
        {
            throw new NotImplementedException();
        }

        public void AtualizarAtendimentoImpressaoContratoAneel(AtualizarAtendimentoImpressaoContratoAneelDTO dto)
        {
            throw new NotImplementedException();
        }
    }
}
