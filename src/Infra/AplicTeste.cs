/*
 * Declares an empty class with only a parameterless constructor and no behavior.
 */
namespace Aplicacao.Infra
{
    public class AplicTeste
    {
        public AplicTeste()
        {
        }

    }
}
