/*
 * Opens a local SQLite file whose path comes from the platform's ICaminho implementation and
 * creates the Conteudo table when constructed. It then offers listing, insert, update and delete
 * over that one connection.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using SQLite;


namespace Admin.Dados
{
    class Database
    {
        private SQLiteConnection _conexao;

        public Database()
        {
            var caminho = DependencyService.Get<ICaminho>().ObterCaminho("database.sqlite");
            _conexao = new SQLiteConnection(caminho);
            _conexao.CreateTable<Conteudo>();
        }

        public List<Conteudo> Consultar()
        {
            // Lists the newest rows first, because the auto-incremented Id grows with each insert.
            return _conexao.Table<Conteudo>().OrderByDescending(x => x.Id).ToList();
        }


        public void Adicionar(Conteudo conteudo)
        {
            _conexao.Insert(conteudo);
        }

        public void Update(Conteudo conteudo)
        {
            _conexao.Update(conteudo);
        }

        public void Exclusao(Conteudo conteudo)
        {
            _conexao.Delete(conteudo);
        }

    }
}
