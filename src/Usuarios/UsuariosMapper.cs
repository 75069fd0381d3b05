/*
 * Builds a new Usuario entity from registration data, copying the DTO fields and setting
 * server-side defaults.
 */
using Dominio.Usuarios;

namespace Aplicacao.Usuarios
{
    public class UsuariosMapper : IUsuariosMapper
    {
        public Usuario Novo(InserirUsuarioDTO dto)
        {
            // Senha is copied as received, so no hashing happens here. New users start inactive
            // (Ativo Nao), and DataCadastro uses the server's local time.
            var obj = new Usuario
            {
                Nome = dto.Nome,
                Email = dto.Email,
                DataNascimento = dto.DataNascimento,
                TipoInscricao = dto.TipoInscricao,
                Inscricao = dto.Inscricao,
                Senha = dto.Senha,
                EmailVerificado = dto.EmailVerificado ?? "N",
                AceitePoliticaPrivacidade = dto.AceitePoliticaPrivacidade ?? "N",
                DataCadastro = System.DateTime.Now,
                Ativo = EnumSimNao.Nao
            };
            return obj;
        }
    }
}
