/*
 * Fetches a consumer unit's consumption history for a number of years from the repository and
 * turns an empty result into an error.
 */
using Dominio.AppConsumidor.HistoricosDeConsumos;
using System;
using System.Collections.Generic;
using Seldavio.NetCore.Aplicacao.Base;
using Seldavio.NetCore.Domain.Base.Interfaces;

namespace Aplicacao.AppConsumidor.HistoricosDeConsumos
{
    public class AplicHistoricoDeConsumo : AplicListaBase<HistoricoDeConsumo, IRepHistoricoDeConsumo, HistoricoDeConsumoView>, IAplicHistoricoDeConsumo
    {
        private readonly IRepHistoricoDeConsumo _repHistoricoDeConsumo;

        public AplicHistoricoDeConsumo(IUnitOfWork unitOfWork, IRepHistoricoDeConsumo repHistoricoDeConsumo) : base(unitOfWork, repHistoricoDeConsumo)
        {
            _repHistoricoDeConsumo = repHistoricoDeConsumo;
        }

        public List<HistoricoDeConsumoDTO> RecuperarHistoricoDeConsumo(int qtdAnos, long codigoUc, int codigoConsumidor)
        {
            try
            {
                var result = _repHistoricoDeConsumo.RecuperarHistoricoDeConsumo(qtdAnos, codigoUc, codigoConsumidor);
                // An empty list is never returned: zero rows throw "Não contém dados", so callers
                // must catch an exception rather than check Count.
                if (result.Count > 0) return result;
                else throw new Exception("Não contém dados");
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a new plain Exception with the same message.
                throw new Exception(ex.Message);
            }
        }
    }
}
