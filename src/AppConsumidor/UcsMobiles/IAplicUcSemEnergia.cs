/*
 * Contract for checking whether a unit is already without energy.
 */
using Dominio.ModuloGeral;

namespace Aplicacao.AppConsumidor.UcsMobiles
{
    public interface IAplicUcSemEnergia
    {
        UcSemEnergiaDTO VerificarSeUCJaEstaSemEnergia(long codigoUc);
    }
}
