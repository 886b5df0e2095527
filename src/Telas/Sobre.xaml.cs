/*
 * Code behind for an about page. The constructor fills the description and version labels once the
 * XAML controls exist. One button swaps the first panel for a second one describing a notes app,
 * and another button opens that app's store page. A vibration helper shows an alert when the
 * device cannot vibrate.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;

namespace Admin.Telas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Sobre : ContentPage
    {
        public Sobre()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because TxtDes and TxtVersao stay null until the
            // XAML has loaded.
            Texto();
        }

        void Texto()
        {
            TxtDes.Text =
            "Software faz parte do pacote dedicado a usúarios e funcionários de Salão de Beleza. Para contratar versão de agendar serviços, entre em contato e tenha facilidade de agendamento para seus clientes!";
            // Reads the version at run time from the installed app package.
            TxtVersao.Text = "Desenvolvido por: Carlos Mendes "+
                "\nVersão da aplicação -  " + $"{AppInfo.Version}"+
                "\n\nMais informações:\ncontato@mail.example";
        }

        void Vibrar()
        {
            try
            {
                // Use default vibration length
                Vibration.Vibrate();

                // Or use specified time
                var duration = TimeSpan.FromSeconds(1);
                Vibration.Vibrate(duration);
            }
            catch (FeatureNotSupportedException)
            {
                // Both catch blocks show the same alert, so any vibration failure is reported as
                // missing device support.
                DisplayAlert("OPS", "Seu dispositivo não suporta tecnologia exigida pela aplicação :-/", "OK");
            }
            catch (Exception)
            {
                DisplayAlert("OPS", "Seu dispositivo não suporta tecnologia exigida pela aplicação :-/", "OK");
            }
        }

        private void BTmais_Clicked(object sender, EventArgs e)
        {
            Tela01.IsVisible = false;
            Tela02.IsVisible = true;
            Txtnotes.Text =
                " E - Notes é um bloco de notas fácil, e simples de usar, com ele você pode escrever seus textos, anotar endereços, telefones.\n" +
                "Gratuito*";
        }

        private void BTenots_Clicked(object sender, EventArgs e)
        {
            //Link abrir servidor play store
            try
            {
                Device.OpenUri(new Uri("https://play.google.com/store/apps/details?id=com.example.enotes"));

            }
            catch (Exception)
            {
                // Shows an alert when OpenUri fails, so the page does not crash.
                DisplayAlert("ATENÇÃO", "OCORREU UM ERRO INESPERADO!", "OK");
            }
        }
    }
}
