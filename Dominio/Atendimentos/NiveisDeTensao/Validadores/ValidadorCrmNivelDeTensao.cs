namespace Dominio.Atendimentos.NiveisDeTensao.Validadores
{
    /// <summary>
    /// Injected into AplicCrmNivelDeTensao but never called: no rules.
    /// </summary>
    public interface IValidadorCrmNivelDeTensao
    {
    }

    public class ValidadorCrmNivelDeTensao : IValidadorCrmNivelDeTensao
    {
    }
}
