/*
 * Home page that opens a new page on the navigation stack for each button tap and shows AdMob ads
 * as soon as they load. The constructor hooks load events on the shared CrossMTAdmob.Current
 * instance, and the calculate button only requests an interstitial that its handler then displays.
 */
using MarcTron.Plugin;
using System;
using Xamarin.Forms;

namespace Admin
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent();

            // Shows a rewarded video the moment any load finishes; this page never requests one
            // itself.
            CrossMTAdmob.Current.OnRewardedVideoAdLoaded += (s, args) =>
            {
                CrossMTAdmob.Current.ShowRewardedVideo();

            };

            // if the ad want to be shown when the interstrical ad is loaded.
            CrossMTAdmob.Current.OnInterstitialLoaded += (s, args) =>
            {
                CrossMTAdmob.Current.ShowInterstitial();

            };
        }

        private void Lista_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Telas.Gerenciar());
        }

        private void BTCalcular_Clicked(object sender, EventArgs e)
        {
            // Loading does not block navigation; the OnInterstitialLoaded handler shows the ad
            // once it arrives.
            CrossMTAdmob.Current.LoadInterstitial("ca-app-pub-0000000000000000/1111111111");
            Navigation.PushAsync(new Telas.Calcular());
        }

        private void BTSobre_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Telas.Sobre());
        }

        private void BTSstock_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Telas.Dicas());
        }

        private void BTCadastrar_Clicked(object sender, EventArgs e)
        {
            Navigation.PushAsync(new Telas.Cadastrar());
        }

    }
}
