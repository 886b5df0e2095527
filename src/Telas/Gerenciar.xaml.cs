/*
 * Lists the saved Conteudo records and lets the user search them by client name, open details,
 * edit, delete after confirmation, and view or copy the sum of client values. The constructor
 * loads the records through Database.Consultar into Lista, and every handler reads that shared
 * list. Each change reloads it through Consultarlista, which then reapplies the empty-state
 * layout. Row handlers get their record from the tapped label's first gesture recognizer.
 */
using Admin.Dados;
using Plugin.MtAdmob;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Admin.Telas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Gerenciar : ContentPage
    {

        /// <summary>
        /// Holds the last full query result, so search and the total work in memory without
        /// querying the database again.
        /// </summary>
        private List<Conteudo> Lista
        {
            get;
            set;
        }

        public Gerenciar()
        {
            InitializeComponent();
            Consultarlista();
        }

        /// <summary>
        /// Reloads from the database, rebinds the list and recomputes the empty-state controls, so
        /// call it after any change to the data.
        /// </summary>
        private void Consultarlista()
        {
            Database db = new Database();
            Lista = db.Consultar();
            Listaconteudo.ItemsSource = Lista;
            TxtAviso.Text = Lista.Count.ToString();

            VericarBD();
        }

        /// <summary>
        /// With no records, the message shows, search is hidden and the cash button is disabled, so
        /// a total can't be requested for an empty agenda.
        /// </summary>
        private void VericarBD()
        {
            if (Lista.Count == 0)
            {
                TxtAviso01.IsVisible = true;
                TxtAviso.IsVisible = true;
                TxtAviso01.Text = "\n\nParece que não tem nada agendado \n :-( \n\nAdicione clientes na sua agenda e tenha controle de sua semana !";
                Buscar.IsVisible = false;
                TxtAviso.IsVisible = false;
                DinheiroCaixa.IsEnabled = false;
            } else
            {
                Buscar.IsVisible = true;
                TxtAviso.IsVisible = false;
                TxtAviso01.IsVisible = false;
                DinheiroCaixa.IsEnabled = true;
            }   
        }

        private void AbrirTexto_Tapped(object sender, System.EventArgs e)
        {
            // The sender must be a Label whose first gesture recognizer is a TapGestureRecognizer
            // carrying the record as CommandParameter; any other sender type throws on the cast.
            Label txt = (Label)sender;
            var item = txt.GestureRecognizers[0] as TapGestureRecognizer;
            Conteudo obj = item.CommandParameter as Conteudo;         
            Navigation.PushAsync(new Detalhes(obj));
            Consultarlista();
        }

        private async void Excluir_Clicked(object sender, System.EventArgs e)
        {
            // Nothing is read or deleted until the user confirms; "Não" leaves the data untouched.
            bool result = await DisplayAlert("ATENÇÃO!", "Certeza que deseja excluir?", "Sim", "Não");

            if (result == true)
            {                
                Label txt = (Label)sender;
                var item = txt.GestureRecognizers[0] as TapGestureRecognizer;
                Conteudo obj = item.CommandParameter as Conteudo;
                Database db = new Database();
                db.Exclusao(obj);
                // Reloading after the delete keeps Lista, the count and the empty state in step
                // with the database.
                Consultarlista();
                var mensagem = "Excluído com sucesso!";
                DependencyService.Get<IMessage>().Longtime(mensagem);
            }
        }

        public void MaisDetalheAction(object sender, System.EventArgs args)
        {
            Label txt = (Label)sender;
            var item = txt.GestureRecognizers[0] as TapGestureRecognizer;
            Conteudo obj = item.CommandParameter as Conteudo;
            this.Navigation.PushAsync(new Editar(obj));
        }

        private void Buscar_TextChanged(object sender, TextChangedEventArgs e)
        {
            var filter = Buscar.Text;
            Listaconteudo.BeginRefresh();
            // A blank or whitespace-only filter restores the full list.
            if (string.IsNullOrWhiteSpace(filter))
            {
                Listaconteudo.ItemsSource = Lista;
            } else
            {
                // Case-insensitive substring match on NomeCliente; for example, "ana" matches
                // "Mariana".
                Listaconteudo.ItemsSource = Lista.Where(x => x.NomeCliente.ToLower().Contains(filter.ToLower()));
            }

            Listaconteudo.EndRefresh();
        }

        private void DinheiroCaixa_Clicked(object sender, EventArgs e)
        {            
            MostrarPrevisto();
        }

        private async void MostrarPrevisto()
        {
            try
            {
                string DataAtual = "Última atualização " + System.DateTime.Now.ToString("dd/MM/yyyy") + " .";
                double total = 0;
                foreach (var item in Lista)
                {
                    total = Lista.Sum(x => Convert.ToDouble(x.ValorCliente));
                }
                // The C format uses the current culture's currency symbol and separators.
                string soma = String.Format("\n{0:C}", total);

                bool op = await DisplayAlert("ATENÇÃO", "Valores de serviços: " + soma + "\n\nTotal de clientes: \n" + Lista.Count.ToString() + "\n\n" + DataAtual + "\n\nDESEJA COPIAR INFORMAÇÕES?", "SIM", "NÃO");

                if (op == true)
                {
                    // The copied text is the alert's message without the closing question.
                    await Xamarin.Essentials.Clipboard.SetTextAsync("Valores de serviços: " + soma + "\n\nTotal de clientes: \n" + Lista.Count.ToString() + "\n\n" + DataAtual);
                    await DisplayAlert("ATENÇÃO", "Informações copiadas com sucesso!", "OK");
                }
                                                                             
            }
            catch (Exception)
            {
                await DisplayAlert("OPS", "Parece que houve um erro inesperado!", "OK");
            }
        }

        private void Listaconteudo_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Clearing the selection leaves no row highlighted, so the same row can be tapped
            // again.
            Listaconteudo.SelectedItem = null;
        }
    }
}
