/*
 * Defines the SQLite row for one client record, stored in table Conteudo with an auto-incremented
 * key, with every field kept as text.
 */
using SQLite;
using Xamarin.Forms;


namespace Admin.Dados
{
    [Table("Conteudo")]
    public class Conteudo
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        public string NomeCliente { get; set; }

        public string HoraCliente { get; set; }

        public string DataCliente { get; set; }

        public string ServicoCliente { get; set; }

        public string ValorCliente { get; set; }

        public string DataCadastro { get; set; }

        public string Funcionario { get; set; }

        public string Observacao { get; set; }
        /// <summary>
        /// Adds the currency prefix for display, so a stored 50,00 shows as R$: 50,00.
        /// </summary>
        public string ValorR => $"R$: {ValorCliente}";

    }
}
