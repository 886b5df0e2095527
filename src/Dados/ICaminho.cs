/*
 * Platform hook that turns a database file name into a full path.
 */
namespace Admin.Dados
{
    public interface ICaminho
    {
        string ObterCaminho(string NomeArquivoBanco);
    }
}
