/*
 * Shows the details of one Conteudo record. The constructor binds the record, then upper-cases the
 * name, picks an image from the service name and handles an empty observation. Two button handlers
 * build the same multi-line summary of the labels and either copy it to the clipboard or open the
 * system share sheet.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.MtAdmob;
using Xamarin.Essentials;
using Admin.Dados;

namespace Admin.Telas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Detalhes : ContentPage
    {
        public Detalhes(Conteudo conteudo)
        {
            // The steps after BindingContext is set read TxtNome, TxtServico and TxtObs, so they
            // run after the assignment.
            InitializeComponent();         
            BindingContext = conteudo;
            MudarTamanhodaLetra();
            ChecarConexao();
            CampoVazio();


        }
      
        void MudarTamanhodaLetra()
        {

            // TxtNome.Text must not be null here, because ToUpper is called on it directly.
            TxtNome.Text = TxtNome.Text.ToUpper();
        }

        /// <summary>
        /// Each if is checked in turn, so a later match replaces an earlier image, and a service
        /// matching none of them leaves MudarIMG unchanged.
        /// </summary>
        void Verificar()
        {
            try
            {
             
                if (TxtServico.Text == "Barba")
                {
                    MudarIMG.Source = "man.png";
                }


                if (TxtServico.Text == "Corte Cabelo")
                {
                    MudarIMG.Source = "barbershop.png";
                }


            
                if (TxtServico.Text == "Manicure")
                {
                    MudarIMG.Source = "arte.png";
                }

                if (TxtServico.Text == "Design de Sobrancelhas")
                {
                    MudarIMG.Source = "worker.png";
                }

                if (TxtServico.Text == "Botox")
                {
                    MudarIMG.Source = "arte01.png";
                }

                if (TxtServico.Text == "Massagem")
                {
                    MudarIMG.Source = "arte_msg.png";

                }

                // For "Decoração de Unhas" this sets arte.png, but the combined test below also
                // matches it. The final image is therefore worker.png.
                if (TxtServico.Text == "Decoração de Unhas")
                {
                    MudarIMG.Source = "arte.png";
                }


                // The single | evaluates every comparison rather than stopping at the first match,
                // but the outcome is the same as with ||.
                if (TxtServico.Text == "Decoração de Unhas" | TxtServico.Text == "Escova" | TxtServico.Text == "Estética Facial" | TxtServico.Text == "Pedicure" | TxtServico.Text == "Limpeza de pele" | TxtServico.Text == "Hidratação Capilar" | TxtServico.Text == "Depilação" | TxtServico.Text == "Cauterização" | TxtServico.Text == "Selagem" | TxtServico.Text == "Blindagem" | TxtServico.Text == "Plástica de fios")
                {
                    MudarIMG.Source = "worker.png";
                }

            }
            catch (Exception)
            {
                // Any exception during the checks falls back to worker.png.
                MudarIMG.Source = "worker.png";

            }
        }

        /// <summary>
        /// Tempo is started without being awaited. It swaps TxtObs text at 2.5 s and again at 5 s,
        /// while the page is already showing.
        /// </summary>
        async void Tempo()
        {

            await Task.Delay(2500);
            TxtObs.Text = "Para adicionar uma Observação, retorne tela anterior!";
            await Task.Delay(2500);
            TxtObs.Text = "Salvo sem descrição!";



        }

        void CampoVazio()
        {
            // Both empty and null observations hide Txt01 and TxtObs and set a placeholder. Only
            // the empty case also sets left alignment and italics.
            if (TxtObs.Text == "")
            {
                Txt01.IsVisible = false;
                TxtObs.IsVisible = false;
                TxtObs.Text = "Salvo sem descrição!";

                TxtObs.HorizontalTextAlignment = TextAlignment.Start;
                TxtObs.FontAttributes = FontAttributes.Italic;
                Tempo();
            }
            else if (TxtObs.Text == null)
            {
                Txt01.IsVisible = false;
                TxtObs.IsVisible = false;
                TxtObs.Text = "Salvo sem descrição!";
                Tempo();
            }
            else {  Txt01.IsVisible = true;
                TxtObs.IsVisible = true;}
        
        }



        void ChecarConexao()
        {
            try
            {

                // Verificar runs on every path here, including when reading Connectivity throws.
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    Verificar();
                }
                else
                {
                    Verificar();
                }
            }
            catch (Exception)
            {
                Verificar();

            }

            

        }

       

        private async void Copy_Clicked(object sender, EventArgs e)
        {

            
           
            // The clipboard text joins each label with a field prefix, one field per line. It ends
            // with the current TxtObs text, which may be the placeholder.
            await Clipboard.SetTextAsync("Nome: "+ TxtNome.Text + "\nData: "+TxtDia.Text + "\nHora: "+ TxtHora.Text + "\nServiço: " + TxtServico.Text + "\nValor: " + TxtValor.Text + "\nFuncionário: " + TxtFuncionario.Text + "\nObservação: " + TxtObs.Text);
            var msg = "Dados de: "+ TxtNome.Text +  "\nforam copiados com sucesso!";
            // The confirmation goes through the platform IMessage implementation resolved by
            // DependencyService.
            DependencyService.Get<IMessage>().Longtime(msg);

       
        }

        private async void BTshare_Clicked(object sender, EventArgs e)
        {
           


            // The share text is built the same way as in Copy_Clicked, with a fixed title.
            await Share.RequestAsync(new ShareTextRequest
            {
                Text = "Nome: " + TxtNome.Text + "\nData: " + TxtDia.Text + "\nHora: " + TxtHora.Text + "\nServiço: " + TxtServico.Text + "\nValor: " + TxtValor.Text + "\nFuncionário: " + TxtFuncionario.Text + "\nObservação: " + TxtObs.Text,
                Title = "Stock Manager"
            });

         
        }
    }
}
