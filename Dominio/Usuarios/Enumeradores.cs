namespace Dominio.Usuarios
{
    /// <summary>
    /// Sim sorts above Nao, so ordering by it descending takes active accounts first.
    /// </summary>
    public enum EnumSimNao
    {
        Nao = 0,
        Sim = 1
    }

    public enum EnumTipoInscricao
    {
        F = 0,
        J = 1
    }
}
