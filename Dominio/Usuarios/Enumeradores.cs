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

    /// <summary>
    /// What a token is for; its name is the token's second part.
    /// </summary>
    public enum EnumValidacaoToken
    {
        VerificarEmail = 1,
        AutenticarUsuario = 2,
        RedefinirSenha = 3,
        AlterarEmail = 4
    }
}
