/*
 * Shows a help page in a web view, checking network access before each navigation so an offline
 * device sees a text message and a retry button instead of the view. The constructor and the BTweb
 * and BTatualizar buttons all call VerificarNet, which loads the home page and resets the buttons.
 * The video button loads a second page, while back and reload act on whatever page is loaded. The
 * web view's navigating and navigated events keep the title in step with loading.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Admin.Telas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dicas : ContentPage
    {
        public Dicas()
        {
            InitializeComponent();
            // Checking here means the page opens straight into either the loading web view or the
            // offline message.
            VerificarNet();
        }

        /// <summary>
        /// Only changes visibility, so callers set the button states themselves.
        /// </summary>
        private void ConexaoOn()
        {
            Txt.IsVisible = false;
            MyWeb.IsVisible = true;
        }
        /// <summary>
        /// Disables every navigation button, leaving BTatualizar as the only way to try again; it
        /// reruns VerificarNet.
        /// </summary>
        private void ConexaoOff()
        {
            Title = ":-/";
            Txt.IsVisible = true;
            Txt.Text = "Sem internet\nVerifique sua conexão  e tente novamente !";
            MyWeb.IsVisible = false;
            Voltar.IsEnabled = false;
            Recarregar.IsEnabled = false;
            Youtube.IsEnabled = false;
            BTweb.IsEnabled = false;
            BTatualizar.IsVisible = true;
        }
        /// <summary>
        /// Back and BTweb start disabled because this is the home page, while Youtube and reload
        /// are enabled.
        /// </summary>
        private void VerificarNet()
        {
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                MyWeb.Source = "https://salao.me/blog/gestao-do-salao-de-beleza/";
                MyWeb.IsVisible = true;
                Voltar.IsEnabled = false;
                Recarregar.IsEnabled = true;
                Youtube.IsEnabled = true;
                BTweb.IsEnabled = false;
                BTatualizar.IsVisible = false;
            }
            else
            {
                ConexaoOff();
            }
        }
        /// <summary>
        /// Replaces the loading title that MyWeb_Navigating set.
        /// </summary>
        private void MyWeb_Navigated(object sender, WebNavigatedEventArgs e)
        {
            Title = "Dicas";
            Txt.IsVisible = false;
            BTatualizar.IsVisible = false;
        }
        private void MyWeb_Navigating(object sender, WebNavigatingEventArgs e)
        {
            Title = "Carregando...";
            Txt.IsVisible = false;
            BTatualizar.IsVisible = false;
        }
        /// <summary>
        /// After the switch, Back and BTweb lead home and Youtube stays disabled until VerificarNet
        /// runs again.
        /// </summary>
        private void Youtube_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    MyWeb.Source = "https://www.youtube.com/watch?v=QGKBcF8NUXA";
                    ConexaoOn();
                    Voltar.IsEnabled = true;
                    Youtube.IsEnabled = false;
                    BTweb.IsEnabled = true;
                }
                else
                {
                    ConexaoOff();
                }
            }
            catch
            {
                DisplayAlert("ALERTA", "Erro inesperado !", "OK");
            }
        }
        private void Voltar_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    MyWeb.GoBack();
                    ConexaoOn();
                }
                else
                {
                    ConexaoOff();
                }
            }
            catch
            {
                DisplayAlert("ALERTA", "Erro inesperado !", "OK");
            }
        }
        private void Recarregar_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    MyWeb.Reload();
                    ConexaoOn();
                    BTatualizar.IsVisible = false;
                }
                else
                {
                    ConexaoOff();
                    BTatualizar.IsVisible = true;
                }
            }
            catch
            {
                DisplayAlert("ALERTA", "Erro inesperado !", "OK");
            }
        }
        /// <summary>
        /// BTweb and BTatualizar both return to the home page through the same network check.
        /// </summary>
        private void BTweb_Clicked(object sender, EventArgs e)
        {
            VerificarNet();
        }
        private void BTatualizar_Clicked(object sender, EventArgs e)
        {
            VerificarNet();
        }
    }
}
