/*
 * Contract for reading the current month's tariff flag as a plain integer.
 */
namespace Aplicacao.AppConsumidor.BandeirasTarifariasMensais
{
    public interface IAplicBandeiraTarifariaMensal
    {
        int RecuperarBandeiraTarifariaMesAtual();
    }
}
