/*
 * Declares a mapper that builds a new Usuario from an InserirUsuarioDTO.
 */
using Dominio.Usuarios;

namespace Aplicacao.Usuarios
{
    public interface IUsuariosMapper
    {
        Usuario Novo(InserirUsuarioDTO dto);
    }
}
